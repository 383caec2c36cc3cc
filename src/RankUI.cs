/*
 * Chooses once, in Awake, which rank screen component to add to this object: RankUIBase offline,
 * HostRankUI for a server and ClientRankUI for a client. It passes this component to the new
 * component through InitRankRoot, so the new component can use the references set here.
 */
using UnityEngine;

public class RankUI : MonoBehaviour
{
    public TextAsset fontTextAsset;
    public Texture fontTexture;
    public GameObject finish;
    public GameObject unFinish;
    public GameObject breakRec;
    public GameObject medal;
    public GameObject words;
    public GameObject easyWord;
    public GameObject normalWord;
    public GameObject masterWord;
    public GameObject background;
    public GameObject congra;
    public GameObject aero;
    private void Awake()
    {
        // The online check comes first, so the server and client flags are read only in online
        // mode. If neither flag is set, only a log line is written and no rank component is added.
        if (!AppMain.Instance.IsOnlineMode)
        {
            Debug.Log("Current Rank UI is RankUIBase");
            RankUIBase rankRoot = gameObject.AddComponent<RankUIBase>();
            rankRoot.InitRankRoot(this);
        }
        else
        {
            if (AppMain.Instance.IsServer)
            {
                Debug.Log("Current Rank UI is HostRankUIBase");
                OnlineRankUIBase rankRoot = gameObject.AddComponent<HostRankUI>();
                rankRoot.InitRankRoot(this);
            }
            else if (AppMain.Instance.IsClient)
            {
                Debug.Log("Current Rank UI is ClientRankUIBase");
                OnlineRankUIBase rankRoot = gameObject.AddComponent<ClientRankUI>();
                rankRoot.InitRankRoot(this);
            }
            else
            {
                Debug.Log("Known mode when show rank.");
            }
        }        
    }
}
