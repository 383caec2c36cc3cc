/*
 * Drives a car's exhaust visuals: a normal, a boost and a back effect on each of the tailL and
 * tailR children. The constructor picks a performance level, then SetupParticles creates and
 * attaches each pair, starting with only the normal jet shown. EnableJet, DisableAllJetState and
 * EnableBackEffect then switch the pairs against each other. The normal pair is skipped at
 * performance 0, so every use of it is null-checked.
 */
using UnityEngine;

public class CarParticles
{
    private Car playerCar;
    
    private Effect jetEffectL;
    private Effect jetEffectR;
    
    private Effect jetEffectLBoo;
    private Effect jetEffectRBoo;
    
    private Effect jetEffectLBack;
    private Effect jetEffectRBack;
    
    private eEffectType m_eftJet;
    private eEffectType m_eftBoost;
    private eEffectType m_eftBack;
    
    private float m_fTime = 1;
    /// <summary>
    /// Dropped to 0 on the "iphone" platform or a first-generation iPad, which skips creating the
    /// normal jet pair.
    /// </summary>
    private int m_iPerformance = 1;
    
    private bool m_bDisableState = false;
    
    // 刷新期间所需
    private RUNNING_MDOE m_ePreRunningMode;
    
    private bool m_bLastBoost = true;
    private bool m_bLastBoosttest = false;
    
    
    private bool m_ForceJet = false;

    public CarParticles(Car car, eEffectType eftJet, eEffectType eftBoost, eEffectType eftBack)
    {
        string platform = AppMain.Instance.GetCurrentPlatform();
        if( platform == "iphone" || iPhoneSettings.generation == iPhoneGeneration.iPad1Gen )
            m_iPerformance = 0;

        // Effect types and playerCar must be set before SetupParticles, which reads both.
        m_eftJet = eftJet;
        m_eftBoost = eftBoost;
        m_eftBack = eftBack;
        
        playerCar = car;
        SetupParticles(car.gameObject.transform);
    }

    
    public void SetupParticles(Transform carTransform)
    {
        Transform tranL = Utility.FindChildTranform(carTransform, "tailL");
        Transform tranR = Utility.FindChildTranform(carTransform, "tailR");
      
        if(m_iPerformance > 0)
        {
            jetEffectL = EffectManager.Instance.CreateEffect(m_eftJet, true).GetComponent<Effect>();
            jetEffectR = EffectManager.Instance.CreateEffect(m_eftJet, true).GetComponent<Effect>();
          
            // Each effect is placed at the tail child's origin, rotated 90 degrees about X.
            jetEffectL.AttachTo(tranL,new Vector3(0,0,0),new Vector3(90,0,0));
            jetEffectR.AttachTo(tranR,new Vector3(0,0,0),new Vector3(90,0,0));
          
            jetEffectL.Disable();
            jetEffectR.Disable();
        }
		
		jetEffectLBoo = EffectManager.Instance.CreateEffect(m_eftBoost, true).GetComponent<Effect>();
		jetEffectRBoo = EffectManager.Instance.CreateEffect(m_eftBoost, true).GetComponent<Effect>();
		
		jetEffectLBoo.AttachTo(tranL,new Vector3(0,0,0),new Vector3(90,0,0));
		jetEffectRBoo.AttachTo(tranR,new Vector3(0,0,0),new Vector3(90,0,0));
		
		jetEffectLBoo.Disable();
		jetEffectRBoo.Disable();
		
       
        jetEffectLBack = EffectManager.Instance.CreateEffect(m_eftBack, true).GetComponent<Effect>();
        jetEffectRBack = EffectManager.Instance.CreateEffect(m_eftBack, true).GetComponent<Effect>();
       
        jetEffectLBack.AttachTo(tranL,new Vector3(0,0,0),new Vector3(90,0,0));
        jetEffectRBack.AttachTo(tranR,new Vector3(0,0,0),new Vector3(90,0,0));
       
        jetEffectLBack.Disable();
        jetEffectRBack.Disable();

        // Order matters: back off turns the normal jet on, then EnableJet(false) keeps it on and
        // hides boost, leaving only the normal jet showing.
        EnableBackEffect (false);
        EnableJet (false);
        
        // Stores the vehicle's running mode as set up.
        m_ePreRunningMode = playerCar.vehicle.RunningMode;
    }

    /// <summary>
    /// bBoost true hides the normal jet and shows the boost jet; false does the reverse.
    /// </summary>
    public void EnableJet(bool bBoost)
    {
        bool showNormal = !bBoost;
        if (showNormal)
        {
            if(jetEffectL)
               jetEffectL.Enable();
            if(jetEffectR)
               jetEffectR.Enable();
        }
        else
        {
            if (jetEffectL)
                jetEffectL.Disable();
            if (jetEffectR)
                jetEffectR.Disable();
        }	

        if (bBoost)
        {
            // Sounds play only for the hero car.
            if (playerCar.isHero)
            {
                playerCar.PlaySound(51701, 1);//加速音效
            }
            // Cheer pick from whole seconds mod 3: at Time.time 7.4, 7 % 3 = 1 plays HAPPY_TWO; 0
            // gives HAPPY_THREE and 2 gives HAPPY_ONE.
            int b = Mathf.FloorToInt(Time.time);
            b %= 3;
            if (b == 0)
            {
                if(playerCar.isHero)
                {
                    playerCar.GetRole(0).PlaySound(Role.HAPPY_THREE);                  
                }
                            
            }
            else if (b == 1)
            {
                if(playerCar.isHero)
                {
                    playerCar.GetRole(0).PlaySound(Role.HAPPY_TWO);                  
                }
            }
            else
            {
                if(playerCar.isHero)
                {
                    playerCar.GetRole(0).PlaySound(Role.HAPPY_ONE);                  
                }
            }
            if (jetEffectLBoo)
                jetEffectLBoo.Enable();
            if (jetEffectRBoo)
                jetEffectRBoo.Enable();
        }
        else
        {
            if (jetEffectLBoo)
                jetEffectLBoo.Disable();
            if (jetEffectRBoo)
                jetEffectRBoo.Disable();
        }	
    }

    public void DisableAllJetState(bool bBoost)
    {
        // True hides normal and boost jets; false re-enables only the normal jet, leaving boost
        // off.
        m_bDisableState = bBoost;
        if (bBoost)
        {
            
            if (jetEffectL)	jetEffectL.Disable();
            if (jetEffectR) jetEffectR.Disable();
		
            if (jetEffectLBoo) jetEffectLBoo.Disable();
            if (jetEffectRBoo) jetEffectRBoo.Disable();
        }
        else
        {
            if (jetEffectL)
                jetEffectL.Enable();
            if (jetEffectR)
                jetEffectR.Enable();	
        }	
    }

    public void EnableBackEffect(bool bBack)
    {
        if (bBack)
        {
            // Back effects are always created in SetupParticles, so they need no null check.
            jetEffectLBack.Enable();
            jetEffectRBack.Enable();
			
            // The back effect replaces both forward jets while shown.
            if (jetEffectL)
                jetEffectL.Disable();
            if (jetEffectR)
                jetEffectR.Disable();
		
            if (jetEffectLBoo)
                jetEffectLBoo.Disable();
            if (jetEffectRBoo)
                jetEffectRBoo.Disable();
        }
        else
        {
            jetEffectLBack.Disable();
            jetEffectRBack.Disable();
			
            // Leaving back mode restores the normal jet but not boost.
            if (jetEffectL)
                jetEffectL.Enable();
            if (jetEffectR)
                jetEffectR.Enable();	
        }	
    }
}
