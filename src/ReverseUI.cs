/*
 * Shows a wrong-way warning when the hero car drives against the racing line and tells the car
 * each frame whether it counts as reversing. HideReverseUI hides the warning and keeps it from
 * reappearing until ShowReverseUI is called.
 */
using UnityEngine;

public class ReverseUI : ISceneUI
{
    private GameObject m_ReverseUI;
    private bool m_ShowUI = true;

    public void InitUI(Transform transform)
    {
        if (null == transform)
        {
            return;
        }

        Transform t = transform.FindChild("Reverse/plane");
        if (null != t)
        {
            m_ReverseUI = t.gameObject;
        }
    }

    public void UpdateUI()
    {
        Car hero = CarManager.Instance.GetHeroCar();
        if (null != hero && null != m_ReverseUI)
        {
            bool bReverse = false;
            // In missile state the warning is not newly shown and the car is not flagged as
            // reversing, but a warning that is already visible stays up until the car faces the
            // right way.
            if (RaceTrack.RaceWorld.Instance.RacingLine.IsGoingReversely(hero.Pos, hero.Heading))
            {
                if(!m_ReverseUI.activeSelf && m_ShowUI && !hero.MissleState)
                {
                    m_ReverseUI.SetActive(true);
                }

                if (!hero.MissleState)
                {
                    bReverse = true;
                }

            }
            else
            {
                if (m_ReverseUI.activeSelf)
                {
                    m_ReverseUI.SetActive(false);
                }

            }

            hero.SetReverse(bReverse);
        }
    }

    public void HideReverseUI()
    {
        if (null != m_ReverseUI)
        {
            m_ReverseUI.SetActive(false);
        }
        
        m_ShowUI = false;
    }

    public void ShowReverseUI()
    {
        m_ShowUI = true;
    }
}
