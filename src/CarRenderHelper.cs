/*
 * Switches a car's renderers between a full model and a low-detail one, and turns shadow and
 * particles on or off. Init finds fixed child paths under the root and splits the MeshRenderers
 * under "car" into those under "car/root/bodyLod" and the rest. SetLodLevel and SetCarMesh combine
 * a detail level with an overall mesh flag; each renderer group keeps a flag of its current
 * enabled state so the loops run only on a change. Init must run before the other methods.
 */
using UnityEngine;

public class CarRenderHelper {
	
	GameObject carRoot;
	GameObject carLodNode;
	MeshRenderer[] normalCarModel;
	SkinnedMeshRenderer[] normalCarRole;
	MeshRenderer[] lodCarModel;
	GameObject carShadow;
	GameObject carCollision;
	GameObject carWheels;
	GameObject carEffect;
	GameObject carTailR;
	GameObject carTailL;
	GameObject carRightBack;
	GameObject carLeftBack;
	ParticleRenderer[] allParticle;
	
	bool flagCarModelEnable = true;
	
	int carModelLodLevel = 1;
	
	/// <summary>
	/// Each flag records whether its group was last switched on; setters loop over a group only
	/// when its desired state differs.
	/// </summary>
	bool subNormalCarModel = true;
	bool subNormalCarRole = true;
	bool subLodCarModel = true;
	
	public void Init(GameObject root)
	{
		carRoot = root.transform.FindChild ("car").gameObject;
		carLodNode = root.transform.FindChild ("car/root/bodyLod").gameObject;
		carCollision = root.transform.FindChild ("collision").gameObject;
		carWheels = root.transform.FindChild ("WheelColliders").gameObject;
		carEffect = root.transform.FindChild ("effect").gameObject;
		carTailR = root.transform.FindChild("car/root/tailR").gameObject;
		carTailL = root.transform.FindChild("car/root/tailL").gameObject;
		carRightBack = root.transform.FindChild("car/root/rightback").gameObject;
		carLeftBack = root.transform.FindChild("car/root/leftback").gameObject;
		
		MeshRenderer[] allMesh = carRoot.GetComponentsInChildren<MeshRenderer>(true);
		
		lodCarModel = carLodNode.GetComponentsInChildren<MeshRenderer>(true);
		
		// Normal model is every car mesh not under bodyLod: 10 meshes with 3 LOD ones gives an
		// array of 7; with no non-LOD meshes it stays null.
		if(allMesh.Length - lodCarModel.Length > 0)
		{
			normalCarModel = new MeshRenderer[allMesh.Length - lodCarModel.Length];
			
			int normalClothIndex = 0;
			for(int i=0;i<allMesh.Length;i++)
			{
				bool nolod = false;
				for(int j=0;j<lodCarModel.Length;j++)
				{
					if(allMesh[i] == lodCarModel[j])
					{
						nolod = true;
						break;
					}
				}
				
				if(!nolod)
				{
					normalCarModel[normalClothIndex] = allMesh[i];
					normalClothIndex ++;
				}
			}
		}
		
		normalCarRole = carRoot.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		allParticle = root.GetComponentsInChildren<ParticleRenderer>(true);
		
		// The sub flags start true, so this turns the LOD meshes off and leaves the normal
		// renderers in their current state.
		SetLodLevel(1);
		SetCanShowShadow(false);
	}
	
	public void ResetMesh()
	{
		// Re-collects skinned renderers; the flag is kept, so newly found ones change only on the
		// next switch.
		normalCarRole = carRoot.GetComponentsInChildren<SkinnedMeshRenderer>(true);
	}
	
	public void SetLodLevel(int lod)
	{
		carModelLodLevel = lod;
		if(flagCarModelEnable)
		{
			// Level 0 shows only the LOD mesh; any level above 0 shows only the normal model and
			// roles; a negative level changes nothing.
			if(carModelLodLevel == 0)
			{
				if(subNormalCarModel && normalCarModel != null)
				{
					for(int i=0;i<normalCarModel.Length;i++)
					{
						normalCarModel[i].enabled = false;
					}
					subNormalCarModel = false;
				}
				
				if(subNormalCarRole && normalCarRole != null)
				{
					for(int i=0;i<normalCarRole.Length;i++)
					{
						normalCarRole[i].enabled = false;
					}
					subNormalCarRole = false;
				}
				
				if(!subLodCarModel && lodCarModel != null)
				{
					for(int i=0;i<lodCarModel.Length;i++)
					{
						lodCarModel[i].enabled = true;
					}
					subLodCarModel = true;
				}
			}
			else if(carModelLodLevel > 0)
			{
				if(!subNormalCarModel && normalCarModel != null)
				{
					for(int i=0;i<normalCarModel.Length;i++)
					{
						normalCarModel[i].enabled = true;
					}
					subNormalCarModel = true;
				}
				
				if(!subNormalCarRole && normalCarRole != null)
				{
					for(int i=0;i<normalCarRole.Length;i++)
					{
						normalCarRole[i].enabled = true;
					}
					subNormalCarRole = true;
				}
				
				if(subLodCarModel && lodCarModel != null)
				{
					for(int i=0;i<lodCarModel.Length;i++)
					{
						lodCarModel[i].enabled = false;
					}
					subLodCarModel = false;
				}
			}
		}
		else
		{
			// Mesh flag off hides all three groups whatever the level, but the level is kept for
			// when it is turned back on.
			if(subNormalCarModel && normalCarModel != null)
			{
				for(int i=0;i<normalCarModel.Length;i++)
				{
					normalCarModel[i].enabled = false;
				}
				subNormalCarModel = false;
			}
			
			if(subNormalCarRole && normalCarRole != null)
			{
				for(int i=0;i<normalCarRole.Length;i++)
				{
					normalCarRole[i].enabled = false;
				}
				subNormalCarRole = false;
			}
			
			if(subLodCarModel && lodCarModel != null)
			{
				for(int i=0;i<lodCarModel.Length;i++)
				{
					lodCarModel[i].enabled = false;
				}
				subLodCarModel = false;
			}
		}
	}
	
	public void SetCarMesh(bool enable)
	{
		flagCarModelEnable = enable;
		// Reapplies the stored level so turning the mesh back on restores the right detail.
		SetLodLevel(carModelLodLevel);
	}
	
	bool flagCarShadowEnable = true;
	bool neverShowShadow = true;
	
    public void SetCanShowShadow(bool canShow)
    {
        neverShowShadow = !canShow;
        // Reapplies the last requested shadow state under the new permission.
        SetShadow(flagCarShadowEnable);
    }

	public void SetShadow(bool enable)
	{
		flagCarShadowEnable = enable;
		
		if(carShadow != null)
		{
			// neverShowShadow overrides every request; nothing happens while carShadow is null.
			if(neverShowShadow)
			{
				carShadow.active = false;
			}
			else
			{
				carShadow.active = enable;					
			}
		}
	}
	
	bool flagCarCollisionEnable = true;
	
	bool flagCarWheelsEnable = true;
	
	bool flagEffectEnable = true;
	public void SetParticle(bool enable)
	{
		flagEffectEnable = enable;
		
		if(allParticle != null)
		{
			for(int i=0;i<allParticle.Length;i++)
			{
				// Sets every particle renderer found at Init, including inactive ones.
				allParticle[i].enabled = enable;
			}
		}
	}
	
	public void SetVisibleAll(bool enable)
	{
		// Mesh, shadow and particles all follow one flag; the LOD level is kept.
		SetCarMesh(enable);
		SetShadow(enable);
		SetParticle(enable);
	}
}
