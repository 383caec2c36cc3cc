/*
 * Runs the shared online race flow, then deactivates the "Scene/Item" object, the parent that
 * holds prop boxes in prop races.
 */
using UnityEngine;
using GameNetwork;
using FrameWork;
using RaceProtocol;

class OnlineTimingMode : OnlineModeBase
{
    public OnlineTimingMode()
    { }

    public override void Init(SceneRace scene)
    {
        base.Init(scene);
        InitScenePropBox();
    }

    void InitScenePropBox()
    {
        string itemsStr = "Scene/Item";
        GameObject items = GameObject.Find(itemsStr);
        items.active = false;
    }
}
