/*
 * Each frame, refreshes an on-screen debug line with the frame rate, network send and receive
 * rates, the peak send rate, a version string and the hero car's speed. When a local network
 * exists, the line also shows this peer's id. Roughly once per second it also zeroes the session
 * byte counters, so each reading covers only the bytes since the last reset.
 */
using UnityEngine;

public class Fps : MonoBehaviour {
	public static float HeroCarSpeed {
		get {
			Car theCar = CarManager.Instance.GetHeroCar();
			if(theCar == null)
				return 0;
			return theCar.GetVecGlobal().magnitude;
		}
	}
	
	// Use this for initialization
		
	void Awake()
	{
		guiText.text = "Hello World";
		if (!bVisual)
		{
			active = false;
		}
	}

	
	float fCount;
	float fTime;
	float fFrameRate;
	public bool bVisual = true;
	
	float fMaxSendBytesPerSecond;
	float fSendBytesPerSecond;
	float fSendBytesTime = 0;
	float fRecvBytesPerSecond;
	
	public string version;
	void Update () 
	{		
		fCount++;
		fTime += Time.deltaTime;
		if(fTime > 0.5f)
		{
			fFrameRate = fCount / fTime;
			fTime = 0;
			fCount = 0;
		}
		
		fSendBytesTime += Time.deltaTime;
		if(fSendBytesTime > 1)
		{
			// Converts bytes to kilobits per second: 2560 bytes over 1.25 s gives 2560*8 /
			// (1024*1.25) = 16.
			fSendBytesPerSecond = ((long)CyvoRio.SessionManager.sendedSize) * 8 / (1024 * fSendBytesTime);
			fRecvBytesPerSecond = ((long)CyvoRio.SessionManager.recvSize) * 8 / (1024 * fSendBytesTime);
			if(fMaxSendBytesPerSecond < fSendBytesPerSecond)
				fMaxSendBytesPerSecond = fSendBytesPerSecond;
			fSendBytesTime = 0;
			CyvoRio.SessionManager.sendedSize = 0;
			CyvoRio.SessionManager.recvSize = 0;
		}
	
		guiText.text = "Fps: " + fFrameRate + " Send/s: " + fSendBytesPerSecond + "kbps MaxSend/s: " + fMaxSendBytesPerSecond + "kbps Recv/s: "+ fRecvBytesPerSecond + "kbps Ver:" + version;
		
		guiText.text += " HeroSpeed: " + HeroCarSpeed + " ";
		
		if(CyvoRio.LocalNetFactory.Instance.LocalNet != null)
		{
			guiText.text += "----PeerID = " + CyvoRio.LocalNetFactory.Instance.LocalNet.GetMyselfPeerId();
		}
	}
}
