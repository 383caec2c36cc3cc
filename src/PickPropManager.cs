/*
 * Singleton that hands a car a random prop, weighted by its race ranking, when it touches a prop
 * box. It decides whether the hero sees the roll UI or an AI car gets the prop directly.
 */
using UnityEngine; 

using FrameWork;
using RaceTrack;

public class PickPropManager
{
	private PlayerData playerData = new PlayerData();
	
	private PickPropManager() {}

	private static PickPropManager instance = null;
	public static PickPropManager Instance
	{
		get
		{
			if ( instance == null ) 
				instance = new PickPropManager();
			return instance;
		}
	}
	
	public bool PickProp( Car car )
	{
		if ( null == car ) return false;
		ePropType type = ePropType.NONE;
		
		// Fills the shared playerData field, which is reused across calls, with this car's prop
		// slots and ranking.
		RaceSceneData.GetPlayerData((ulong)car.ID, ref playerData);

		type = RandomPickProp.Instance.GetProp( playerData.Ranking );
		Debug.Log("PickProp: " + car.name + " rank " + playerData.Ranking + " gets " + type);

		IFrameWork mFrameWork = CFrameWork.GetFrameWork();
		if (mFrameWork != null)
		{
			IRaceLogicModule raceLogic = (mFrameWork.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule);
			if(raceLogic != null)
			{
				if(raceLogic.IsOnlineMode())
				{
					// Online, only the hero with both prop slots empty gets a roll; other cars get
					// nothing here.
					if( car.isHero && playerData.selProp == ePropType.NONE && playerData.altProp == ePropType.NONE )
					{
						SceneUIManager.Instance.RollPropUI( type );
					}
				}
				else
				{
					if( playerData.selProp == ePropType.NONE && playerData.altProp == ePropType.NONE )
					{
						if( car.isHero )
						{
							SceneUIManager.Instance.RollPropUI( type );
						}
						else
						{
							car.PickProp( type );						
							// AI cars use a thunder cloud at once instead of holding it.
							if( type == ePropType.THUNDER_CLOUD )
							{
								// quit directly
								SkillManager.Instance.UseProp( car, false );
							}
						}
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Same as above with a caller-chosen type, and only for the hero.
	/// </summary>
	public bool PickProp( Car car, ePropType type )
	{
		if ( null == car ) return false;
		RaceSceneData.GetPlayerData((ulong)car.ID, ref playerData);
		if( playerData.selProp == ePropType.NONE && playerData.altProp == ePropType.NONE && car.isHero )
		{
			SceneUIManager.Instance.RollPropUI( type );
		}
		return true;
	}
}
