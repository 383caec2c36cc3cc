/*
 * Shows one digit of the race-start countdown at a time by activating the child named after that
 * number under CountDown. InitUI starts on 3 and stores the transform that every other call needs;
 * without it, the other calls return at once.
 */
using UnityEngine;

public  class  CountDownUI : ISceneUI
{
    private GameObject m_CountDown;
    private Transform m_Transform;

    //init fadeinout ui
    public void InitUI(Transform transform){
        if (null == transform)
            return;
        m_Transform = transform;
        m_CountDown = transform.FindChild("CountDown/3").gameObject;
        if (null != m_CountDown)
        {
            m_CountDown.active = true;
        }
    }

    public  void DisableCountDown()
    {
        if (null == m_Transform)
            return;
        GameObject obj = m_Transform.FindChild("CountDown").gameObject;
        if (null != obj)
        {
            obj.SetActiveRecursively(false);
        }
    }

    public void CountDown(int index)
    {
        if (null == m_Transform || index < 0 || index > 3)
            return;
        // Asking for the digit already shown does nothing; indexes outside 0 to 3 were already
        // rejected above.
        if (null != m_CountDown && !m_CountDown.name.Equals(index.ToString()))
        {
            m_CountDown.active = false;
            m_CountDown = m_Transform.FindChild("CountDown/" + index).gameObject;
            if (null != m_CountDown)
                m_CountDown.active = true;
        }
    }

    public  void UpdateUI()
    {
        
    }
}
