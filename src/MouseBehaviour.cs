/*
 * Runs a mouse that hides below its spawn point and periodically pops up. The state machine cycles
 * from Lurk to Jump and back, and a knock-out during Jump holds it in KnockedOut before it lurks
 * again. Only non-client instances build and step the machine. Each transition goes through
 * OnStateInfo, which sends the state when serving and applies it locally by moving the root
 * transform to Home or 10 units below it and playing the animation. A hero car entering the
 * trigger is hit, and the hit is announced through the CarHit command, which plays a sound.
 */
using Misc;
using UnityEngine;

public class MouseBehaviour : SimpleMonsterBehaviour 
{
    public enum StateID
    {
        None,
        Init,
        Lurk,
        Jump,
        KnockedOut,
    }

    public enum CommandID
    {
        CarHit,
    }

    private const float LurkTimeLength = 3f;
    private const float KnockedOutTimeLength = 3f;
    public const float CarTimerLimit = 2f;

    private SuperFSM<StateID, MouseBehaviour> fsm;

    public MouseBehaviour()
        : base(CarTimerLimit)
    {
    }

    public override UnityEngine.Transform GrabTransform
    {
        get
        {
            return this.transform;
        }
    }

    public override UnityEngine.GameObject GrabGameObject
    {
        get
        {
            // Returns the grandparent's GameObject, so this component must sit at least two levels
            // below the object that gets grabbed.
            return this.transform.parent.parent.gameObject;
        }
    }

    private UnityEngine.Transform cachedRootTransform;
    public UnityEngine.Transform RootTransform
    {
        get
        {
            // The first access stores this.GameObject's transform. Unity's overloaded null check
            // also fetches it again if the cached transform has been destroyed.
            if(null == this.cachedRootTransform)
            {
                this.cachedRootTransform = this.GameObject.transform;
            }

            return this.cachedRootTransform;
        }
    }

    public Vector3 Home
    {
        get;
        set;
    }

    public override bool ShouldSendMovementInfo
    {
        get
        {
            return false;
        }
    }

    public void SendCommand(CommandID commandId)
    {
        // When serving, the command is sent, and then it is applied locally in every case.
        if (GameNetwork.NetworkManager.Instance.IsServer)
        {
            this.ServerSendCommand((int)commandId);
        }

        this.ClientOnReceiveCommand((int)commandId);
    }

    public override void ClientOnReceiveStateInfo(int stateId)
    {
        var st = (StateID)stateId;
        switch (st)
        {
            case StateID.None:
            case StateID.Init:
                break;

            case StateID.Lurk:
                // Lurk hides the mouse by moving its root 10 units straight down from Home. Jump
                // and KnockedOut put the root back at Home.
                this.RootTransform.position = this.Home - new UnityEngine.Vector3(0, 10, 0);
                break;

            case StateID.Jump:
                this.RootTransform.position = this.Home;
                this.PlayAnimation("jump");
                break;

            case StateID.KnockedOut:
                this.RootTransform.position = this.Home;
                this.PlayAnimation("knock");
                break;
        }
    }

    public override void ClientOnReceiveCommand(int commandId)
    {
        switch((CommandID)commandId)
        {
            case CommandID.CarHit:
                PlaySound(20701, 1);
                break;
        }
    }

    public override void StartState()
    {
        // Home is captured before base.StartState and the machine run, so every later state change
        // moves the root relative to the spawn position.
        this.Home = this.RootTransform.position;

        base.StartState();

        // Clients never build or step the machine, so the fsm field stays null there. Client
        // presentation comes only from ClientOnReceiveStateInfo.
        if (!GameNetwork.NetworkManager.Instance.IsClient)
        {
            this.MakeFSM();

            this.fsm.Update(false);
        }
    }

    public override void UpdateState()
    {
        this.UpdateCarTimerManager();

        if (!GameNetwork.NetworkManager.Instance.IsClient)
        {
            this.fsm.Update(true);
        }

        base.UpdateState();
    }

    protected void OnTriggerEnter(UnityEngine.Collider other)
    {
        var v = Misc.CarUtil.FindCarInCollision(other);
        // Only hero cars are considered. CarHit is sent only when CheckAndHitCar returns true.
        if (null != v && v.isHero)
        {
            // The knock direction is the unit vector from the mouse toward the car.
            if (this.CheckAndHitCar(v, (v2) => { v2.HitByRobb((v2.Pos - this.Pos).normalized); }))
            {
                this.SendCommand(CommandID.CarHit);
            }
        }
    }

    protected void OnDrawGizmos()
    {
        var p = this.Position;
        { float a = this.Transform.localPosition.y;

            // Labels the mouse with its local height, which makes the lurk and jump offsets
            // visible in the editor.
            GizmosEx.DrawText(p, a.ToString()); }
    }


    protected void MakeFSM()
    {
        this.fsm = new SuperFSM<StateID, MouseBehaviour>(this);
        this.fsm
            .CreateState(StateID.Init)
                .CreateTransition(StateID.Lurk, (b) => { return true; })
            ;
        this.fsm
            .CreateTimedState<LurkState>(StateID.Lurk)
                .CreateTimedTransition(LurkTimeLength, StateID.Jump)
            ;
        // 跳跃只持续一段时间。
        this.fsm
            .CreateTimedState<JumpState>(StateID.Jump)
                .CreateTransition(StateID.KnockedOut, (b) => { return b.KnockedOut; })
                .CreateTimedTransition(AnimationLength("jump"), StateID.Lurk)
            ;
        this.fsm
            .CreateTimedState<KnockedOutState>(StateID.KnockedOut)
                .CreateTimedTransition(KnockedOutTimeLength, StateID.Lurk)
            ;

        if (!GameNetwork.NetworkManager.Instance.IsClient)
        {
            this.fsm.OnTransition = this.OnStateInfo;
        }
    }

    private void OnStateInfo(StateID stateId)
    {
        if (GameNetwork.NetworkManager.Instance.IsServer)
        {
            this.ServerSendStateInfo((int)stateId);
        }

        this.ClientOnReceiveStateInfo((int)stateId);
    }


    public class LurkState : SuperFSM<MouseBehaviour.StateID, MouseBehaviour>.State
    {
        public LurkState(MouseBehaviour.StateID stateID, MouseBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public override void EntryAction()
        {
            this.Behaviour.Vel = UnityEngine.Vector2.zero;

            // With float bounds, Random.Range returns a value between 1 and 2.5 seconds inclusive.
            float timeLength = UnityEngine.Random.Range(1, 2.5f);
            this.Timer.ResetWithLimit(timeLength);
        }
    }

    public class JumpState : SuperFSM<MouseBehaviour.StateID, MouseBehaviour>.State
    {
        public JumpState(MouseBehaviour.StateID stateID, MouseBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }
    }

    public class KnockedOutState : SuperFSM<MouseBehaviour.StateID, MouseBehaviour>.State
    {
        public KnockedOutState(MouseBehaviour.StateID stateID, MouseBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public override void EntryAction()
        {
            this.Behaviour.Vel = UnityEngine.Vector2.zero;
        }

        public override void ExitAction()
        {
            this.Behaviour.KnockedOut = false;
        }
    }
}
