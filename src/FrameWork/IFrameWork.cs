/*
 * Describes a host-and-module framework. The host registers and unregisters modules and finds them
 * by enmModuleID. Each module reports its ID, is initialised with the host, and has per-time,
 * fixed-step, GUI and teardown hooks.
 */
namespace FrameWork
{
    /// <summary>
    /// MI_UNDEFINE is 0; the named modules take 1 to 10.
    /// </summary>
    public enum enmModuleID
    {
        MI_UNDEFINE = 0,
        MI_FRAMEWORK = 1,
        MI_LOGIN = 2,
        MI_ENGINE = 3,
        MI_NETWORK = 4,
        MI_SERVER = 5,
        MI_GAMEHALL = 6,
        MI_GAMEROOM = 7,
        MI_RACELOGIC = 8,
        MI_RESOURCE = 9,
        MI_COMMUNITY = 10,
    }

    public interface IFrameWork
    {
        void Update(float fCurTime);
        IModule GetModule(enmModuleID moduleid);
        bool RegisterModule(IModule module);
        void UnregisterModule(IModule module);
    }

    public interface IModule
    {
        enmModuleID GetID();
        void Init(IFrameWork iFrameHost);
        void Update(float fCurTime);
        void FixedUpdate();
        void OnGUI();
        void Uninit();
    }
}
