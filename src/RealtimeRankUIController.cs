/*
 * Shows one of six rank digit objects under a RealtimeRank node to reflect the hero car's current
 * race position. InitUI must run first to fill the digit array. After that, while display is
 * enabled through showUI or CanShowUI, UpdateUI polls the race data for the hero, stores the
 * zero-based rank and activates only the matching digit. Calling showUI(false) also hides every
 * digit at once.
 */
using UnityEngine;


public class RealtimeRankUIController : ISceneUI
{
    /// <summary>
    /// Index i holds the child named i+1, so an index equals a zero-based rank.
    /// </summary>
    private GameObject[] numbers = new GameObject[6];
    /// <summary>
    /// Zero-based rank of the hero. It stays -1 until a positive ranking is read, and while it is
    /// -1 no digit matches in UpdateUI, so none is shown.
    /// </summary>
    private int curRank = -1;
    private int lastRank = -1;

        
    private float deltaTime1 = -1f;
    private float deltaTime2 = -1f;

    private bool  canShowUI = false;

    public bool CanShowUI
    {
        set
        {
            canShowUI = value;
        }
    }
    public void InitUI(Transform transform)
    {
        // Each digit's UIPanelTab component is destroyed right after lookup, so only the SetActive
        // calls in this class control the digit's visibility.
        numbers[0] = transform.FindChild("RealtimeRank/1").gameObject;
        GameObject.Destroy(numbers[0].GetComponent<UIPanelTab>());
        numbers[1] = transform.FindChild("RealtimeRank/2").gameObject;
        GameObject.Destroy(numbers[1].GetComponent<UIPanelTab>());
        numbers[2] = transform.FindChild("RealtimeRank/3").gameObject;
        GameObject.Destroy(numbers[2].GetComponent<UIPanelTab>());

        numbers[3] = transform.FindChild("RealtimeRank/4").gameObject;
        GameObject.Destroy(numbers[3].GetComponent<UIPanelTab>());
        numbers[4] = transform.FindChild("RealtimeRank/5").gameObject;
        GameObject.Destroy(numbers[4].GetComponent<UIPanelTab>());
        numbers[5] = transform.FindChild("RealtimeRank/6").gameObject;
        GameObject.Destroy(numbers[5].GetComponent<UIPanelTab>());
    }

    /// <summary>
    /// Converts the 1-based Ranking to a zero-based index: Ranking 3 gives curRank 2, which selects
    /// child RealtimeRank/3. Returns true only when that index differs from the previous read. With
    /// no hero, no player data or a Ranking of 0 or less, curRank keeps its old value and the last
    /// digit stays selected.
    /// </summary>
    private bool CheckRankChanged()
    {
        Car hero = CarManager.Instance.GetHeroCar();
        if(null != hero){
           PlayerData data  = new PlayerData();
            
           if (RaceSceneData.GetPlayerData((ulong)hero.ID ,ref data))
           {
               if (data.Ranking > 0)
               {
                   lastRank = curRank;
                   curRank = data.Ranking - 1;
                   if (lastRank != curRank) 
                   {
                       return true;
                   }
               }
               else
               {
                   return false;
               }
            }
        }
        return false;
    }

    /// <summary>
    /// Takes a 1-based rank, unlike curRank, so passing curRank would play the sound for the
    /// position below.
    /// </summary>
    private void PlayRankSound(int rank)
    {
        // 1 ~ 6
        switch(rank)
        {
            case 1:
                SoundManager.Instance.PlaySound(SoundID.SSID_ONE);
                break;
            case 2:
                SoundManager.Instance.PlaySound(SoundID.SSID_TWO);
                break;
            case 3:
                SoundManager.Instance.PlaySound(SoundID.SSID_THREE);
                break;
            case 4:
                SoundManager.Instance.PlaySound(SoundID.SSID_FOUR);
                break;
            case 5:
                SoundManager.Instance.PlaySound(SoundID.SSID_FIVE);
                break;
            case 6:
                SoundManager.Instance.PlaySound(SoundID.SSID_SIX);
                break;
            default:
                break;
        }
    }

    public void showUI(bool show){    
        canShowUI = show;
        if (!show)
        {
            HideAll();
        }
    }

    public void HideAll()
    { 
        for (int i = 0; i < 6; i++)
        {
            if (null != numbers[i])
                numbers[i].SetActive(false);
        }    
    }

        
    /// <summary>
    /// While display is disabled this does nothing, and the digits keep whatever active state they
    /// last had.
    /// </summary>
    public void UpdateUI()
    {
        if (canShowUI)
        {
            // Called only for its side effect on curRank; the loop below re-applies the digit
            // states on every call, whether or not the rank changed.
            CheckRankChanged();
            for (int i = 0; i < 6; i++)
            {
                if (null != numbers[i])
                {
                    if (i == curRank)
                    {
                        numbers[i].SetActive(true);
                    }
                    else
                    {
                        numbers[i].SetActive(false);
                    }
                }
            }

            if (deltaTime1 < 0 && deltaTime2 < 0)
            {
                deltaTime1 = 0.5f;
                deltaTime2 = 0.3f;
            }
        }
    }
}
