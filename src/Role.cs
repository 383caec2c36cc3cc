/*
 * Wraps one character instance. It builds the model from a single prefab, or from a skeleton plus
 * a separately rebound skinned part, then attaches RoleLogic or NpcLogic and caches its renderers
 * and a per-type table of sound IDs. Callers drive animation through the Play family of methods,
 * which all need the model to have an Animation holding the named clip. Audio goes through
 * PlaySound, which creates one AudioSource per sound ID on first use and reuses it. Placement goes
 * through Parent, which forwards to whichever logic component was attached.
 */
using UnityEngine;
using System.Collections.Generic;

public class Role
{
	public GameObject m_RoleModel;
	/// <summary>
	/// Filled once in the constructor, so renderers added to the model later are not switched by
	/// Enabled.
	/// </summary>
	private SkinnedMeshRenderer[] m_SkinMeshRenders = null;
	private MeshRenderer[] m_MehsRenders = null;
	public Transform m_Parent = null;
	// Play Ani
	public bool m_CurrentFlag = false;
	public string m_CurrentName = null;
	
	private RoleType m_RoleType = RoleType.EUndecideMole;
	
	/// <summary>
	/// Maps the sound key constants below to sound IDs for this role's type; filled once by
	/// InitSoundMap.
	/// </summary>
	private Dictionary<string, int> m_SoundMap = new Dictionary<string, int>();
	/// <summary>
	/// Last clip started by Play; Play ignores a request for this same name, and SetPreAniName
	/// overwrites it.
	/// </summary>
	private string m_PreAnimClipName = string.Empty;
	
	/// <summary>
	/// One AudioSource per sound ID, created on first use by PlaySound and reused afterwards.
	/// </summary>
	private Dictionary<int, AudioSource> m_Audios = new Dictionary<int, AudioSource>();
	
	/// <summary>
	/// Static, so the two-second throttle in PlaySound is shared by every Role rather than kept per
	/// instance.
	/// </summary>
	private static float m_LastPlaySound = 0.0f;
	
	/// <summary>
	/// Only read by PlaySound's throttle; while it is null the throttle never applies.
	/// </summary>
	public Car m_Car;
	
	public Role (string name, Vector3 pos, Quaternion rotation, Object role, RoleType type, bool isNpc)
	{
		// When role is null nothing is built and m_RoleModel stays null, which is why every
		// accessor below checks for it.
		if (null != role)
		{
			m_RoleType = type;
			m_RoleModel = GameObject.Instantiate(role, pos, rotation) as GameObject;
			m_RoleModel.name = name;
			if (isNpc)
			{
				m_RoleModel.AddComponent<NpcLogic>();
			}
			else
			{
				m_RoleModel.AddComponent<RoleLogic>();
			}
			m_SkinMeshRenders = m_RoleModel.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
			m_MehsRenders = m_RoleModel.transform.GetComponentsInChildren<MeshRenderer>();
			// InitSoundMap uses Dictionary.Add, so it must run only once per Role; both
			// constructors call it exactly once, as their last step.
			InitSoundMap(type);
		}
	}
	
	public Role (string name, Vector3 pos, Quaternion rotation, Object skeleton, Object skin, RoleType type, bool isNpc)
	{
		if (null != skeleton)
		{
			m_RoleType = type;
			m_RoleModel = GameObject.Instantiate(skeleton, pos, rotation) as GameObject;
			m_RoleModel.name = name;
			// The skin is attached before the renderers are gathered below, so its new
			// SkinnedMeshRenderer ends up in m_SkinMeshRenders.
			ReplaceRolePart(skin);
			
			if (isNpc)
			{
				m_RoleModel.AddComponent<NpcLogic>();
			}
			else
			{
				m_RoleModel.AddComponent<RoleLogic>();
			}
			if (null != m_RoleModel.animation)
			{
				m_RoleModel.animation.Stop(m_RoleModel.animation.clip.name);
			}
			m_SkinMeshRenders = m_RoleModel.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
			m_MehsRenders = m_RoleModel.transform.GetComponentsInChildren<MeshRenderer>();
			InitSoundMap(type);
		}
	}
	
	public static string THROW_PROP = "throw_prop";
	public static string SCREAM_LOW = "scream_low";
	public static string SCREAM_HIGHT = "scream_high";
	public static string SUCCESS = "success";
	public static string FAIL = "fail";
	public static string SELECT = "select";
	public static string HAPPY_ONE = "happy_one";
	public static string HAPPY_TWO = "happy_two";
	public static string HAPPY_THREE = "happy_three";
	public static string SAY_HI = "say_hi";
	/// <summary>
	/// Every type gets the same ten keys. A type with no case of its own, including the initial
	/// EUndecideMole, falls to default and gets the same IDs as ERk. Several types reuse one ID for
	/// more than one key; for example EBear maps HAPPY_TWO, HAPPY_THREE and SAY_HI all to 30308.
	/// </summary>
	private void InitSoundMap(RoleType type)
	{
		switch (type)
		{
		case RoleType.EBear:
			m_SoundMap.Add(SELECT, 30301);
			m_SoundMap.Add(SCREAM_LOW, 30307);
			m_SoundMap.Add(SCREAM_HIGHT, 30302);
			m_SoundMap.Add(SUCCESS, 30304);
			m_SoundMap.Add(FAIL, 30310);
			m_SoundMap.Add(HAPPY_ONE, 30306);
			m_SoundMap.Add(HAPPY_TWO, 30308);
			m_SoundMap.Add(HAPPY_THREE, 30308);
			m_SoundMap.Add(THROW_PROP, 30309);
			m_SoundMap.Add(SAY_HI, 30308);
			break;
		case RoleType.EKuLa:
			m_SoundMap.Add(SELECT, 30601);
			m_SoundMap.Add(SCREAM_LOW, 30602);
			m_SoundMap.Add(SCREAM_HIGHT, 30605);
			m_SoundMap.Add(SUCCESS, 30610);
			m_SoundMap.Add(FAIL, 30603);
			m_SoundMap.Add(HAPPY_ONE, 30606);
			m_SoundMap.Add(HAPPY_TWO, 30607);
			m_SoundMap.Add(HAPPY_THREE, 30608);
			m_SoundMap.Add(THROW_PROP, 30609);
			m_SoundMap.Add(SAY_HI, 30604);
			break;
		case RoleType.EMmt:
			m_SoundMap.Add(SELECT, 30405);
			m_SoundMap.Add(SCREAM_LOW, 30402);
			m_SoundMap.Add(SCREAM_HIGHT, 30403);
			m_SoundMap.Add(SUCCESS, 30404);
			m_SoundMap.Add(FAIL, 30410);
			m_SoundMap.Add(HAPPY_ONE, 30406);
			m_SoundMap.Add(HAPPY_TWO, 30407);
			m_SoundMap.Add(HAPPY_THREE, 30408);
			m_SoundMap.Add(THROW_PROP, 30409);
			m_SoundMap.Add(SAY_HI, 30407);
			break;
		case RoleType.EMolele:
			m_SoundMap.Add(SELECT, 30501);
			m_SoundMap.Add(SCREAM_LOW, 30502);
			m_SoundMap.Add(SCREAM_HIGHT, 30503);
			m_SoundMap.Add(SUCCESS, 30504);
			m_SoundMap.Add(FAIL, 30505);
			m_SoundMap.Add(HAPPY_ONE, 30506);
			m_SoundMap.Add(HAPPY_TWO, 30507);
			m_SoundMap.Add(HAPPY_THREE, 30508);
			m_SoundMap.Add(THROW_PROP, 30509);
			m_SoundMap.Add(SAY_HI, 30510);
			break;
		case RoleType.EMomo:
			m_SoundMap.Add(SELECT, 30101);
			m_SoundMap.Add(SCREAM_LOW, 30102);
			m_SoundMap.Add(SCREAM_HIGHT, 30103);
			m_SoundMap.Add(SUCCESS, 30107);
			m_SoundMap.Add(FAIL, 30105);
			m_SoundMap.Add(HAPPY_ONE, 30106);
			m_SoundMap.Add(HAPPY_TWO, 30106);
			m_SoundMap.Add(HAPPY_THREE, 30104);
			m_SoundMap.Add(THROW_PROP, 30109);
			m_SoundMap.Add(SAY_HI, 30104);
			break;
		case RoleType.ERk:
			m_SoundMap.Add(SELECT, 30201);
			m_SoundMap.Add(SCREAM_LOW, 30202);
			m_SoundMap.Add(SCREAM_HIGHT, 30205);
			m_SoundMap.Add(SUCCESS, 30204);
			m_SoundMap.Add(FAIL, 30205);
			m_SoundMap.Add(HAPPY_ONE, 30206);
			m_SoundMap.Add(HAPPY_TWO, 30207);
			m_SoundMap.Add(HAPPY_THREE, 30208);
			m_SoundMap.Add(THROW_PROP, 30209);
			m_SoundMap.Add(SAY_HI, 30210);
			break;
		case RoleType.EPuti:
			m_SoundMap.Add(SELECT, 30701);
			m_SoundMap.Add(SCREAM_LOW, 30702);
			m_SoundMap.Add(SCREAM_HIGHT, 30703);
			m_SoundMap.Add(SUCCESS, 30704);
			m_SoundMap.Add(FAIL, 30705);
			m_SoundMap.Add(HAPPY_ONE, 30706);
			m_SoundMap.Add(HAPPY_TWO, 30707);
			m_SoundMap.Add(HAPPY_THREE, 30708);
			m_SoundMap.Add(THROW_PROP, 30709);
			m_SoundMap.Add(SAY_HI, 30710);
			break;
		case RoleType.EYali:
			m_SoundMap.Add(SELECT, 30801);
			m_SoundMap.Add(SCREAM_LOW, 30802);
			m_SoundMap.Add(SCREAM_HIGHT, 30803);
			m_SoundMap.Add(SUCCESS, 30804);
			m_SoundMap.Add(FAIL, 30805);
			m_SoundMap.Add(HAPPY_ONE, 30806);
			m_SoundMap.Add(HAPPY_TWO, 30806);
			m_SoundMap.Add(HAPPY_THREE, 30807);
			m_SoundMap.Add(THROW_PROP, 30809);
			m_SoundMap.Add(SAY_HI, 30810);
			break;
		default:	
			m_SoundMap.Add(SELECT, 30201);
			m_SoundMap.Add(SCREAM_LOW, 30202);
			m_SoundMap.Add(SCREAM_HIGHT,30205);
			m_SoundMap.Add(SUCCESS, 30204);
			m_SoundMap.Add(FAIL, 30205);
			m_SoundMap.Add(HAPPY_ONE, 30206);
			m_SoundMap.Add(HAPPY_TWO, 30207);
			m_SoundMap.Add(HAPPY_THREE, 30208);
			m_SoundMap.Add(THROW_PROP, 30209);
			m_SoundMap.Add(SAY_HI, 30210);
			break;
		}
	}
	
	/// <summary>
	/// Rebinds a skinned mesh from a separate prefab onto this skeleton. A temporary copy of obj
	/// supplies the mesh, material and bone list, and each bone is swapped for the first transform
	/// in m_RoleModel with the same name. A bone with no name match stays null in the new array.
	/// The temporary copy is destroyed once its data has been taken.
	/// </summary>
	private void ReplaceRolePart(Object obj)
	{
		if (null != obj)
		{
			GameObject go = new GameObject(obj.name);
			go.transform.parent = m_RoleModel.transform;
			
			go.AddComponent<SkinnedMeshRenderer>();
			SkinnedMeshRenderer smr = go.GetComponent<SkinnedMeshRenderer>();
			
			GameObject skinGo = GameObject.Instantiate(obj) as GameObject;
			SkinnedMeshRenderer temp_smr = skinGo.GetComponentInChildren<SkinnedMeshRenderer>();
			
			smr.sharedMesh = temp_smr.sharedMesh;
			
			smr.sharedMaterial = temp_smr.sharedMaterial;
			
			Transform[] bones = temp_smr.bones;
			
			Transform[] temp = new Transform[bones.GetLength(0)];
			
			// Gathered after the new child is parented, so the search also covers the root and
			// that child; each bone takes a linear scan of this array.
			Transform[] role_bones = m_RoleModel.GetComponentsInChildren<Transform>();
			
			for (int i = 0; i < bones.GetLength(0); i++)
			{
				foreach (Transform t in role_bones)
				{
					if (t.name.Equals(bones[i].name))
					{
						temp[i] = t;
						break;
					}
				}
			}
			
			smr.bones = temp;
			
			Object.Destroy(skinGo);
		}
	}
	
	public Transform transform
	{
		get 
		{
			if (null != m_RoleModel)
			{
				return m_RoleModel.transform;
			}
			
			return null;
		}
	}
	
	/// <summary>
	/// Returns the enum value as an int; RoleFactory uses the same cast as the key into
	/// RoleConfigData.m_RoleMap.
	/// </summary>
	public int RoleID
	{
		get
		{
			return (int)m_RoleType;
		}
	}
	
	public Vector3 Position
	{
		get 
		{
			if (null != m_RoleModel)
			{
				return m_RoleModel.transform.position;
			}
			
			return new Vector3();
		}
		set 
		{
			if (null != m_RoleModel)
			{
				m_RoleModel.transform.position = value;
			}
		}
	}
	
	public Quaternion Rotation
	{
		get	
		{
			if (null != m_RoleModel)
			{
				return m_RoleModel.transform.rotation;
			}
			
			// With no model this is an all-zero quaternion, not Quaternion.identity.
			return new Quaternion();
		}
		set 
		{
			if (null != m_RoleModel)
			{
				m_RoleModel.transform.rotation = value;
			}
		}
	}
	
	/// <summary>
	/// Only sets the named clip to loop; it does not start it.
	/// </summary>
	public void SetAniState(string name)
	{
		if (null != m_RoleModel && null != m_RoleModel.animation && null != m_RoleModel.animation.GetClip(name))
		{
			AnimationState trot = m_RoleModel.animation[name];
			
			if (trot != null) {
				trot.wrapMode = WrapMode.Loop;
			}
		}
	}
	
	/// <summary>
	/// Cross-fades over 0.4 seconds. Asking again for the clip held in m_PreAnimClipName does
	/// nothing, so repeated calls don't restart the fade. A missing clip leaves m_PreAnimClipName
	/// unchanged.
	/// </summary>
	public void Play(string name)
	{
		if (null != m_RoleModel && null != m_RoleModel.animation && null != m_RoleModel.animation.GetClip(name) && !name.Equals(m_PreAnimClipName))
		{
			m_RoleModel.animation.CrossFade(name, 0.4f);
			
			m_PreAnimClipName = name;
		}
	}
	
	/// <summary>
	/// Unlike Play, this ignores m_PreAnimClipName and never updates it. QueueMode.PlayNow starts
	/// the 0.3 second cross-fade at once.
	/// </summary>
	public void PlayOther(string name)
	{
		if (null != m_RoleModel && null != m_RoleModel.animation && null != m_RoleModel.animation.GetClip(name))
		{
			m_RoleModel.animation.CrossFadeQueued(name, 0.3f, QueueMode.PlayNow);
		}
	}
	
	/// <summary>
	/// Only records the request and makes no animation call; StopAni later stops whatever name was
	/// recorded here.
	/// </summary>
	public void PlayAni(string name, bool flag)
	{
		m_CurrentName = name;
		
		m_CurrentFlag = flag;
	}
	
	/// <summary>
	/// Forces the clip to loop and starts it at once with Animation.Play, with no cross-fade and
	/// without touching m_PreAnimClipName.
	/// </summary>
	public void PlayOnly(string name)
	{		
		if (null != m_RoleModel && null != m_RoleModel.animation && null != m_RoleModel.animation.GetClip(name))
		{
			AnimationState trot = m_RoleModel.animation[name];
			
			if (trot != null) {
				trot.wrapMode = WrapMode.Loop;
			}
			
			m_RoleModel.animation.Play(name);
		}
	}
	
	/// <summary>
	/// The recorded name and flag are cleared even when there is no model to stop.
	/// </summary>
	public void StopAni()
	{
		if (null != m_CurrentName && null != m_RoleModel && null != m_RoleModel.animation)
		{
			m_RoleModel.animation.Stop(m_CurrentName);
		}
		
		m_CurrentName = null;
		
		m_CurrentFlag = false;
	}
	
	/// <summary>
	/// Plays the clip at once with whatever wrap mode it already has.
	/// </summary>
	public void PlayNext(string name)
	{
		if (null != m_RoleModel && null != m_RoleModel.animation && null != m_RoleModel.animation.GetClip(name))
		{
			m_RoleModel.animation.Play(name);
		}
	}
	
	/// <summary>
	/// An unknown key returns false without touching the shared throttle timestamp.
	/// </summary>
	public bool PlaySound(string name)
	{
		if (m_SoundMap.ContainsKey(name))
		{
			return PlaySound(m_SoundMap[name], 1);
		}
		
		return false;
	}
	
	public bool PlaySound(int id, int priority)
	{
		// Skips playback only when all of these hold: less than 2 seconds since any Role last
		// played, this role sits in a Car that is not the hero, and the device generation is below
		// iPad2Gen. For example, a sound at Time.time 10.0 followed by a call at 11.5 gives 1.5 <
		// 2.0, so the call is skipped but reports true; a call at 12.1 plays.
		if(Time.time - m_LastPlaySound < 2.0f&&  null != m_Car && !m_Car.isHero && iPhoneSettings.generation < iPhoneGeneration.iPad2Gen)
		{
			
			return true;
		}
		
		// Refreshed before the AudioSource is looked up, so a call that then fails still restarts
		// the two-second window.
		m_LastPlaySound = Time.time;
		
		if (!m_Audios.ContainsKey(id))
		{
			// If AddAudio returns null nothing is cached, so the next call for this ID tries to
			// create the source again.
			AudioSource audio = SoundManager.Instance.AddAudio(m_RoleModel, id);
			
			if(null != audio)
			{
				audio.loop = false;
				
				m_Audios.Add(id, audio);
			}
		}
		
		if (m_Audios.ContainsKey(id) && null != m_Audios[id])
		{
			// A source that is already playing is stopped first, so the sound restarts from its
			// beginning.
			if (m_Audios[id].audio.isPlaying)
			{
				m_Audios[id].audio.Stop();
			}
			
			SoundManager.Instance.PlayAudio(m_RoleModel, m_Audios[id], 1);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Only reaches sources created by PlaySound; an ID that was never played returns false.
	/// </summary>
	public bool StopSound(int id)
	{
		if(m_Audios.ContainsKey(id) )
		{
			SoundManager.Instance.StopAudio(m_Audios[id]);
			
			return true;
		}
		
		return false;
	}
	
	public void SetPreAniName(string name)
	{
		m_PreAnimClipName = name;
	}
	
	/// <summary>
	/// The setter stores the value and hands it to the model's RoleLogic, or failing that its
	/// NpcLogic, which does the actual reparenting.
	/// </summary>
	public Transform Parent
	{
		get 
		{
			return m_Parent;
		}
		set 
		{
			m_Parent = value;
			
			if (null != m_RoleModel)
			{
				if(null != m_RoleModel.GetComponent<RoleLogic>())
				{
					m_RoleModel.GetComponent<RoleLogic>().Parent = value;
				}
				else if(null != m_RoleModel.GetComponent<NpcLogic>())
				{
					m_RoleModel.GetComponent<NpcLogic>().Parent = value;
				}
			}
		}
	}
	public Animation animation
	{
		get
		{
			if (null != m_RoleModel)
			{
				return m_RoleModel.animation;
			}
			
			return null;
		}
	}
	
	/// <summary>
	/// Write-only. Applies value to every renderer cached at construction, then switches off each
	/// MeshRenderer under the child named "Bip root" whatever value was given, as RoleLogic.Start
	/// also does.
	/// </summary>
	public bool Enabled 
	{ 
		set 
		{ 
			if (null != m_RoleModel)
			{
				if (null != m_SkinMeshRenders)
				{
					foreach (SkinnedMeshRenderer smr in m_SkinMeshRenders)
					{
						smr.enabled = value;
					}
				}
				
				if (null != m_MehsRenders)
				{
					foreach (MeshRenderer smr in m_MehsRenders)
					{
						smr.enabled = value;
					}
				}
			}
			if (null != m_RoleModel && m_RoleModel.transform.FindChild("Bip root") != null)
			{
				MeshRenderer[] renderers = m_RoleModel.transform.FindChild("Bip root").GetComponentsInChildren<MeshRenderer>();
				
				if (renderers != null)
				{
					for(int i = 0; i < renderers.Length; i++)
					{
						renderers[i].enabled = false;
					}
				}
			}
		}
	}
}
