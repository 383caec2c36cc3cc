/*
 * Plays a timed leaf animation of six sprite quads through a SpritStanderd. Init stores
 * screen-relative target points. ResetLeaf restarts the timer and recreates the leaves, and Update
 * advances them each frame until m_LeafEffectTime passes, then hides the mesh. Each leaf moves and
 * grows out from a shared start point for 0.75 seconds, holds until 3 seconds, then drifts by its
 * speedarry entry while the alpha drops.
 */
using System.Collections;
using UnityEngine;


public class FxLeaf : MonoBehaviour {
	
	public struct LeafFx {
		public float age;
		public Vector3 endpos;
		public Vector3 startpos;
		public Vector3 curpos;
	}
	
	protected SpritStanderd m_SprSta;
	
	private float m_CurrentTime = 0.0f;
	public float m_LeafEffectTime = 5.0f;   //Ò¶×ÓÌØÐ§´æÔÚµÄÊ±¼ä   
	public float m_TransTime = 2.0f;   //×î³õ¶¯»­
	
	private System.Collections.ArrayList m_Array;
	/// <summary>
	/// One target point per leaf, as fractions of half the screen width and height; the indexes
	/// match leaf and sprite order.
	/// </summary>
	private Vector3[] m_Vec3;
	private int m_Num = 6;
	
	/// <summary>
	/// The four corner offsets make a 200 by 200 quad around each leaf position.
	/// </summary>
	private Vector3 offset1 = new Vector3 (-100, 100, 0);//Ð¡Ò¶×ÓÐÐÐÐÅÅÁÐµÄÆ«ÒÆÁ¿£¬Ê¹Ð¡Ò¶×ÓÏñÒÔÇ°µ¥¸öÍ¼Æ¬Ä£Ê½Ò»ÑùÏÔÊ¾ÕûÌå
	private Vector3 offset2 = new Vector3 (100, 100, 0);//Ð¡Ò¶×ÓÐÐÐÐÅÅÁÐµÄÆ«ÒÆÁ¿
	private Vector3 offset3 = new Vector3 (100, -100, 0);//Ð¡Ò¶×ÓÐÐÐÐÅÅÁÐµÄÆ«ÒÆÁ¿
	private Vector3 offset4 = new Vector3 (-100, -100, 0);//Ð¡Ò¶×ÓÐÐÐÐÅÅÁÐµÄÆ«ÒÆÁ¿
	
	/// <summary>
	/// Drift rate of each leaf during the falling phase, looked up by leaf index, so it needs at
	/// least as many entries as there are leaves.
	/// </summary>
	public Vector2[] speedarry = new Vector2[] {
		new Vector2(-10.0f,-2.0f),new Vector2(-8.0f,-3.0f),
		new Vector2(9.0f,-2.0f), new Vector2(9.0f,-5.0f),
			new Vector2(8.0f,-1.0f), new Vector2(-10.0f,-7.0f)
	};
		
	public bool m_Enable {get;set;}
	
	public void Init(SpritStanderd mgs)
    {
        m_SprSta = mgs;
		m_Array = new ArrayList();
		m_Vec3 = new Vector3[m_Num];
		float width = m_SprSta.GetScrWidth() * 0.5f;
		float height = m_SprSta.GetScrHeight() * 0.5f;
		
		Vector3 vec3 = new Vector3(-width * 0.4f,-height * 0.3f,1f);
		Vector3 vec3_1 = new Vector3(width * 0.55f,-height * 0.54f,1f);
		Vector3 vec3_2 = new Vector3(width * 0.225f,-height * 0.1f,1f);
		Vector3 vec3_3 = new Vector3(-width*0.1f,height * 0.1f,1f);
		Vector3 vec3_4 = new Vector3(-width * 0.4f,height * 0.2f,1f);
		Vector3 vec3_5= new Vector3(width * 0.52f,height * 0.8f,1f);
			
		m_Vec3[0] = vec3;
		m_Vec3[1] = vec3_1;
		m_Vec3[2] = vec3_2;
		m_Vec3[3] = vec3_3;
		m_Vec3[4] = vec3_4;
		m_Vec3[5] = vec3_5;
		
	}
	
	//´´½¨Ò¶×Ó
	public void CreateLeaf(int num)
	{
		// num must not exceed m_Num, since each leaf reads m_Vec3[i].
		float height = m_SprSta.GetScrHeight() * 0.5f;
		m_Array.Clear();
		
		for (int i=0; i<num; i++) {
			LeafFx foa;
            foa.age = 0.0f;
			foa.endpos = new Vector3(m_Vec3[i].x,m_Vec3[i].y,0f);
			foa.startpos = new Vector3(0f,height*0.5f,0f);
			foa.curpos = new Vector3(0f, height*0.5f, 0f);
			m_Array.Add(foa);
			
			// Each leaf starts as a zero-size quad at the start point; UpdateLeaf later moves it
			// by index. ResetLeaf calls the sprite manager's Reset before this.
			m_SprSta.AddSprite(foa.curpos, foa.curpos, foa.curpos, foa.curpos, new Color(1f, 1f, 1f, 0.5f));
		}
	}
	
	//Ë«ÏßÐÔ²åÖµ
	public Vector3 Fxlerp(ref Vector3 v1, ref Vector3 v2, float fac)
	{
		return v1 + (v2 - v1)  * (fac);
	}
	
	//Ò¶×Ó×öÌØÐ§
	private void UpdateLeaf(float timeDelta)
	{
		ArrayList newBuf = new ArrayList();
		int index = 0;
		
		foreach (LeafFx bullet in m_Array)
        {
            LeafFx fx = bullet;
            fx.age += timeDelta;
			
			//Ò¶×Ó×î³õ»¬µ½ÓÒÉÏ½ÇÆÁÄ»£¬¾àÀë255£¬1.5ÃëµÄÎ»ÒÆ
            if (fx.age <= (0.75f))
            {
				// Ease-in: 1.77778 is about 1/0.75², so age² times it reaches 1 at age 0.75, where
				// t = 1 - cos(π/2) = 1. E.g. at age 0.375 the factor is 0.25 and t ≈ 0.076.
				float t = 1.0f - Mathf.Cos(fx.age * fx.age * 1.77778f * Mathf.PI / 2f);
               	fx.curpos = fx.startpos + (fx.endpos - fx.startpos) * t;
               	
				m_SprSta.UpdateSprite(index, fx.curpos + offset1 * t, fx.curpos + offset2 * t, fx.curpos + offset3 * t, fx.curpos + offset4* t, new Color(1f, 1f, 1f, 0.5f));
            }
			else if(fx.age<(3f))//Ò¶×ÓïÔ»¨ÖÐ
			{	
				fx.curpos = fx.endpos;
				m_SprSta.UpdateSprite(index, fx.curpos + offset1, fx.curpos + offset2, fx.curpos + offset3, fx.curpos + offset4, new Color(1f, 1f, 1f, 0.5f));
               
            }
			else if(fx.age<5)//Ò¶×ÓÏÂÂä
			{
				// The step grows with total age every frame, so the leaf speeds up as it falls.
				float tp = fx.age;
				fx.curpos.x -= tp*speedarry[index].x;
				fx.curpos.y -= tp*speedarry[index].y;
				
				
				m_SprSta.UpdateSprite(index, fx.curpos + offset1, fx.curpos + offset2, fx.curpos + offset3, fx.curpos + offset4, new Color(1f,1f,1f,0.5f));
				// Alpha applies to the whole sprite set, e.g. age 4 gives 0.6.
				m_SprSta.SetAlpha(1f - fx.age * 0.1f);
			}
            // Every leaf is kept. After age 5 they stop moving until Update turns the effect off
            // at m_LeafEffectTime.
            newBuf.Add(fx);
			index++;
        }
		m_Array = newBuf;
	}
	
	void Update()
	{
		m_CurrentTime += Time.deltaTime;
		
		// Hides the mesh once the timer passes the lifetime; ResetLeaf must be called to play
		// again.
		if(m_Enable && m_CurrentTime >= m_LeafEffectTime) {
            m_Enable = false;
			m_SprSta.SetMeshEnable(false);
		}
		
		if(m_Enable) {
			UpdateLeaf(Time.deltaTime);
		}
	}

	public void ResetLeaf()
    {
		m_CurrentTime = 0.0f;
        m_Enable = true;
		m_SprSta.Reset();
		m_SprSta.SetMeshEnable(true);
		m_SprSta.SetAlpha(1f);//ÉèÖÃÍ¸Ã÷¶ÈÎª»ù±¾Ò»°ã×öÄÚÈÝ
		CreateLeaf(m_Num);
    }
}
