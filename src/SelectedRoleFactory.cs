/*
 * Builds the character models shown on the role selection screen. SelectedRole instantiates a
 * prefab, attaches RoleLogic, caches its renderers and keeps the meshes under "Bip root" hidden;
 * it plays a clip once forward and can rewind the last one. The factory loads the high-detail
 * prefab path from RoleConfigData.m_RoleMap. CreateSelectedRole makes a fresh role on every call,
 * while GetSelectedRole keeps one per role id until ClearCachedSelectedRole tears them all down
 * and unloads unused assets.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 选人界面用的角色
/// </summary>
public class SelectedRole
{
    /// <summary>
    /// Null when no prefab was given or after Uninit; every accessor checks it and falls back to a
    /// default.
    /// </summary>
    public GameObject m_RoleModel;
    private SkinnedMeshRenderer[] m_SkinMeshRenders;
    private MeshRenderer[] m_MehsRenders;
    private string m_PreAnimClipName = string.Empty;
    public Transform m_Parent;

    public SelectedRole(string name, Vector3 pos, Quaternion rotation, Vector3 scale, Object role)
    {
        if (null != role)
        {
            m_RoleModel = (GameObject)GameObject.Instantiate(role, pos, rotation);
            m_RoleModel.name = name;
            m_RoleModel.transform.localScale = scale;
            // 添加角色logic脚本
           	m_RoleModel.AddComponent<RoleLogic>();
            // The renderer arrays are taken once here, so renderers added later are not touched by
            // Enabled.
            m_SkinMeshRenders = m_RoleModel.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
            m_MehsRenders = m_RoleModel.transform.GetComponentsInChildren<MeshRenderer>();   

            if (m_RoleModel.transform.FindChild("Bip root") != null)
            {
                MeshRenderer[] p = m_RoleModel.transform.FindChild("Bip root").GetComponentsInChildren<MeshRenderer>();
                if (p != null)
                {
                    for (int i = 0, icnt = p.Length; i < icnt; ++i)
                        p[i].enabled = false;
                }
            }
        }
    }

    public void Uninit()
    {
        // Clears every reference afterwards, so the accessors fall back to their defaults.
        GameObject.DestroyImmediate(m_RoleModel, true);
        m_RoleModel = null;
        m_Parent = null;
		m_MehsRenders = null;
		m_SkinMeshRenders = null;
    }

    public Transform transform
    {
        get
        {
            if (null != m_RoleModel)
                return m_RoleModel.transform;
            return null;
        }
    }

    public Vector3 Position
    {
        get
        {
            if (null != m_RoleModel)
                return m_RoleModel.transform.position;
            return Vector3.zero;
        }
        set
        {
            if (null != m_RoleModel)
                m_RoleModel.transform.position = value;
        }
    }

    public Quaternion Rotation
    {
        get
        {
            if (null != m_RoleModel)
                return m_RoleModel.transform.rotation;
            // Returns the all-zero quaternion, not Quaternion.identity.
            return new Quaternion();
        }
        set
        {
            if (null != m_RoleModel)
                m_RoleModel.transform.rotation = value;
        }
    }

    /// <summary>
    /// A clip equal to the last one played is skipped, so calling Play("a") twice plays it once
    /// until PlayRevert clears the name. Unknown clips and a missing model or Animation are
    /// ignored.
    /// </summary>
    public void Play(string name)
    {
        if (null != m_RoleModel && null != m_RoleModel.animation && null != m_RoleModel.animation.GetClip(name) &&
            !name.Equals(m_PreAnimClipName))
        {
            AnimationState state = m_RoleModel.animation[name];
			if(null!=state) {
	            state.wrapMode = WrapMode.Once;
	            state.speed = 1;
			}

            m_RoleModel.animation.Play(name);
            m_PreAnimClipName = name;
        }
    }

    /// <summary>
    /// Plays the last clip backwards from its end at speed -1, then forgets it so the same clip can
    /// be played forward again.
    /// </summary>
    public void PlayRevert()
    {
        // 没有执行过播放动作的情况下，不执行播放反向动作
		if(string.IsNullOrEmpty(m_PreAnimClipName))
			return;
		
        if (null != m_RoleModel && null != m_RoleModel.animation && null != m_RoleModel.animation.GetClip(m_PreAnimClipName))
        {
            AnimationState state = m_RoleModel.animation[m_PreAnimClipName];
			if(null!=state) {
            state.wrapMode = WrapMode.Once;
            state.speed = -1;
            state.time = state.length;
			}

            m_RoleModel.animation.Play(m_PreAnimClipName);
            m_PreAnimClipName = string.Empty;
        }
    }

    public Transform Parent
    {
        get { return m_Parent; }
        set
        {
            // Also handed to the model's RoleLogic, if it has one.
            m_Parent = value;
            if (null != m_RoleModel && null != m_RoleModel.GetComponent<RoleLogic>())
            {
                m_RoleModel.GetComponent<RoleLogic>().Parent = value;
            }
        }
    }

    public Animation animation
    {
        get
        {
            if (null != m_RoleModel)
                return m_RoleModel.animation;
            return null;
        }
    }

	/// <summary>
	/// Write-only. The cached mesh renderers include the ones under "Bip root", so those are
	/// switched off again after the loop to keep them hidden even when enabling.
	/// </summary>
	public bool Enabled {
		set{
			if(null!=m_RoleModel) {
                if ( m_SkinMeshRenders != null )
                {
                    foreach (SkinnedMeshRenderer skine in m_SkinMeshRenders)
                        skine.enabled = value;
                }

                if ( m_MehsRenders != null )
                {
                    foreach (MeshRenderer mesh in m_MehsRenders)
                        mesh.enabled = value;
                }
                
                Transform bipRoot = m_RoleModel.transform.FindChild("Bip root");
                if (bipRoot != null)
                {
                    MeshRenderer[] p = bipRoot.GetComponentsInChildren<MeshRenderer>();
                    if (p != null)
                    {
                         for (int i = 0, icnt = p.Length; i < icnt; ++i)
                                p[i].enabled = false;
                    }
                }
			}
		}
	}
}

public class SelectedRoleFactory : TSingleton<SelectedRoleFactory>
{
    private Dictionary<int, SelectedRole> mySelectedRoles = new Dictionary<int, SelectedRole>();

    public SelectedRole CreateSelectedRole(RoleType id, Vector3 pos, Quaternion rotate, Vector3 scale, string name)
    {
        // Unknown role ids give null.
        if (!RoleConfigData.m_RoleMap.ContainsKey((int)id))
            return null;

        // 改为高模
        Object model = Resources.Load(RoleConfigData.m_RoleMap[(int)id].high_mode);
        return new SelectedRole(name, pos, rotate, scale, model);
    }

    /// <summary>
    /// A cached role is returned as it is: position, rotation, scale and name apply only on the
    /// first call for an id.
    /// </summary>
    public SelectedRole GetSelectedRole(RoleType id, Vector3 pos, Quaternion rotate, Vector3 scale, string name)
    {
        if (mySelectedRoles.ContainsKey((int)id))
            return mySelectedRoles[(int)id];

        if (!RoleConfigData.m_RoleMap.ContainsKey((int)id))
            return null;
        Object model = Resources.Load(RoleConfigData.m_RoleMap[(int)id].high_mode);
        SelectedRole role = new SelectedRole(name, pos, rotate, scale, model);
        mySelectedRoles[(int)id] = role;
        return role;
    }

    /// <summary>
    /// Uninit destroys each model immediately; unused assets are unloaded only after the cache is
    /// emptied.
    /// </summary>
    public void ClearCachedSelectedRole()
    {
        foreach (SelectedRole role in mySelectedRoles.Values)
        {
            role.Uninit();
        }
        mySelectedRoles.Clear();

        Resources.UnloadUnusedAssets();
    }
}
