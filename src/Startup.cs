/*
 * Sets up the application when its object wakes: it seeds Unity's random generator, prepares
 * CheapMathf, registers its message handler, then initialises AppMain and passes it the channel
 * and version set on this component.
 */
using UnityEngine;
using Misc;
[MessageClassAttribute(typeof(Startup))]
public class Startup : ABCmdBehaviour
{
    static AppMain instance = null;
    public string channel;
    public string currVersion;

    void Awake()
    {
        UnityEngine.Random.seed = System.Environment.TickCount;
        CheapMathf.Init();

        MessageFun<ABCmdBehaviour>(typeof(Startup), this.processMsg);

        instance = AppMain.Instance;//attention: order reliance
        instance.Init();//attention: order reliance
        instance.channel = channel;
        instance.currVersion = currVersion;
    }

    [MessageFunAttribute(typeof(Startup))]
    public override void processMsg(int msg, ref ABMessageData data)
    {
        switch (msg)
        {        
        }
    }
}
