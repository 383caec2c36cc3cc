/*
 * Checks once per app run whether a newer build exists for this app's channel, and shows a toast
 * if so. A coroutine downloads a version XML and takes the version listed for AppMain's channel.
 * It compares that version with both the running version and the last version already announced.
 * After a toast it stores the new version, so the same version is not announced twice.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class VersionUpdateChecker : MonoBehaviour
{
	public string updateMessage;
	
	/// <summary>
	/// Reads the address from the KART_UPDATE_URL environment variable, or uses a built-in address
	/// when the variable is unset.
	/// </summary>
	private static string versionUrl { get { return System.Environment.GetEnvironmentVariable("KART_UPDATE_URL") ?? "http://updates.example/icar/icar_android_version.xml"; } }
	
	void Start()
	{
		DontDestroyOnLoad(gameObject);
		
		// Started by name, so the string must match the coroutine method's name.
		StartCoroutine("CheckVersion");
	}
	
	private IEnumerator CheckVersion() {
		WWW infoWww = new WWW(versionUrl);
		yield return infoWww;
		
		if (infoWww.error == null && infoWww.bytes.Length > 0) {
			string lastUpdateVersion = LocalUserConfig.Instance.LoadLastRequiredUpdateVersion();
			
			string newVersion = GetNewVersion(infoWww.text, AppMain.Instance.channel);
			
			string currVersion = AppMain.Instance.currVersion;

			// An empty value in any of the three strings skips the comparison entirely.
			if (newVersion.Length > 0 && lastUpdateVersion.Length > 0 && currVersion.Length > 0 ) {
				int ret1 = CompareVersions(lastUpdateVersion, newVersion);
				int ret2 = CompareVersions(currVersion, newVersion);
				// For example, running 1.2.0 with 1.1.0 last announced and 1.3.0 listed gives -1
				// and -1, so the toast shows and 1.3.0 is saved. On the next run ret1 is 0, so
				// there is no toast.
				if (ret1 == -1 && ret2 == -1) {
					UtilBinding.ShowToast(updateMessage);
					
					LocalUserConfig.Instance.SaveLastRequiredUpdateVersion(newVersion);
				}
			}
		}
	}
	
	private string GetNewVersion(string versionInfo, string channelName)
	{
		XmlDocument versionDoc = new XmlDocument();
		// With no resolver, external entities and DTDs named in the downloaded text are not
		// fetched while parsing.
		versionDoc.XmlResolver = null;
		versionDoc.LoadXml(versionInfo);
		
		string newVersion = string.Empty;
		XmlNode root = versionDoc.SelectSingleNode("ICarAndroidVersion");
		if (root == null) {
			return newVersion;	
		}
		
		foreach (XmlNode childNode in root.ChildNodes) {
			// The first child whose channel attribute matches wins. Every child checked must carry
			// a "channel" attribute, or Attributes["channel"] is null here.
			if (channelName.Equals(childNode.Attributes["channel"].Value)) {
				newVersion = childNode.InnerText;
				break;
			}
		}
		
		return newVersion;
	}
	
	/// <summary>
	/// Splits on '.' or ',' and drops empty parts. Each string needs at least three numeric parts,
	/// and parts after the third are ignored. For example, "1,10.0" against "1.9.3" gives [1,10,0]
	/// and [1,9,3], which returns 1.
	/// </summary>
	public int CompareVersions(string strA, string strB)
	{
		char[] splitChars = { '.', ',' };
		string[] arrayA = strA.Split(splitChars, System.StringSplitOptions.RemoveEmptyEntries);
		string[] arrayB = strB.Split(splitChars, System.StringSplitOptions.RemoveEmptyEntries);
		
		int[] versionA = new int[3];
		int[] versionB = new int[3];
		
		for (int i = 0; i < 3; i++) {
			versionA[i] = System.Convert.ToInt32(arrayA[i]);
			versionB[i] = System.Convert.ToInt32(arrayB[i]);
		}
		
		return RecursiveCompareArrays(versionA, versionB, 0);
	}
	
    /// <summary>
    /// Compares one position at a time from idx, returns at the first difference, and returns 0
    /// once the last position is equal.
    /// </summary>
    private int RecursiveCompareArrays(int[] versionA, int[] versionB, int idx)
    {
        if (versionA[idx] < versionB[idx])
            return -1; // compareTo semantics
        if (versionA[idx] > versionB[idx])
            return 1; // compareTo semantics
        if (idx == versionA.Length - 1)
            return 0; // compareTo semantics
        return this.RecursiveCompareArrays(versionA, versionB, idx + 1);
    }
}
