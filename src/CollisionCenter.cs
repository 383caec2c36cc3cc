/*
 * Lazily created singleton that holds the registered CarCollisionDetection objects and steps them
 * together. Init must create the list before Add, Remove, UpdatePhysx or Shutdown are used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollisionCenter
{
	private static CollisionCenter instance;
	private CollisionCenter()
	{
		if(instance == null)
		{
			instance = this;
		}
	}
	
	public static CollisionCenter Instance
	{
		get
		{
			if(instance == null)
			{
				new CollisionCenter();
			}
			return instance;
		}
	}

    List<CarCollisionDetection> m_lst;
    public bool Init()
    {
        m_lst = new List<CarCollisionDetection>();
        return true;
    }

    public void Shutdown()
    {
        m_lst.Clear();
    }

    public bool Add(CarCollisionDetection it)
    {
        if (!m_lst.Contains(it))
        {
            m_lst.Add(it);
            return true;
        }
        return false;
    }

    public void Remove(CarCollisionDetection it)
    {
        if (m_lst.Contains(it))
        {
            m_lst.Remove(it);
        }
    }

    /// <summary>
    /// Every detector's gate is reset in a first pass, before any detector updates. Gates cleared
    /// by car-to-car hits therefore last only for the current step.
    /// </summary>
    public void UpdatePhysx()
    {
        foreach( CarCollisionDetection it in  m_lst)
        {
            it.bColliable = true;
        }
        float fTicktime = UnityEngine.Time.fixedDeltaTime;
        foreach( CarCollisionDetection it in m_lst)
        {
            it.UpdatePhysx(fTicktime);
        }
    }
}
