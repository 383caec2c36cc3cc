/*
 * Scene component that asks the framework's race logic module to create the game for iSceneID on
 * Start and destroys it on OnDestroy, unloading unused assets at Awake and after destruction.
 */
using UnityEngine; 


using FrameWork; 

public class GameRaceModehook : MonoBehaviour {
	
	 
	public int iSceneID; 
	
	IRaceLogicModule pkModule; 
	
	void Awake()
	{
		Resources.UnloadUnusedAssets();
	}
	
	void Start ()
    {
		IFrameWork framwork = CFrameWork.GetFrameWork(); 
		
		if( framwork != null )
		{
			pkModule = framwork.GetModule( enmModuleID.MI_RACELOGIC ) as IRaceLogicModule; 
			
			// Without a race logic module nothing is created, and OnDestroy has nothing to
			// destroy.
			if( pkModule != null )
			{
				pkModule.CreateGame( iSceneID ); 
			}
			
		}
		else
		{
			Debug.LogWarning("Can't find the Framework, Please Start Our game from Splash.level!"); 
		}
    }
	
	void OnDestroy()
	{
		if( pkModule != null )
		{
			pkModule.DestroyGame(); 
		}
		
		pkModule = null; 
		
		Resources.UnloadUnusedAssets();
	}
}
