/*
 * Wraps one race car's game object around a physics vehicle (btVehicleBase) and a CarActor, and
 * routes gameplay calls to one or both of them. Init finds the car's child nodes and wheels and
 * builds the vehicle through the overridable CreateVehicle, and Unity's Start then creates the
 * hit, item and screen effects that the Play methods later enable. Most wrappers do nothing, or
 * return a neutral value, while vehicle or carActor is null. The bitmask carState decides
 * car-to-car collision outcomes, the speed-line effect, the control and hit flags, and the stuck
 * and wrong-way checks, which send a WRMsgShift message that processMsg turns into
 * carActor.CarDead(2). Item hits broadcast the new state when online and then hand the work to
 * carActor; sounds are cached per id in m_Audios, and two static timestamps throttle hit feedback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RaceTrack;

[MessageClass(typeof(Car))]
public class Car : ABCmdBehaviour, RaceTrack.IAgent, RaceTrack.IAutoCar, CollisionCallback
{
    const float HIT_FENCE_CD = 1.0f;        // 撞栅栏的间隔时间
    const float HIT_CAR_EFFECT_CD = 2.0f;   // 撞车特效的间隔时间
    /// <summary>
    /// Seconds of continuous wrong-way driving that CheckReverseDrive allows before it stops the
    /// car and sends WRMsgShift.
    /// </summary>
    protected const float REVERSE_DEAD_TIME = 5.0f;
    /// <summary>
    /// Used by IsSmallMovement: every NO_MOVEMENT_TIME seconds of throttle, a move shorter than
    /// NO_MOVEMENT_DISTANCE (summed per axis) counts once, and NO_MOVEMENT_NUM such windows in a
    /// row report the car as stuck.
    /// </summary>
    protected const float NO_MOVEMENT_TIME = 1.0f;
    protected const float NO_MOVEMENT_DISTANCE = 2.0f;
    protected const float NO_MOVEMENT_NUM = 5.0f;
    /// <summary>
    /// Static, so the cooldowns in OnHitAnotherCar and OnHitFence are shared by every Car instance,
    /// not kept per car. Starting at -1: the fence check passes once Time.time - 1.0 exceeds -1,
    /// which holds from the first frame, but the car-hit check needs Time.time - 2.0 &gt; -1, so no
    /// car-hit effect can play before Time.time passes 1.0.
    /// </summary>
    public static float m_fLastHitAnotherCarTime = -1.0f;
    public static float m_fLastHitFenceTime = -1.0f;
    public Transform[] frontWheels;
    public Transform[] rearWheels;
    public int ID
    {
        get;
        set;
    }
    /// <summary>
    /// Order matters: Init reads index 0 as left back, 1 as left front, 2 as right back and 3 as
    /// right front when it fills the wheel arrays.
    /// </summary>
    public string[] carWheelsList = { "leftback", "leftfront", "rightback", "rightfront" };
    public CarModeType m_eCarModeType = CarModeType.CAR_UNKNOWN;
    public enum CarType
    {
        NONE = -1,
        HeroCar = 0,
        NPCCAR,
        PLAYERCAR,
    }

    public RUNNING_MDOE m_RunMode = RUNNING_MDOE.RM_GROUNDRUNING;
    public CarType m_CarType = CarType.NONE;
    public int m_CarDeadMode = -1; //死亡类型
    public bool isHero = false;

    public btVehicleBase vehicle;
    public GameObject m_gameObjectFXSpeedy;

    public CarParticles carParticles;

    //real control list
    public CarActor carActor;
    //member
    public uint carState;
    public bool m_SpeedUpFlag = false; //use speed up flag
    public Vector3 m_RecoverPos; //use for record back fliping pos
    public Vector3 m_RecoverVel; //use for record back fliping v
    public Quaternion m_RecoverQuat; //use for record back fliping q
    public Car m_CollideCar; //use for player01 while: player01 hit player02 and player03 already hit player02.
    public Effect m_LightningEft;
    public GameObject m_AnimCar; //use for palyer animation
    GameObject m_EftCar; // use for car effect by error system
    GameObject m_EftCamera; // use for camera ~         by error system
    /// <summary>
    /// Per-car cache of AudioSources keyed by sound id, filled lazily by PlaySound and
    /// PlayOneSound; StopSound only reaches ids already cached here.
    /// </summary>
    Dictionary<int, AudioSource> m_Audios = new Dictionary<int, AudioSource>();
    protected FXTrail m_FXTrail;
    protected FXDrift m_FXDrift;
    private FXSpeedy m_FXS;

    /// <summary>
    /// Compared against a squared distance in CheckEffectDistanceToCamera, so the default 10000
    /// hides effects on cars more than 100 units from the main camera.
    /// </summary>
    public float DISTANCE_TO_HIDE_2 = 10000.0f;         // 赛车视觉相关 距离小于DISTANCE_TODISTANCE_TO_HIDE_2 则可显示
    //
    public Vector2 m_ForwardHitByRobb = Vector2.zero;   // 被导弹击中时方向

    // Car物理碰撞半径
    public float m_CarRadius = 1.9f;

    // set up control
    public float m_FollowHeight = 0.0f;

    // Shift control
    public float m_FollowDis = 1.5f;//for free follow this is the distate from next point
    public float _XShiftTotalTime = 0.0f;
    public float _XShiftRecoverTime = 0.0f;
    public float _SpeedDown = 0.75f;
    public Transform currentTouchSpeedUp;
    public float lastTimeTouchSpeedUp;

    //add smooth rotate    
    public float _RotateAng0 = 20.0f;
    public float _RotateAng1 = 40.0f;
    public float _RotateAng2 = 60.0f;
    public float _RotateAcc0 = 200.0f;
    public float _RotateAcc1 = 400.0f;
    public float _RotateAcc2 = -200.0f;

    //add accelerate flag effect
    public float _P1Speed = 26.0f;
    public float _P1DownAcc = 8.0f;
    public float _P1UpAcc = 8.0f;

    //all effect define here

    private Effect m_EftHitStar = null;
    private Effect m_EftHitByMissile = null;
    private Effect m_EftHitInvincibleCar = null;
    private Effect m_EftHitByBanana = null;
    private Effect m_EftScaleBig = null;
    private Effect m_EftHitByLeaf = null;
    private Effect m_EftHitByMushroom = null;
    private Effect m_EftInvincible = null;
    private Effect m_EftEarthQuake = null;
    private Effect m_EftQuakRot = null;

    public ThunderCloud m_Thunder = null;
    protected CarRenderHelper carRenderHelper = new CarRenderHelper();

    //need test control parameter
    public float FastSpeed = 35.0f;
    public float SlowSpeed = 15.0f;

    public float m_AccelerateTime = 0.0f;

    // bad condition check
    protected bool checkReverseDrive;
    protected bool checkNoMovement;
    protected bool inReverse;
    protected float inReverseTime;
    protected float noMoveTime;
    protected int numNoMove;

    /// <summary>
    /// Registers processMsg as this type's message handler, which is how the WRMsgShift sent by the
    /// stuck and wrong-way checks reaches carActor.CarDead.
    /// </summary>
    public Car()
    {
        MessageFun<ABCmdBehaviour>( typeof( Car ), new OnMsg( processMsg ) );
    }

    public float MaxTurnScale
    {
        get
        {
            return vehicle.MaxTurnScale;
        }

        set
        {
            vehicle.MaxTurnScale = value;
        }
    }

    public float MotorForceScale
    {
        get
        {
            return vehicle.MotorForceScale;
        }

        set
        {
            vehicle.MotorForceScale = value;
        }
    }

    /// <summary>
    /// Reads the configured maximum every time, unlike MaxSpeed, which caches the value and can be
    /// overridden.
    /// </summary>
    public float GetConfigMaxSpeed
    {
        get
        {
            return vehicle.GetPhyData().fMaxSpeed;
        }
    }

    // State bits set by the car state machine's states (CarLogicState values).
    public const uint CarStateBackFlip = (uint)CarLogicState.CarBackFlip;
    public const uint CarStateBigBounce = (uint)CarLogicState.CarBigBound;
    public const uint CarStateBounce = (uint)CarLogicState.CarMushroomBounce;
    public const uint CarStateBounceOver = (uint)CarLogicState.CarBounceOver;
    public const uint CarStateAllOutCar = (uint)CarLogicState.CarDeath;

    /// <summary>
    /// Raw bitmask of CarLogicState flags; the flag properties below, IsDead, CanControl and the
    /// collision logic all test individual bits of it.
    /// </summary>
    public uint CarState
    {
        get
        {
            return carState;
        }

        set
        {
            carState = value;
        }
    }

    /// <summary>
    /// Same test as the CarDeath property, through the InState helper.
    /// </summary>
    public bool IsDead
    {
        get
        {
            return InState( CarLogicState.CarDeath );
        }
    }

    private bool InState( CarLogicState flag )
    {
        return ( carState & (uint)flag ) != 0;
    }

    // actions.
    protected virtual void CreateVehicle(Transform lfp, Transform rfp, Transform lbp, Transform rbp)
    {
        // Vehicle tuning comes from the CarManager singleton keyed by m_eCarModeType, so that
        // field must be set before Init runs; subclasses may override to build a different
        // btVehicleBase.
        VehicleData carCfg = TSingleton<CarManager>.Instance.GetVehicleData(m_eCarModeType);
        vehicle = new Vehicle( carCfg, gameObject.transform, lfp, rfp, lbp, rbp, EnmCollisionLayer.CL_PLAYER, this );

        carParticles = new CarParticles(this, eEffectType.JET, eEffectType.JET_BOOST, eEffectType.JETBACK);
        // The back reference lets OnHitAnotherCar recover the other Car from the btVehicleBase it
        // receives.
        vehicle.m_kUserData = this;
    }

    /// <summary>
    /// Must be called before the car is used; it expects children named "car" and "effect" under
    /// this transform and a scene object named "MainCamera". Always returns true.
    /// </summary>
    public virtual bool Init( int id, GameObject carEffectRoot )
    {
        ID = id;
        m_AnimCar = transform.Find( "car" ).gameObject;
        m_EftCar = transform.FindChild( "effect" ).gameObject;
        m_EftCamera = GameObject.Find( "MainCamera" );

        GameObject pLeftBack = null;
        GameObject pLeftFront = null;
        GameObject pRightBack = null;
        GameObject pRightFront = null;

        // InitWheel returns null when a wheel dummy or its first child is missing, and every use
        // below checks for that, so a car without some wheels still initialises.
        pLeftBack  = InitWheel(transform, carWheelsList[0]);
        pLeftFront = InitWheel(transform, carWheelsList[1]);
        pRightBack = InitWheel(transform, carWheelsList[2]);
        pRightFront = InitWheel(transform, carWheelsList[3]);

        frontWheels = new Transform[2];
        rearWheels = new Transform[2];

        // The arrays hold the wheel objects themselves (the dummy's first child), while the
        // vehicle below receives the dummies, their parents.
        frontWheels[0] = pLeftFront == null ? null : pLeftFront.transform;
        frontWheels[1] = pRightFront == null ? null : pRightFront.transform;
        rearWheels[0] = pLeftBack == null ? null : pLeftBack.transform;
        rearWheels[1] = pRightBack == null ? null : pRightBack.transform;

        carActor = new CarActor(this);
        // Cleared before the vehicle is built so no state bit from an earlier use of this
        // component survives into the new race.
        carState = 0;

        Transform lfp = pLeftFront == null ? null : pLeftFront.transform.parent;
        Transform rfp = pRightFront == null ? null : pRightFront.transform.parent;
        Transform lbp = pLeftBack == null ? null : pLeftBack.transform.parent;
        Transform rbp = pRightBack == null ? null : pRightBack.transform.parent;

        CreateVehicle( lfp, rfp, lbp, rbp );
        // Trails, skid marks and the speed-line lookup are only set up when CreateVehicle produced
        // the concrete Vehicle type.
        if (vehicle is Vehicle)
        {
            CreateTrailAndDriftVisualEffect( carEffectRoot );
        }

        m_gameObjectFXSpeedy = GameObject.Find( "FX_Root/FX_Speedy" );

        // Created after CreateTrailAndDriftVisualEffect, which creates its own lightning effect,
        // so m_LightningEft ends up holding this one.
        GameObject go = EffectManager.Instance.CreateEffect(eEffectType.HIT_BY_LIGHTNING, true, false);
        m_LightningEft = go.GetComponent<Effect>();
        m_LightningEft.AttachTo(gameObject.transform.FindChild( "effect" ), new Vector3( 0, 0f, 0f ), new Vector3( 0f, 0f, 0f ) );
        m_LightningEft.Disable();

        // Stops any animation that starts automatically on the "car" model so it stays still until
        // Play or the actor starts a clip.
        if (null != transform.FindChild( "car" ).gameObject.animation)
        {
            transform.FindChild( "car" ).gameObject.animation.Stop();
        }

        return true;
    }

    /// <summary>
    /// Looks up the named dummy below the given transform and returns its first child, or null if
    /// either lookup fails.
    /// </summary>
    protected GameObject InitWheel( Transform transform, string strDummy )
    {
        Transform trf = null;
        trf = Utility.FindChildTranform( transform, strDummy );
        if( trf == null )
        {
            return null;
        }

        trf = Utility.FindFirstChildTranform( trf );
        if( trf == null )
        {
            return null;
        }

        return trf.gameObject;
    }

    /// <summary>
    /// Unity calls this after the component is enabled; until it runs, the hit and item effect
    /// fields stay null and the matching Play methods do nothing. Every effect is created,
    /// attached, given a lifetime and left disabled, so later Play calls only have to enable it.
    /// </summary>
    private void Start()
    {
        Transform trf = transform.FindChild( "effect" );

        GameObject go = EffectManager.Instance.CreateEffect(eEffectType.HIT_STAR, true, false);
        m_EftHitStar = go.GetComponent<Effect>();
        m_EftHitStar.AttachTo(trf, new Vector3(0, 0f, 0f), new Vector3(0f, 0f, 0f));
        m_EftHitStar.SetLifeTime(0.5f);
        m_EftHitStar.Disable();

        go = EffectManager.Instance.CreateEffect(eEffectType.HIT_BY_MISSILE, true, false);
        m_EftHitByMissile = go.GetComponent<Effect>();
        m_EftHitByMissile.AttachTo(trf, new Vector3(0, 0f, 0f), new Vector3(0f, 0f, 0f));
        m_EftHitByMissile.SetLifeTime(0.5f);
        m_EftHitByMissile.Disable();

        // Uses the same effect type as the missile hit, as a separate instance so both can show at
        // once.
        go = EffectManager.Instance.CreateEffect(eEffectType.HIT_BY_MISSILE, true, false);
        m_EftHitInvincibleCar = go.GetComponent<Effect>();
        m_EftHitInvincibleCar.AttachTo(trf, new Vector3(0, 0f, 0f), new Vector3(0f, 0f, 0f));
        m_EftHitInvincibleCar.SetLifeTime(0.5f);
        m_EftHitInvincibleCar.Disable();

        go = EffectManager.Instance.CreateEffect(eEffectType.HIT_BY_BANANA, true, false);
        m_EftHitByBanana = go.GetComponent<Effect>();
        m_EftHitByBanana.AttachTo(trf, new Vector3(0, 0f, 0f), new Vector3(0f, 0f, 0f));
        m_EftHitByBanana.SetLifeTime(0.5f);
        m_EftHitByBanana.Disable();

        go = EffectManager.Instance.CreateEffect(eEffectType.SCALE_BIG, true, false);
        m_EftScaleBig = go.GetComponent<Effect>();
        m_EftScaleBig.AttachTo(trf, new Vector3(0, 0f, 0f), new Vector3(0f, 0f, 0f));
        m_EftScaleBig.SetLifeTime(3f);
        m_EftScaleBig.Disable();

        go = EffectManager.Instance.CreateEffect(eEffectType.HIT_BY_LEAF, true, false);// 该特效挂在屏幕（主相机）上
        m_EftHitByLeaf = go.GetComponent<Effect>();
        // Attached to the camera rather than the car, so it shows as a screen overlay; the
        // earthquake effect below is placed the same way.
        m_EftHitByLeaf.AttachTo(GameObject.Find("MainCamera").transform, new Vector3(0, 0.02759956f, 4f), new Vector3(0, 0f, 0f));
        m_EftHitByLeaf.SetLifeTime(10f);
        m_EftHitByLeaf.Disable();

        go = EffectManager.Instance.CreateEffect(eEffectType.HITMUSHROOM, true, false);
        m_EftHitByMushroom = go.GetComponent<Effect>();
        m_EftHitByMushroom.AttachTo(trf, new Vector3(0, 0f, 0f), new Vector3(0f, 0f, 0f));
        m_EftHitByMushroom.SetLifeTime(0.5f);
        m_EftHitByMushroom.Disable();

        go = EffectManager.Instance.CreateEffect(eEffectType.INVINCIBLE_EFFECT, true, false);
        m_EftInvincible = go.GetComponent<Effect>();
        m_EftInvincible.AttachTo(trf, new Vector3(0, 0f, 0f), new Vector3(0f, 0f, 0f));
        // Lifetimes here follow the durations of the matching car states, so the effect disappears
        // when the state ends.
        m_EftInvincible.SetLifeTime(InvincibleState.TIME);
        m_EftInvincible.Disable();

        go = EffectManager.Instance.CreateEffect(eEffectType.EARTH_QUAKE, true, false);
        m_EftEarthQuake = go.GetComponent<Effect>();
        m_EftEarthQuake.AttachTo(GameObject.Find("MainCamera").transform, new Vector3(0f, 2.351988f, 8.5738430f), new Vector3(0, 0f, 0f));
        m_EftEarthQuake.SetLifeTime(QuakeCarState.QUAKE_TIME);
        m_EftEarthQuake.Disable();

        go = EffectManager.Instance.CreateEffect(eEffectType.QUAK_ROT, true, false);
        m_EftQuakRot = go.GetComponent<Effect>();
        m_EftQuakRot.AttachTo(trf, new Vector3(0, 0f, 0f), new Vector3(0f, 0f, 0f));
        m_EftQuakRot.SetLifeTime(3.5f);
        m_EftQuakRot.Disable();
    }

    /// <summary>
    /// 播放碰撞粒子特效
    /// </summary>
    public void PlayCollisionEffect()
    {
        // Every Play method follows this pattern: nothing happens before Start has created the
        // effect or when the car is farther from the camera than CheckEffectDistanceToCamera
        // allows.
        if (m_EftHitStar != null)
        {
            if (!CheckEffectDistanceToCamera()) return;
            m_EftHitStar.Enable();
        }
    }

    public void PlayHitByMissile()
    {
        if (m_EftHitByMissile != null)
        {
            if (!CheckEffectDistanceToCamera()) return;
            m_EftHitByMissile.Enable();
        }
    }

    public void PlayHitInvincibleCar()
    {
        if (m_EftHitInvincibleCar != null)
        {
            if (!CheckEffectDistanceToCamera()) return;
            m_EftHitInvincibleCar.Enable();
        }
    }

    public void PlayHitByBananaEffect()
    {
        if (m_EftHitByBanana != null)
        {
            if (!CheckEffectDistanceToCamera()) return;
            m_EftHitByBanana.Enable();
        }
    }

    public void PlayScaleBigCarEft()
    {
        if (m_EftScaleBig != null)
        {
            if (!CheckEffectDistanceToCamera()) return;
            m_EftScaleBig.Enable();
        }
    }

    public void PlayHitByLightningEffect()
    {
        if (m_LightningEft != null)
        {
            if (!CheckEffectDistanceToCamera()) return;
            m_LightningEft.Enable();
        }
    }

    public void PlayHitByLeafEffect()
    {
        if (m_EftHitByLeaf != null)
        {
            if (!CheckEffectDistanceToCamera()) return;
            m_EftHitByLeaf.Enable();
        }
    }

    public void PlayHitMushroom()
    {
        if (m_EftHitByMushroom != null)
        {
            if (!CheckEffectDistanceToCamera()) return;
            m_EftHitByMushroom.Enable();
        }
    }

    public void PlayInvincibleEffect()
    {
        if (m_EftInvincible != null)
        {
            if (!CheckEffectDistanceToCamera()) return;

            // Renames the effect's game object each time it is played, before enabling it.
            m_EftInvincible.name = "PlayInvincibleEffect";
            m_EftInvincible.Enable();
        }
    }

    public void PlayEarthQuakeEffect()
    {
        if (m_EftEarthQuake != null)
        {
            if (!CheckEffectDistanceToCamera()) return;
            m_EftEarthQuake.Enable();
        }
    }

    public void PlayQuakRotEft()
    {
        if (m_EftQuakRot != null)
        {
            if (!CheckEffectDistanceToCamera()) return;
            m_EftQuakRot.Enable();
        }
    }

    /// <summary>
    /// Plays a sound and a star effect at the struck side of the car. Skips cars slower than 5 and
    /// cars more than 150 units from the camera, since 22500 is 150 squared.
    /// </summary>
    private void PlayHitCarEffect( VehicleCollisionSide eSide )
    {
        // 撞击速度小于阈值，不产生特效
        float fSpeed = vehicle.GetVelocity();
        if( fSpeed < 5.0 ) return;

        // 判断和摄像机之间的距离，如果太远
        GameObject goCamera = GameObject.Find( "MainCamera" );
        if( goCamera != null && vehicle != null )
        {
            Vector3 dir = vehicle.Position;
            dir -= goCamera.transform.position;
            if( dir.sqrMagnitude > 22500.0f )
            {
                return;
            }
        }

        // Side priority is left, then right, then front, so a hit flagged both left and front
        // places the star on the left at half the bound radius. A hit only from behind leaves the
        // offset at zero, the centre of the effect node.
        Vector3   vPoint = Vector3.zero;
        // 判断撞击方向
        if( ( eSide & VehicleCollisionSide.CS_LEFT ) == VehicleCollisionSide.CS_LEFT )
        {
            vPoint.x = -vehicle.GetBody().BoundRadius * 0.5f;
        }
        else if( ( eSide & VehicleCollisionSide.CS_RIGHT ) == VehicleCollisionSide.CS_RIGHT )
        {
            vPoint.x = vehicle.GetBody().BoundRadius * 0.5f;
        }
        else if( ( eSide & VehicleCollisionSide.CS_FRONT ) == VehicleCollisionSide.CS_FRONT )
        {
            vPoint.z = vehicle.GetBody().BoundRadius;
        }

        // 播放声音效果
        if( UnityEngine.Random.Range( 0, 2 ) == 0 )
        {
            PlaySound( 40008, 0.5f, 1 );
        }
        else
        {
            PlaySound( 40009, 0.5f, 1 );
        }

        // The star uses the tighter 100-unit limit, so a car 120 units away plays the sound but
        // shows no star. The star is moved to the computed offset on every hit.
        if (m_EftHitStar != null)
        {
            if (!CheckEffectDistanceToCamera()) return;
            m_EftHitStar.AttachTo(gameObject.transform.FindChild("effect"), vPoint, new Vector3(0, 0, 0));
            m_EftHitStar.Enable();
        }
    }

    //c总共添加到CAR脚本上的特效，计算CAR到相机的距离，超过最大范围则隐藏；
    bool CheckEffectDistanceToCamera()
    {
        // Returns true, meaning show, when no MainCamera object or Camera component exists, so
        // effects are not hidden in scenes without that camera.
        bool bSet = true;
        GameObject go = GameObject.Find("MainCamera");
        if (go)
        {
            Camera camera = go.GetComponent<Camera>();//获取主相机
            if (camera != null)
            {
                Vector3 dir = vehicle.Position;
                dir -= camera.transform.position;
                if (dir.sqrMagnitude > DISTANCE_TO_HIDE_2)
                {
                    bSet = false;
                }
            }
        }
        return bSet;
    }
    //增加音效机制，对于我们需要播放的音效，增加一个字典保存
    //增加优先级机制，优先级高的允许打断优先级低的
    public bool PlaySound(int id, int priority)
    {
        // The source is created on first use and cached; if SoundManager returns null, nothing is
        // cached and the next call tries again. Unlike PlayOneSound, this restarts the sound even
        // if it is already playing.
        if (!m_Audios.ContainsKey(id))
        {
            AudioSource source = SoundManager.Instance.AddAudio(gameObject, id);
            if (null != source)
            {
                m_Audios.Add(id, source);
            }
        }
        if (m_Audios.ContainsKey(id) && null != m_Audios[id])
        {
            SoundManager.Instance.PlayAudio(gameObject, m_Audios[id], priority);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same as the overload above, but it also sets the cached source's volume before every play.
    /// </summary>
    public bool PlaySound(int id, float valume, int priority)
    {
        if (!m_Audios.ContainsKey(id))
        {
            AudioSource source = SoundManager.Instance.AddAudio(gameObject, id);
            if (null != source)
            {
                m_Audios.Add(id, source);
            }
        }
        if (m_Audios.ContainsKey(id) && null != m_Audios[id])
        {
            m_Audios[id].volume = valume;
            SoundManager.Instance.PlayAudio(gameObject, m_Audios[id], priority);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Car id 1 has its own engine sounds, while id 0 and every other id share the first set; the
    /// Play and Stop methods below must keep the same mapping so a stop hits the source that was
    /// started.
    /// </summary>
    public void PlayLowEngineSound(ushort carID,float volume)
    {
        switch (carID)
        {
            case 0: //跑车0
                PlayOneSound(40101, volume);
                break;
            case 1:  //卡车1
                PlayOneSound(40201, volume);
                break;
            default:  //其余按照跑车0的类型发出低档引擎声
                PlayOneSound(40101, volume);
                break;
        }
    }

    public void PlayHighEngineSound(ushort carID, float volume)
    {
        switch (carID)
        {
            case 0: //跑车0
                PlayOneSound(40102, volume);
                break;
            case 1: //卡车1
                PlayOneSound(40202, volume);
                break;
            default://其余按照跑车0的类型发出高档引擎声
                PlayOneSound(40102, volume);
                break;
        }
    }

    /// <summary>
    /// Only stops a sound that PlayOneSound or PlaySound already cached; an id never played returns
    /// false in StopSound.
    /// </summary>
    public void StopLowEngineSound(ushort carID)
    {
        switch (carID)
        {
            case 0: //跑车0
                StopSound(40101);
                break;
            case 1:  //卡车1
                StopSound(40201);
                break;
            default:  //其余按照跑车0的类型发出低档引擎声
                StopSound(40101);
                break;
        }
    }

    public void StopHighEngineSound(ushort carID)
    {
        switch (carID)
        {
            case 0: //跑车0
                StopSound(40102);
                break;
            case 1:  //卡车1
                StopSound(40202);
                break;
            default:  //其余按照跑车0的类型发出低档引擎声
                StopSound(40102);
                break;
        }
    }

    /// <summary>
    /// 播放一次音效，如果音效没有播放完毕，则不重复播放
    /// </summary>
    /// <param name="id"></param>
    /// <param name="volume"></param>
    /// <returns></returns>
    public bool PlayOneSound(int id, float volume)
    {
        // Does not restart a sound that is still playing, so it can be called every frame for
        // looping engine sounds; it always plays at priority 0 and returns false when the sound
        // was already running or could not be created.
        if (!m_Audios.ContainsKey(id))
        {
            AudioSource source = SoundManager.Instance.AddAudio(gameObject, id);
            if (null != source)
            {
                m_Audios.Add(id, source);
            }
        }
        if (m_Audios.ContainsKey(id) && null != m_Audios[id])
        {
            if (!m_Audios[id].isPlaying)
            {
                m_Audios[id].volume = volume;
                SoundManager.Instance.PlayAudio(gameObject, m_Audios[id], 0);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true when a source exists for the id, whether or not it was playing.
    /// </summary>
    public bool StopSound(int id)
    {
        if (m_Audios.ContainsKey(id) && null != m_Audios[id])
        {
            SoundManager.Instance.StopAudio(m_Audios[id]);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Hides the meshes and disables every Effect under the "effect" node and under both rear-wheel
    /// dummies, then turns the jets off.
    /// </summary>
    public void Hide()
    {
        carRenderHelper.SetVisibleAll(false);

        Transform trf = transform.FindChild("effect");
        if (null != trf)
        {
            Effect[] effect = trf.GetComponentsInChildren<Effect>();
            if (effect != null)
            {
                for (int i = 0; i < effect.Length; i++)
                    if (null != effect[i])
                    {
                        effect[i].Disable();
                    }
            }
        }

        // Effects attached to the rear wheels sit outside the "effect" node, so they need separate
        // passes.
        trf = transform.FindChild("car/root/leftback");// 车尾特效
        if (null != trf)
        {
            Effect[] effect = trf.GetComponentsInChildren<Effect>();
            if (effect != null)
            {
                for (int i = 0; i < effect.Length; i++)
                    if (null != effect[i])
                    {
                        effect[i].Disable();
                    }
            }
        }

        trf = transform.FindChild("car/root/rightback");
        if (null != trf)
        {
            Effect[] effect = trf.GetComponentsInChildren<Effect>();
            if (effect != null)
            {
                for (int i = 0; i < effect.Length; i++)
                    if (null != effect[i])
                    {
                        effect[i].Disable();
                    }
            }
        }

        if (carParticles != null)
        {
            carParticles.DisableAllJetState(true);
        }
    }

    /// <summary>
    /// Restores mesh visibility and the jet state only; Effect components turned off by Hide stay
    /// off until their own Play method enables them again.
    /// </summary>
    public void Show()
    {
        carRenderHelper.SetVisibleAll(true);

        if (carParticles != null)
        {
            carParticles.DisableAllJetState(false);
        }
    }

    /// <summary>
    /// 根据车的距离，决定显示哪个LOD级别
    /// </summary>
    /// <param name="isNear"></param>
    public void CameraDistanceHide(bool isNear)
    {
        // A near car gets LOD level 1, a far car level 0.
        if (isNear)
            carRenderHelper.SetLodLevel(1);
        else
            carRenderHelper.SetLodLevel(0);
    }

    public void ResetComputeRender()
    {
        carRenderHelper.ResetMesh();
    }

    public void HideShadow()
    {
        carRenderHelper.SetShadow(false);
    }

    public void ShowShadow()
    {
        carRenderHelper.SetShadow(true);
    }

    /// <summary>
    /// Same call as DisableAllJetState below.
    /// </summary>
    public void DisableAllCarParticles()
    {
        if (carParticles != null)
        {
            carParticles.DisableAllJetState(true);
        }
    }

    public void DisableAllJetState()
    {
        if (carParticles != null)
        {
            carParticles.DisableAllJetState(true);
        }
    }

    /// <summary>
    /// Only acts while m_Thunder is set; DisappearThunderCloud clears it.
    /// </summary>
    public void ThunderTransfer( Car destCar )
    {
        if( null != m_Thunder )
        {
            m_Thunder.Transfer( destCar );
        }
    }


    /// <summary>
    /// Releases the actor before the vehicle; neither reference is cleared afterwards.
    /// </summary>
    public virtual void Uninit()
    {
        Debug.Log( "Car:Uninit()" );

        if ( carActor != null )
        {
            carActor.Uninit();
        }
        if( vehicle != null )
        {
            vehicle.Uninit();
        }
    }

    /// <summary>
    /// Adds trail and drift components only if the object has none yet and both front wheels were
    /// found; both are attached to the rear wheels and start disabled. It also looks up the
    /// speed-line object and creates a lightning effect that Init then replaces.
    /// </summary>
    public virtual void CreateTrailAndDriftVisualEffect(GameObject carEffectRoot )
    {

        if( gameObject.GetComponent<FXTrail>() == null &&
            frontWheels[0] != null && frontWheels[1] != null )
        {
            FXTrail l_FXTrail = gameObject.AddComponent<FXTrail>();
            if( l_FXTrail )
            {
                l_FXTrail._TyreLeft = rearWheels[0].gameObject;
                l_FXTrail._TyreRight = rearWheels[1].gameObject;

                // Each call builds a new material from the alpha-blended particle shader and a
                // texture loaded from Resources; the trail is tinted black.
                Material l_FXMaterialT = new Material( Shader.Find( "Particles/Alpha Blended" ) );
                Texture2D l_FXTextureT = Resources.Load( "Effects/texture/trail" ) as Texture2D;
                l_FXMaterialT.SetTexture( "_MainTex", l_FXTextureT );
                l_FXMaterialT.SetColor( "_TintColor", new Color( 0f, 0f, 0f, 1f ) );

                l_FXTrail.Init( l_FXMaterialT, carEffectRoot  );
                l_FXTrail.EnableTrail( false );
            }
        }

        // Same setup as the trail, with the drift texture and its own tint.
        if( gameObject.GetComponent<FXDrift>() == null &&
            frontWheels[0] != null && frontWheels[1] != null )
        {
            FXDrift l_FXDrift = gameObject.AddComponent<FXDrift>();
            if( l_FXDrift )
            {
                l_FXDrift.m_TyreLeft = rearWheels[0].gameObject;
                l_FXDrift.m_TyreRight = rearWheels[1].gameObject;

                Material l_FXMaterialD = new Material( Shader.Find( "Particles/Alpha Blended" ) );
                Texture2D l_FXTextureD = Resources.Load( "Effects/texture/Drift" ) as Texture2D;
                l_FXMaterialD.SetTexture( "_MainTex", l_FXTextureD );
                l_FXMaterialD.SetColor( "_TintColor", new Color( 255f, 255f, 255f, 1f ) );

                l_FXDrift.Init( l_FXMaterialD, carEffectRoot );
                l_FXDrift.EnableDirft( false );
            }
        }

        //init speedy effect
        m_gameObjectFXSpeedy = GameObject.Find( "FX_Root/FX_Speedy" );

        GameObject go = EffectManager.Instance.CreateEffect(eEffectType.HIT_BY_LIGHTNING, true, false);
        m_LightningEft = go.GetComponent<Effect>();
        m_LightningEft.AttachTo(gameObject.transform.FindChild( "effect" ), new Vector3( 0, 0f, 0f ), new Vector3( 0f, 0f, 0f ) );
        m_LightningEft.Disable();

        // Uses the animation on the root object, not on the "car" child that Init handles.
        if( null != gameObject.animation )
        {
            animation.Stop();
        }
    }

    /// <summary>
    /// Per-frame hook with no behaviour here; subclasses supply their logic.
    /// </summary>
    public virtual void UpdateCar() { }

    /// <summary>
    /// Runs the actor before the vehicle on the physics step, so actor changes reach UpdateVehicle
    /// in the same step. UpdateCarActor uses the reverse order.
    /// </summary>
    public virtual void UpdatePhysics()
    {
        if ( carActor != null )
        {
            carActor.UpdatePhysics();
        }

        if( vehicle != null )
        {
            vehicle.UpdateVehicle();
        }
    }

    /// <summary>
    /// Frame update: the vehicle moves first, then the actor reacts to the new state.
    /// </summary>
    public void UpdateCarActor()
    {
        if( vehicle != null )
        {
            vehicle.Update();
        }

        if ( carActor != null )
        {
            carActor.Update();
        }
    }

    /// <summary>
    /// Shows the global speed-line effect while boosting, while in an invincible, enlarged or
    /// thunder-cloud state at 70% of max velocity or more, or while mushroom-bouncing, and hides it
    /// otherwise. Example: with MaxVelocity 40, an invincible car shows it from speed 28. The
    /// component is looked up once and cached.
    /// </summary>
    public void UpdateFXSpeedy()
    {
        if( m_gameObjectFXSpeedy != null )
        {
            if( null == m_FXS )
            {
                m_FXS = m_gameObjectFXSpeedy.GetComponent<FXSpeedy>();
            }

            if( m_FXS != null )
            {
                // Boost is checked first, so the speed test below matters only when no boost is
                // running.
                if( vehicle.GetBoostMode() == true )
                {
                    //speedup car, enable effect
                    m_FXS.EnableEffect( true );
                }
                else if( ( ( carState & (uint) ( CarLogicState.CarInvincible ) ) != 0
                    || ( carState & (uint) ( CarLogicState.CarScaleBig ) ) != 0
                    || ( carState & (uint) ( CarLogicState.CarThunderCloud ) ) != 0 )
                    && vehicle.GetVelocity() >= ( vehicle.MaxVelocity * 0.7f ) )
                {
                    m_FXS.EnableEffect( true );
                }
                else if( ( carState & (uint) ( CarLogicState.CarMushroomBounce ) ) != 0 )
                {
                    m_FXS.EnableEffect( true );
                }
                else
                {
                    m_FXS.EnableEffect( false );
                }
            }
        }
        else
        {
            // When the scene object is not found, the lookup is repeated on every call until it
            // appears.
            m_gameObjectFXSpeedy = GameObject.Find( "FX_Root/FX_Speedy" );
        }
    }
    /// <summary>
    /// Returns the length of the global velocity vector, or 0 when no vehicle exists.
    /// </summary>
    public float GetCarSpeed()
    {
        if ( vehicle != null )
        {
            return vehicle.GetVecGlobal().magnitude;
        }
        else
        {
            return 0.0f;
        }
    }

    public void LockSpeed(bool lockspeed)
    {
        if (vehicle != null)
        {
            vehicle.m_LockSpeed = lockspeed;
        }
    }

    /// <summary>
    /// Snaps the vehicle to the ground under its own current position.
    /// </summary>
    public void MoveToGround()
    {
        if( vehicle != null )
        {
            vehicle.MoveToGround( GetPosition() );
        }
    }

    public void OnDrawGizmos()
    {
        if( vehicle != null )
        {
            vehicle.OnDrawGizmos();

            if( SystemConfig.Instance.GizmosVehicleName )
            {
                Misc.GizmosEx.DrawText( Position, this.name );
            }
        }
    }

    protected void OnDrawGizmosSelected()
    {
        if( SystemConfig.Instance.GizmosWorldPartition )
        {
            if( vehicle != null )
            {
                vehicle.OnDrawGizmosSelected();
            }
        }
    }

    /// <summary>
    /// Returns 0 and ignores writes while no vehicle exists.
    /// </summary>
    public float MaxVelocity
    {
        get
        {
            if( vehicle != null )
            {
                return vehicle.MaxVelocity;
            }
            else
            {
                return 0;
            }
        }

        set
        {
            if( vehicle != null )
            {
                vehicle.MaxVelocity = value;
            }
        }
    }

    public void EnableGroundFriction( bool bEnable )
    {
        if( vehicle != null )
        {
            vehicle.EnableGroundFriction( bEnable );
        }
    }

    public void SetDynamicScaleFactor( float fScale )
    {
        if( vehicle != null )
        {
            vehicle.SetDynamicScaleFactor( fScale );
        }
    }

    public void SetMaxColliderMass( bool bMax )
    {
        if( vehicle != null )
        {
            vehicle.SetMaxColliderMass( bMax );
        }
    }

    public void EnableKinematic()
    {
        if( vehicle != null )
        {
            vehicle.EnableKinematic();
        }
    }

    public void DisableKinematic()
    {
        if( vehicle != null )
        {
            vehicle.DisableKinematic();
        }
    }

    public void BreakVehicle( float fAutoBreakTime )
    {
        if( vehicle != null )
        {
            vehicle.BreakVehicle( fAutoBreakTime );
        }
    }

    public Vector3 GetPreVelGlobal()
    {
        if( vehicle != null )
        {
            return vehicle.m_vPreVelGlobal;
        }
        else
        {
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Velocity the vehicle recorded before its latest update, zero without a vehicle.
    /// </summary>
    public Vector3 PreviousVelocity
    {
        get
        {
            return this.GetPreVelGlobal();
        }
    }

    public void LimitSpeed( float speed )
    {
        if( vehicle != null )
        {
            vehicle.fLimitSpeed = speed;
        }
    }

    public void SetVecGlobal( Vector3 vec )
    {
        if( vehicle != null )
        {
            vehicle.SetVecGlobal( vec );
        }
    }

    public void SetAccelate( Vector3 a )
    {
        if( vehicle != null )
        {
            vehicle.SetAccelate( a );
        }
    }

    public Vector3 GetAccelate()
    {
        if( vehicle != null )
        {
            return vehicle.GetAccelate();
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Each getter in this group returns a neutral value (zero, up, forward, identity, false) when
    /// no vehicle exists, so callers get no null reference before Init.
    /// </summary>
    public Vector3 GetPosition()
    {
        if( vehicle != null )
        {
            return vehicle.GetPosition();
        }
        else
        {
            return Vector3.zero;
        }
    }

    public Vector3 GetUpGlobal()
    {
        if( vehicle != null )
        {
            return vehicle.GetUpGlobal();
        }
        else
        {
            return Vector3.up;
        }
    }

    public Vector3 GetForwardGlobal()
    {
        if( vehicle != null )
        {
            return vehicle.GetForwardGlobal();
        }
        else
        {
            return Vector3.forward;
        }
    }

    public bool MoveToGround( Vector3 vPos )
    {
        if( vehicle != null )
        {
            return vehicle.MoveToGround( vPos );
        }
        else
        {
            return false;
        }
    }

    public virtual void SetPosition( Vector3 pos )
    {
        if( vehicle != null )
        {
            vehicle.SetPosition( pos );
        }
    }

    public virtual void SetRotation( Quaternion rotation )
    {
        if( vehicle != null )
        {
            vehicle.SetRotation( rotation );
        }
    }

    public void SetCarTorqueScale( int flag )
    {
        if( vehicle != null )
        {
            vehicle.m_CarTorqueFlag = flag;
        }
    }

    /// <summary>
    /// Both overloads start the vehicle boost and turn on the jet particles together; StopBoost
    /// undoes both.
    /// </summary>
    public void StartBoost( float fTime )
    {
        if( vehicle != null )
        {
            vehicle.StartBoost( fTime );
        }

        if (carParticles != null)
        {
            carParticles.EnableJet(true);
        }
    }

    public void StartBoost( float fTime, float fSpeed )
    {
        if( vehicle != null )
        {
            vehicle.StartBoost( fTime, fSpeed );
        }

        if (carParticles != null)
        {
            carParticles.EnableJet(true);
        }
    }

    public void StopBoost()
    {
        if( vehicle != null )
        {
            vehicle.StopBoost();
        }

        if (carParticles != null)
        {
            carParticles.EnableJet(false);
        }

    }

    /// <summary>
    /// Applies vDir * fV as a velocity change spread over fTime; vDir is not normalised, so its
    /// length scales the pulse.
    /// </summary>
    public void SpeedPulse( float fTime, Vector3 vDir, float fV )
    {
        if( vehicle != null )
        {
            vehicle.AddForceGlobal( vDir * fV, ENMFORCETYPE.EFT_VELOCITY_CHANGE, fTime );
        }
    }

    public void EnableJet(bool enable)
    {
        if (carParticles != null)
        {
            carParticles.EnableJet(enable);
        }
    }

    public float GetMass()
    {
        if( vehicle != null )
        {
            return vehicle.GetMass();
        }
        return 0;
    }

    public void SetMass( float fValue )
    {
        if( vehicle != null )
        {
            vehicle.SetMass( fValue );
        }
    }

    /// <summary>
    /// Reports bounce mode, not ground running, when no vehicle exists.
    /// </summary>
    public RUNNING_MDOE RunningMode
    {
        get
        {
            if( vehicle != null )
            {
                return vehicle.RunningMode;
            }
            return RUNNING_MDOE.RM_BOUNCE;
        }
    }

    public BoxComponent GetBox( int i )
    {
        if( vehicle != null )
        {
            return vehicle.GetBox( i );
        }
        return null;
    }

    public Vector3 GetVecGlobal()
    {
        if( vehicle != null )
        {
            return vehicle.GetVecGlobal();
        }
        else
        {
            return Vector3.zero;
        }
    }

    public float GetVelocity()
    {
        if( vehicle != null )
        {
            return vehicle.GetVelocity();
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Signed speed along the car's forward axis; negative while rolling backwards, and 0 without a
    /// vehicle.
    /// </summary>
    public float GetAheadSpeed()
    {
        if( vehicle != null )
        {
            return Vector3.Dot( vehicle.m_kRigidBody.velocity, vehicle.GetForwardGlobal() );
        }
        return 0;
    }

    public Vector3 GetCurrentWaterPoint()
    {
        if( vehicle != null )
        {
            return vehicle.GetCurrentWaterPoint();
        }
        else
        {
            return Vector3.zero;
        }
    }

    public Quaternion GetRotation()
    {
        if( vehicle != null )
        {
            return vehicle.GetRotation();
        }
        else
        {
            return Quaternion.identity;
        }
    }

    public void Steering( bool bAccelation, bool bBrake, float fSteering )
    {
        if( vehicle != null )
        {
            vehicle.Steering( bAccelation, bBrake, fSteering );
        }
    }

    public bool CheckCanDriveNow()
    {
        if( vehicle != null )
        {
            return vehicle.CheckCanDriveNow();
        }
        return false;
    }

    public void AISteeringNew( bool bAccelation, bool bBrake, bool bBackward, float fSteering )
    {
        if( vehicle != null )
        {
            vehicle.AISteeringNew( bAccelation, bBrake, bBackward, fSteering );
        }
    }

    public ENMTERRAIN_TYPE GroundedType
    {
        get
        {
            if( vehicle != null )
            {
                return vehicle.GroundedType;
            }
            else
            {
                return ENMTERRAIN_TYPE.ETT_NONE;
            }
        }
    }

    /// <summary>
    /// Only the hero car gets fence feedback: it must be within 150 units of the camera, moving
    /// faster than 5, and at least HIT_FENCE_CD seconds past the last fence hit of any car.
    /// </summary>
    public void OnHitFence( Collider colfrom, Collider colto )
    {
        GameObject go = GameObject.Find("MainCamera");//获取主相机
        if (go != null && vehicle != null)
        {
            Vector3 dir = vehicle.Position;
            dir -= go.transform.position;

            if ( dir.sqrMagnitude > 22500.0f )
            {
                return;
            }
        }
        if (vehicle != null)
        {
            // Uses the magnitude of the local-space velocity, which equals the global speed since
            // a rotation keeps length.
            float temp = vehicle.GetVecLocal().magnitude;
            if (temp > 5f)//more than 5m/s
            {
                String sPlatForm = AppMain.Instance.GetCurrentPlatform();

                if ((this as HeroCar) != null)
                {
                    // The timestamp is updated before the effect plays, so repeated contacts
                    // within one second produce a single effect and sound.
                    if (m_fLastHitFenceTime < (Time.time - HIT_FENCE_CD))
                    {
                        m_fLastHitFenceTime = Time.time;

                        PlayCollisionEffect();

                        PlaySound(40002, 1);
                    }
                }
            }//end if
        }
    }

    /// <summary>
    /// Decides the outcome of contact with another car from both state masks, checked in order:
    /// bounce or death on either side, equal invincible or enlarged states, invincible, enlarged,
    /// thunder cloud, then ordinary contact. Returns true where a special reaction was applied or
    /// the contact was skipped, and false otherwise.
    /// </summary>
    public bool OnHitAnotherCar( btVehicleBase otherCar, VehicleCollisionSide eSide ) // 碰撞了其他车后的响应
    {
        // The other car is found through the user data that CreateVehicle stores on each vehicle.
        Car l_Car = otherCar.m_kUserData as Car;

        // A car that is bouncing, finished bouncing or dead on either side makes the contact a
        // no-op, before any state or animation changes.
        if ( (CarMushroomBounce == true) 
            || (CarBounceOver == true)
            || (CarDeath == true)
            || (l_Car.CarMushroomBounce == true) || (l_Car.CarBounceOver == true) || (l_Car.CarDeath == true) ) //bounce or death is not hit
        {
            return true;
        }
        // 一些易写错的东西，初始化为空
        l_Car.m_CollideCar = null;
        m_CollideCar = null;

        // The other car's full mask is copied so the two equality tests below compare the whole
        // state word, not single bits.
        uint l_CarState2 = l_Car.carState;
        // The hit animation plays for every contact that gets past the first test, including those
        // the checks below then ignore.
        carActor.PlayAni( "hitd" );

        // 检查碰撞侧面，做出相应判断
        bool l_bFHitSide = ( eSide & VehicleCollisionSide.CS_FRONT ) == VehicleCollisionSide.CS_FRONT;
        // Front and back flags are read once here and used only by the enlarged-car cases.
        bool l_bBHitSide = ( eSide & VehicleCollisionSide.CS_BACK ) == VehicleCollisionSide.CS_BACK;

        // 特殊效果 和 轮胎以外的部分碰撞
        if( CarIncicible && carState == l_CarState2 )
        {
            // Only when both cars carry the exact same state word is an invincible hit ignored:
            // two cars with just the invincible bit cancel out, but an invincible car that also
            // has another bit still knocks the other one.
            return false; // 无敌时 被碰撞不起作用
        }
        if( CarScaleBig && carState == l_CarState2 )
        {
            return false; // 变大时 被车子碰撞不起作用
        }

        // The invincible car knocks the other one sideways: the dot product of the offset to the
        // other car with this car's right axis is positive when the other car is on the right, so
        // it is pushed right.
        if( CarIncicible )
        {
            // 自己无敌时 碰到对方车子，对方相对位置和自己的右侧轴向量做点积，大于0表示在右侧碰到对方
            if( Vector3.Dot( l_Car.transform.position - transform.position, transform.right ) > 0 )
            {
                l_Car.HitByLuckyStar( true );
            }
            else
            {
                l_Car.HitByLuckyStar( false );
            }
            return true;
        }

        // The mirror case: this car is knocked, and the side is measured against the other car's
        // right axis.
        if( l_Car.CarIncicible )
        {
            // 对方车子无敌时 碰到自己车子，本车相对位置和对方的右侧轴向量做点积，大于0表示在右侧撞到
            if( Vector3.Dot( transform.position - l_Car.transform.position, l_Car.transform.right ) > 0 )
            {
                HitByLuckyStar( true );
            }
            else
            {
                HitByLuckyStar( false );
            }
            return true;
        }

        // An enlarged car flattens the other only when it hits with its front, and the flattened
        // car's vehicle keeps a link to this vehicle through SetKeepLiveVehicle. Any other side
        // gives false.
        if( CarScaleBig )
        {
            // 自己放大时 车头碰到对方车子则压扁对方，其他情况不起作用
            if( l_bFHitSide )
            {
                l_Car.PressByBigCar();
                otherCar.SetKeepLiveVehicle( vehicle );
                return true;
            }
            return false;
        }

        // Being hit from behind by an enlarged car flattens this car; other sides leave it alone.
        if( l_Car.CarScaleBig )
        {
            // 对方放大时 撞到自己车尾则压扁自己，其他情况不起作用
            if( l_bBHitSide )
            {
                PressByBigCar();
                otherCar.SetKeepLiveVehicle( vehicle );
                return true;
            }
            return false;
        }

        // 特殊情况，如果有一辆车有引雷，则只转给另外一辆车，不走常规流程
        if( CarThunderCloud && ( !l_Car.CarThunderCloud ) )
        {
            // When exactly one car carries the cloud, the carrier's m_CollideCar points at the
            // other car; both fields were cleared above so an older contact cannot linger. When
            // both or neither carry it, the normal contact feedback runs instead.
            m_CollideCar = l_Car;
        }
        else if( ( l_Car.CarThunderCloud == true ) && ( !CarThunderCloud ) )
        {
            l_Car.m_CollideCar = this;
        }
        else
        {
            // Contact feedback only plays when the hero car is involved and the shared two-second
            // cooldown has passed; the sound and star then come from PlayHitCarEffect on this car.
            String sPlatForm = AppMain.Instance.GetCurrentPlatform();

            // 能 播放碰撞音改为每驾驶员不超过2.0S播放一次且不超过2辆车以上发生碰撞才处理碰撞音
            if( ((this as HeroCar) != null) || (l_Car as HeroCar) != null )
            {
                if( m_fLastHitAnotherCarTime < ( Time.time - HIT_CAR_EFFECT_CD ) )
                {
                    m_fLastHitAnotherCarTime = Time.time;
                    PlayHitCarEffect( eSide );
                }
            }
        }

        // 正常 胎对胎碰撞
        return false;
    }

    /// <summary>
    /// Each handled message ends in carActor.CarDead with a mode: 0 for death, 1 for back-flip, 2
    /// for the shift message that the stuck and wrong-way checks send. Other message ids are
    /// ignored.
    /// </summary>
    [MessageFun(typeof(Car))]
    public void processMsg( int msg, ref ABMessageData data )
    {
        switch( msg )
        {
            case (int)GameMessageType.WRMsgCarDead:
                {// 车死亡通知 //carActor.carID, 0
                    // The explicit cast throws if data is some other ABMessageData type; a null
                    // reference passes the cast and the null check then skips the call.
                    COM_DATA vasData = (COM_DATA)data;
                    if( vasData != null )
                    {
                        carActor.CarDead( 0 );
                    }
                }
                break;
            case (int)GameMessageType.WRMsgBackFlip:
                {// 车翻滚碰撞 //carActor.carID, 1
                    COM_DATA vasData = (COM_DATA)data;
                    if( vasData != null )
                    {
                        carActor.CarDead( 1 );
                    }
                }
                break;
            case (int)GameMessageType.WRMsgShift:
                {// 漂移碰撞 //carActor.carID, 2
                    COM_DATA vasData = (COM_DATA)data;
                    if( vasData != null )
                    {
                        carActor.CarDead( 2 );
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Both checks run only once the race has started, and only when their flags are set; the flags
    /// start false here.
    /// </summary>
    protected virtual void CheckBadCondition()
    {
        if( SceneUIManager.Instance.RaceIsStarted() )
        {
            // Check if the car is driving reversely.
            if( checkReverseDrive )
                CheckReverseDrive();

            // Check if the car is at this place for too long.
            if( checkNoMovement )
                CheckNoMovement();
        }
    }

    /// <summary>
    /// Counts how long the car has driven the wrong way, where inReverse comes from SetReverse. The
    /// limit is tested before this frame's time is added, so the message is sent on the first call
    /// after the total goes past REVERSE_DEAD_TIME.
    /// </summary>
    protected virtual void CheckReverseDrive()
    {
        // 部分HeroCar在 检测逆行的时候 出现过一两次 异常的数字
        if( inReverseTime > REVERSE_DEAD_TIME )
        {
            // Resetting first means one long wrong-way stretch sends the message once, then starts
            // counting again from zero.
            inReverseTime = 0;

            // Force the car to stop
            SetVecGlobal( Vector3.zero );

            // Force to send the Dead, so that the car direction can very quig back
            ABMessageData data = new COM_DATA();
            ( (COM_DATA)data ).iValue = 0;
            ( (COM_DATA)data ).vValue = GetPosition();
            // The car is stopped before the message, and its current position goes with the
            // message data.
            CTMessagePipeline.sendMessage( this, (int)GameMessageType.WRMsgShift, ref data );
        }

        // Time counts only while reversed and neither dead nor turned into a missile; any other
        // frame resets the count, so the five seconds must be unbroken.
        if( inReverse && ( ( CarState & (uint)CarLogicState.CarDeath ) == 0 )
            && ( ( CarState & (uint)CarLogicState.CarBecomeMissile ) == 0 ) )
        {
            inReverseTime += Time.deltaTime;
        }
        else
        {
            inReverseTime = 0;
        }
    }

    /// <summary>
    /// Uses the same stop-and-message response as the wrong-way check whenever IsSmallMovement
    /// reports the car as stuck.
    /// </summary>
    protected virtual void CheckNoMovement()
    {
        if( IsSmallMovement() )
        {
            // Force the car to stop
            SetVecGlobal( Vector3.zero );

            // Force to send the Dead, so that the car direction can very quig back
            ABMessageData data = new COM_DATA();
            ( (COM_DATA)data ).iValue = 0;
            ( (COM_DATA)data ).vValue = GetPosition();
            CTMessagePipeline.sendMessage( this, (int)GameMessageType.WRMsgShift, ref data );
        }
    }

    /// <summary>
    /// Sets the flag that CheckReverseDrive accumulates on.
    /// </summary>
    public void SetReverse( bool reverse )
    {
        inReverse = reverse;
    }

    /// <summary>
    /// Position at the start of the current no-movement window, compared in IsSmallMovement.
    /// </summary>
    protected Vector3 lastPos = Vector3.zero;
    /// <summary>
    /// Reads the shared input state, so the test is meaningful for the locally driven car. It only
    /// counts time while the throttle is held without the handbrake; releasing the throttle or
    /// pulling the handbrake restarts the window and the count.
    /// </summary>
    protected virtual bool IsSmallMovement()
    {
        noMoveTime += Time.deltaTime;
        Vector3 newPos = GetPosition();
        // The handbrake resets the window even though the throttle test below would also reset it,
        // because that test only runs when the handbrake is off.
        if( InputManager.Instance.CheckHandbrake() )
        {
            //Hand break is on.. No check
            noMoveTime = 0;
            numNoMove = 0;
            lastPos = newPos;
        }
        if( !InputManager.Instance.CheckHandbrake() && !InputManager.Instance.IsAccelerate() )
        {
            //gas is released.. no need to check
            noMoveTime = 0;
            numNoMove = 0;
            lastPos = newPos;
        }

        // Once a window of at least one second ends, the position is compared with the window's
        // start and the start moves to the current position.
        if( noMoveTime >= NO_MOVEMENT_TIME )
        {
            // Manhattan distance. Example: moving 0.5 on x and 0.4 on z in one window sums to 0.9,
            // below 2.0, so it counts as a still window.
            float d = Mathf.Abs( newPos.x - lastPos.x ) + Mathf.Abs( newPos.y - lastPos.y ) + Mathf.Abs( newPos.z - lastPos.z );
            lastPos = newPos;

            if( d < NO_MOVEMENT_DISTANCE )// small distance
            {
                noMoveTime = 0;
                numNoMove++;
                // Five still windows in a row, about five seconds of throttle against an obstacle,
                // return true once and reset the counter; any window that moves 2.0 or more resets
                // it as well.
                if( numNoMove >= NO_MOVEMENT_NUM )
                {
                    numNoMove = 0;
                    return true;
                }
            }
            else
            {
                noMoveTime = 0;
                numNoMove = 0;
            }
        }
        return false;
    }

    #region IAutoCar

    /// <summary>
    /// The properties in this region read vehicle with no null check, so they need Init to have
    /// built the vehicle.
    /// </summary>
    public Vector2 Pos
    {
        get
        {
            return vehicle.Pos;
        }
    }

    public Vector3 Position
    {
        get
        {
            return vehicle.Position;
        }
    }

    protected float normalSpeed = 0;
    /// <summary>
    /// Caches the configured maximum on first read. Setting 0 makes the next read reload it;
    /// RestoreNormalSpeed reloads it directly.
    /// </summary>
    public float MaxSpeed
    {
        get
        {
            if( normalSpeed == 0 )
                normalSpeed = vehicle.GetPhyData().fMaxSpeed;

            return normalSpeed;
        }

        set
        {
            normalSpeed = value;
        }
    }

    public void RestoreNormalSpeed()
    {
        normalSpeed = vehicle.GetPhyData().fMaxSpeed;
    }

    public float MaxForce
    {
        get
        {
            // Currently we do not use it
            return 10;
        }
    }

    public Vector2 Vel
    {
        get
        {
            return vehicle.Velocity;
        }
    }

    public Vector2 Heading
    {
        get
        {
            return vehicle.Heading;
        }
    }

    public Vector2 Right
    {
        get
        {
            return vehicle.Right;
        }
    }

    public float Radius
    {
        get
        {
            return vehicle.GetBody().BoundRadius;
        }
    }

    public float CurrentMinimalCurveRadius
    {
        get
        {
            return vehicle.CurrentMinimalCurveRadius;
        }
    }

    public RaceTrack.PlayerAIProfile AIProfile
    {
        get
        {
            return carActor.AIProfile;
        }
    }

    /// <summary>
    /// Compares the whole mask with single enum values, so it is true only when exactly one of
    /// these three bits is set and no other. An invincible car that also has the thunder-cloud bit
    /// returns false.
    /// </summary>
    public bool IsInPowerStatus
    {
        get
        {
            switch( (CarLogicState)CarState )
            {
                case CarLogicState.CarBecomeMissile:
                case CarLogicState.CarInvincible:
                case CarLogicState.CarScaleBig:
                    return true;
                default:
                    return false;
            }
        }
    }

    public float Mass
    {
        get
        {
            return GetMass();
        }
    }

    public string Name
    {
        get
        {
            return this.name;
        }
    }

    public float GetMaxSteeringAngle( float speed )
    {
        return vehicle.GetMaxSteeringAngle( speed );
    }

    public float GetMinimalCurveRadius( float speed )
    {
        return vehicle.GetMinimalCurveRadius( speed );
    }

    #endregion

    #region RaceTrack.IAutoCar

    /// <summary>
    /// Empty hooks for AI-driven cars; only subclasses supply steering and path following.
    /// </summary>
    public virtual void UpdateAISteering()
    {
    }

    public virtual void InitSteeringBehavior( RaceTrack.RacingLine racing_line )
    {
    }

    public virtual void ResetPathFollowing()
    {
    }

    #endregion

    //For collision reconstrct to dirve powerslide flowing rule.
    private Transform cHead;
    private Transform cTail;
    private Transform cBody;
    /// <summary>
    /// Looks up the head, tail and body collision nodes once and caches them, then moves them
    /// between two pairs of layers. The body always gets a different layer from the head and tail.
    /// The three nodes must exist under "collision", since the layer lines use the cached values
    /// unchecked.
    /// </summary>
    public void IgnoreNPC( bool bIgnore )
    {
        if( cHead == null )
        {
            Transform trfHead = gameObject.transform.FindChild( "collision/bodyhead" );
            if( trfHead != null )
            {
                cHead = trfHead;
            }
        }

        if( cTail == null )
        {
            Transform trfTail = gameObject.transform.FindChild( "collision/bodytail" );
            if( trfTail != null )
            {
                cTail = trfTail;
            }
        }

        if( cBody == null )
        {
            Transform trfBody = gameObject.transform.FindChild( "collision/bodybox" );
            if( trfBody != null )
            {
                cBody = trfBody;
            }
        }

        //make sure powerslide can clip player or     NPC.
        if( bIgnore )
        {
            cHead.gameObject.layer = 24;
            cTail.gameObject.layer = 24;
            cBody.gameObject.layer = 25;// for hit ground
        }
        else
        {
            cHead.gameObject.layer = 19;
            cTail.gameObject.layer = 19;
            cBody.gameObject.layer = 10;
        }
    }

    /// <summary>
    /// Each flag property below tests one CarLogicState bit of carState.
    /// </summary>
    public bool MissleState
    {
        get
        {
            if( ( carState & (uint)CarLogicState.CarBecomeMissile ) != 0 )
            {
                return true;
            }
            return false;
        }
    }

    public bool CarIncicible
    {
        get
        {
            if( ( carState & (uint)CarLogicState.CarInvincible ) != 0 )
            {
                return true;
            }
            return false;
        }
    }

    public bool CarScaleSmall
    {
        get
        {
            if( ( carState & (uint)CarLogicState.CarScaleSmall ) != 0 )
            {
                return true;
            }
            return false;
        }
    }

    public bool CarScaleFlat
    {
        get
        {
            if( ( carState & (uint)CarLogicState.CarScaleFlat ) != 0 )
            {
                return true;
            }
            return false;
        }
    }

    public bool CarScaleBig
    {
        get
        {
            if( ( carState & (uint)CarLogicState.CarScaleBig ) != 0 )
            {
                return true;
            }
            return false;
        }
    }

    public bool CarMushroomBounce
    {
        get
        {
            if( ( carState & (uint)CarLogicState.CarMushroomBounce ) != 0 )
            {
                return true;
            }
            return false;
        }
    }

    public bool CarBounceOver
    {
        get
        {
            if( ( carState & (uint)CarLogicState.CarBounceOver ) != 0 )
            {
                return true;
            }
            return false;
        }
    }
    public bool CarDeath
    {
        get
        {
            if( ( carState & (uint)CarLogicState.CarDeath ) != 0 )
            {
                return true;
            }
            return false;
        }
    }

    public bool CarThunderCloud
    {
        get
        {
            if( ( carState & (uint)CarLogicState.CarThunderCloud ) != 0 )
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Tests five raw bits in carState; any one of them makes this true.
    /// </summary>
    public bool CarCanNotByHit
    {
        get
        {
            if( ( carState & 65536u ) != 0 )
            {
                return true;
            }
            if( ( carState & 512u ) != 0 )
            {
                return true;
            }
            if( ( carState & 16u ) != 0 )
            {
                return true;
            }
            if( ( carState & 8192u ) != 0 )
            {
                return true;
            }
            if( ( carState & 4096u ) != 0 )
            {
                return true;
            }
            return false;
        }
    }

    public bool CanControl
    {
        get
        {
            if( ( carState & 65536u ) != 0 )
            {
                return false;
            }
            if( ( carState & 512u ) != 0 )
            {
                return false;
            }
            if( ( carState & 16u ) != 0 )
            {
                return false;
            }
            if( ( carState & 8192u ) != 0 )
            {
                return false;
            }
            if( ( carState & 4096u ) != 0 )
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Replaces the whole mask, dropping any bit not in state.
    /// </summary>
    public virtual void SetCarState( uint state )
    {
        carState = state;
    }

    public void DropProp( bool drop )
    {
        if( carActor != null )
        {
            carActor.DropProp( drop );
        }
    }

    public Role GetRole( int idx )
    {
        if( carActor != null )
        {
            return carActor.GetRole( idx );
        }
        return null;
    }

    public void PlayAniOnly( string name )
    {
        if( carActor != null )
        {
            carActor.PlayAniOnly( name );
        }
    }

    public void StopAniOnly()
    {
        if( carActor != null )
        {
            carActor.StopAniOnly();
        }
    }

    /// <summary>
    /// Last player state seen by SetPlayerState, kept so the back effect is enabled once per change
    /// to the turn-down state, not on every repeated call.
    /// </summary>
    PlayerState  m_PlayerState = PlayerState.STATE_NONE;
    public void SetPlayerState( PlayerState state )
    {
        if( carActor != null )
        {
            carActor.SetPlayerState( state );
        }

        if( state == PlayerState.STATE_TURN_DOWN && m_PlayerState != state )
        {
            m_PlayerState = state;

            if (carParticles != null)
            {
                carParticles.EnableBackEffect(true);
            }
        }
    }

    /// <summary>
    /// Resets the actor, turns the back effect off and copies the actor's state back, so the next
    /// change to turn-down enables the effect again.
    /// </summary>
    public void ResetPlayerState()
    {
        if( carActor != null )
        {
            carActor.ResetPlayerState();
        }

        if (carParticles != null)
        {

            carParticles.EnableBackEffect(false);
        }

        m_PlayerState = carActor.GetPlayerState();
    }

    /// <summary>
    /// Reports the idle state when no actor exists.
    /// </summary>
    public PlayerState GetPlayerState()
    {
        if( carActor != null )
        {
            return carActor.GetPlayerState();
        }

        return PlayerState.STATE_IDEL;
    }

    public void PickProp( ePropType type )
    {
        if( carActor != null )
        {
            carActor.PickProp( type );
        }
    }

    /// <summary>
    /// Links the role back to this car before the actor takes it.
    /// </summary>
    public void PushRole( Role role )
    {
        if( role != null )
        {
            role.m_Car = this;
        }

        if( carActor != null )
        {
            carActor.PushRole( role );
        }
    }

    public void LockCarActor()
    {
        if( carActor != null )
        {
            carActor.LockCarActor();
        }
    }

    public void AttachAIProfile( RaceTrack.PlayerAIProfile profile )
    {
        if( carActor != null )
        {
            carActor.AttachAIProfile( profile );
        }
    }

    public void UnLockCarActor()
    {
        if( carActor != null )
        {
            carActor.UnLockCarActor();
        }
    }

    /// <summary>
    /// Most hit methods follow this pattern: when online, the hero car broadcasts the resulting
    /// state first, then the actor applies the effect locally. Non-hero cars in this group only
    /// apply it.
    /// </summary>
    public void HitByTortoise()
    {
        if( AppMain.Instance.IsOnlineMode && this.isHero )
        {
            // 同步
            SendMessageHandler.Instance.BroadCastCarState( this, EventType.ToUpBound );
        }

        if( carActor != null )
        {
            carActor.HitByTortoise();
        }
    }

    //for fly light
    public void HitByLuckyStar( bool right )
    {
        // The side chosen by OnHitAnotherCar picks a right or left bounce event for the broadcast
        // and is passed on unchanged to the actor.
        if( AppMain.Instance.IsOnlineMode && this.isHero )
        {
            if( right )
            {
                // 同步
                SendMessageHandler.Instance.BroadCastCarState( this, EventType.ToRightBound );
            }
            else
            {
                // 同步
                SendMessageHandler.Instance.BroadCastCarState( this, EventType.ToLeftBound );
            }
        }

        if( carActor != null )
        {
            carActor.HitByLuckyStar( right );
        }
    }

    //for Dark cloud
    public void UseThunderCloud()
    {
        if( carActor != null )
        {
            carActor.UseThunderCloud();
        }
    }

    /// <summary>
    /// The cloud reference is cleared first, so ThunderTransfer does nothing from here on.
    /// </summary>
    public void DisappearThunderCloud()
    {
        m_Thunder = null;

        if( carActor != null )
        {
            carActor.DisappearThunderCloud();
        }
    }

    /// <summary>
    /// The duration is stored on the car before the actor starts the acceleration.
    /// </summary>
    public void AccelerateCar( float time )
    {
        m_AccelerateTime = time;

        if( carActor != null )
        {
            carActor.AccelerateCar();
        }
    }

    public void InvincibleCar()
    {
        if( carActor != null )
        {
            carActor.InvincibleCar();
        }
    }

    public void PlayAni( string name )
    {
        if( carActor != null )
        {
            carActor.PlayAni( name );
        }
    }

    public void RecoverCarFromMissile()
    {
        if( carActor != null )
        {
            carActor.RecoverCarFromMissile();
        }
    }

    /// <summary>
    /// Broadcasts the same left or right bounce events as HitByLuckyStar.
    /// </summary>
    public void HitByMissile( bool right )
    {
        if( AppMain.Instance.IsOnlineMode && this.isHero )
        {
            if( right )
            {
                // 同步
                SendMessageHandler.Instance.BroadCastCarState( this, EventType.ToRightBound );
            }
            else
            {
                // 同步
                SendMessageHandler.Instance.BroadCastCarState( this, EventType.ToLeftBound );
            }
        }

        if( carActor != null )
        {
            carActor.HitByMissile( right );
        }
    }

    public void BecomeMissile()
    {
        if( carActor != null )
        {
            carActor.BecomeMissile();
        }
    }

    public void HitByLightning()
    {
        if( AppMain.Instance.IsOnlineMode && this.isHero )
        {
            // 同步
            SendMessageHandler.Instance.BroadCastCarState( this, EventType.ToScaleSmaller );
        }

        if( carActor != null )
        {
            carActor.HitByLightning();
        }
    }

    public void QuakeCar()
    {
        if( carActor != null )
        {
            carActor.QuakeCar();
        }
    }

    public void HitByCuttleFish()
    {
        if( carActor != null )
        {
            carActor.HitByCuttleFish();
        }
    }

    public void HitByCheatBox()
    {
        if( AppMain.Instance.IsOnlineMode && this.isHero )
        {
            // 同步
            SendMessageHandler.Instance.BroadCastCarState( this, EventType.ToUpBound );
        }

        if( carActor != null )
        {
            carActor.HitByCheatBox();
        }
    }

    public void HitByBomb()
    {
        if( AppMain.Instance.IsOnlineMode && this.isHero )
        {
            // 同步
            SendMessageHandler.Instance.BroadCastCarState( this, EventType.ToBigBound );
        }

        if( carActor != null )
        {
            carActor.HitByBomb();
        }
    }

    /// <summary>
    /// Broadcasts whenever online, not only for the hero car, unlike the item hits above.
    /// </summary>
    public void PressByBigCar()
    {
        if( AppMain.Instance.IsOnlineMode )
        {
            // 同步
            SendMessageHandler.Instance.BroadCastCarState( this, EventType.ToScaleFlat );
        }

        if( carActor != null )
        {
            carActor.PressByBigCar();
        }
    }

    /// <summary>
    /// Uses the big-car flattening on the actor, then adds a forward velocity pulse of 100 spread
    /// over 0.2 seconds; the pulse is skipped when no actor exists.
    /// </summary>
    public void PressByTrap()
    {
        if( AppMain.Instance.IsOnlineMode )
        {
            // 同步
            SendMessageHandler.Instance.BroadCastCarState( this, EventType.ToScaleFlat );
        }

        if( carActor != null )
        {
            carActor.PressByBigCar();
            SpeedPulse( 0.2f, GetForwardGlobal(), 100 );
        }
    }


    public void UseBigMushroom()
    {
        if( carActor != null )
        {
            carActor.UseBigMushroom();
        }
    }

    public void HitByBanana()
    {
        if( AppMain.Instance.IsOnlineMode && this.isHero )
        {
            // 同步
            SendMessageHandler.Instance.BroadCastCarState( this, EventType.ToRotate );
        }

        if( carActor != null )
        {
            carActor.HitByBanana();
        }
    }

    public bool CanDrive()
    {
        if( carActor != null )
        {
            return carActor.CanDrive();
        }
        return false;
    }

    /// <summary>
    /// The direction is stored in m_ForwardHitByRobb only when an actor exists, just before the
    /// actor handles the hit, and the broadcast sends it with the car.
    /// </summary>
    public void HitByRobb( Vector2 direction )
    {
        if( AppMain.Instance.IsOnlineMode )
        {
            // 同步
            SendMessageHandler.Instance.BroadCastCarHitByRobb( this, direction );
        }

        if( carActor != null )
        {
            m_ForwardHitByRobb = direction;
            carActor.HitByRobb();
        }
    }

    /// <summary>
    /// Broadcasts whenever online; BackFlipDeputy does the same work but broadcasts only for the
    /// hero car.
    /// </summary>
    public void BackFlip()
    {
        if( AppMain.Instance.IsOnlineMode )
        {
            // 同步
            SendMessageHandler.Instance.BroadCastCarState( this, EventType.ToBackFlip );
        }

        if( carActor != null )
        {
            carActor.BackFlip();
        }
    }

    public void BackFlipDeputy() //for deputy while recive net message
    {
        //*** sync carstate ****
        if( AppMain.Instance.IsOnlineMode && this.isHero )
        {
            // 同步
            SendMessageHandler.Instance.BroadCastCarState( this, EventType.ToBackFlip );
        }

        if( carActor != null )
        {
            carActor.BackFlip();
        }
    }

    /// <summary>
    /// Both branches first return the vehicle to ground running. Invincible or enlarged cars are
    /// only pushed down, while others go through the back-flip path.
    /// </summary>
    public void HitSimpleBlocker() // 碰撞直行路障 作为flip处理，取消flip撞到的碰撞箱
    {
        if( CarIncicible || CarScaleBig ) // 如果是这样，则只是被弹起车子
        {
            vehicle.ChangeVehicleRunningMode( RUNNING_MDOE.RM_GROUNDRUNING, null );
            // Replaces the whole global velocity with a downward one, so forward speed is lost as
            // well.
            Vector3 aa = new Vector3( 0, -20, 0 );
            vehicle.SetVecGlobal( aa );
        }
        else
        {
            // 进入直线路障的逻辑处理
            vehicle.ChangeVehicleRunningMode( RUNNING_MDOE.RM_GROUNDRUNING, null );
            BackFlipDeputy();
        }
    }

    public void CarDead(int mode)
    {
        if (carActor != null)
        {
            carActor.CarDead(mode);
        }
    }
    /// <summary>
    /// False while the car is a missile or dead, true otherwise.
    /// </summary>
    public bool CheckSpeedUpCondition()
    {
        if ((carState & (uint)CarLogicState.CarBecomeMissile) != 0)
        {
            return false;
        }
        if ((carState & (uint)CarLogicState.CarDeath) != 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only raises the flag; no code in this class reads or clears it.
    /// </summary>
    public void SpeedUp() //use for fly sence
    {
        m_SpeedUpFlag = true;
    }



    /// <summary>
    /// Speeds and damping factors for a bounce, written by BounceCar before carActor.BounceCar
    /// runs.
    /// </summary>
    public float m_VeticalSpeed, m_HorizonSpeed;
    public float m_HorizonDampingCoefficient = 2.0f;
    public float m_VeticalDampingCoefficient = 2.0f;
    public float m_VeticalDampingCoefficient_Down = 2.0f;
    /// <summary>
    /// Stores all five parameters even when no actor exists, so they stay set for a later bounce.
    /// </summary>
    public void BounceCar( float horizeSpeed, float horizonCampingCoefficient, float verticalSpeed, float verticalCampingCoefficient, float verticalCampingCoefficient_down )
    {
        m_VeticalSpeed = verticalSpeed;
        m_HorizonSpeed = horizeSpeed;
        m_HorizonDampingCoefficient = horizonCampingCoefficient;
        m_VeticalDampingCoefficient = verticalCampingCoefficient;
        m_VeticalDampingCoefficient_Down = verticalCampingCoefficient_down;
        if( carActor != null )
        {
            carActor.BounceCar();
        }
    }

    /// <summary>
    /// Plays the clip only if the "car" model has an animation component holding a clip with that
    /// name; otherwise the call does nothing.
    /// </summary>
    public void Play( string name )
    {
        if( null != m_AnimCar && null != m_AnimCar.animation && null != m_AnimCar.animation.GetClip( name ) )
        {
            m_AnimCar.animation.Play( name );
        }
    }

    /// <summary>
    /// Looks only at direct children of the "effect" node found in Init and stops the Effect on the
    /// named one; a missing node or component is skipped.
    /// </summary>
    public void StopCarEft( string name )
    {
        if( null == m_EftCar )
        {
            return;
        }

        Transform trf = m_EftCar.transform.FindChild( name );
        if( null != trf && null != trf.GetComponent<Effect>() )
        {
            trf.GetComponent<Effect>().Stop();
        }
    }

    /// <summary>
    /// Same lookup as StopCarEft, on direct children of the main camera object found in Init.
    /// </summary>
    public void StopScreenEft( string name )
    {
        if( null == m_EftCamera )
        {
            return;
        }

        Transform trf = m_EftCamera.transform.FindChild( name );
        if( null != trf && null != trf.GetComponent<Effect>() )
        {
            trf.GetComponent<Effect>().Stop();
        }
    }

    /// <summary>
    /// Turns the lightning effect off and the jet particles on; m_LightningEft is used without a
    /// null check, so Init must have run.
    /// </summary>
    public void RestAllParticle()
    {
        m_LightningEft.Disable();

        if (carParticles != null)
        {
            carParticles.EnableJet(true);
        }
    }
}
