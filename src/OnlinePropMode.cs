/*
 * Adds item boxes to the shared online race. After the base setup, it places the scene's prop
 * boxes under a "Scene/Item" object. When the race logic module reports online mode, it
 * initializes ReceiveMessageHandler. Uninit undoes that registration before the base teardown, and
 * a missing framework or module skips both steps.
 */
using UnityEngine;
using GameNetwork;
using FrameWork;
using RaceProtocol;

class OnlinePropMode : OnlineModeBase
{

    public OnlinePropMode()
    {
        
    }

    public override void Init(SceneRace scene)
    {
        base.Init(scene);

        InitScenePropBox();

        RegisterPropHandler();
    }

    void RegisterPropHandler()
    {
        IFrameWork frameWork = CFrameWork.GetFrameWork();
        if(frameWork != null)
        {
            IRaceLogicModule module = frameWork.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
            if(module != null && module.IsOnlineMode())
            {
                ReceiveMessageHandler.Instance.Init();
            }
        }
    }

    void UnRegisterPropHandler()
    {
        IFrameWork frameWork = CFrameWork.GetFrameWork();
        if(frameWork != null)
        {
            IRaceLogicModule module = frameWork.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
            if(module != null && module.IsOnlineMode())
            {
                ReceiveMessageHandler.Instance.UnInit();
            }
        }
    }

    void InitScenePropBox()
    {
        string itemsStr = "Scene/Item";
        // Reuses an existing "Scene/Item" object or creates an empty one, so the boxes always have
        // a parent. Scenes missing from ScenePointMap get no boxes.
        GameObject items = GameObject.Find(itemsStr);
        if(null == items)
        {
            items = new GameObject(itemsStr);
        }

        if (RaceModeFactory.ScenePointMap.ContainsKey(m_SceneRaceComp.iSceneID))
        {
            TSingleton<PropManager>.Instance.SetScenePropBoxes(RaceModeFactory.ScenePointMap[m_SceneRaceComp.iSceneID].SceneBox, items);
        }
    }

    public override void Uninit()
    {
        Debug.Log("OnlinePropMode--->Uninit()");
        UnRegisterPropHandler();
        base.Uninit();
    }
}
