/*
 * Drives one race car's gameplay reactions. The constructor stores a fresh PlayerData record in
 * RaceSceneData under the car's ID, then builds a state machine with one state per effect and
 * starts it in NormalState. Item hits and power-ups are public methods: most check the car's
 * immunity flags, then post a high-priority transition event to that machine. Prop bookkeeping
 * reads the shared RaceSceneData record, changes it and writes it back. The owner calls Update
 * each frame to advance the machine and then the hero's role animation, UpdatePhysics on the
 * physics step, and Uninit at teardown to stop the machine and remove the record.
 */
using UnityEngine;

// 汽车演员类
public class CarActor  {
	// 车操作对象
    private Car m_PlayerCar;
	// 车数据
	private PlayerData m_PlayerData;
	// 车状态机
	private FStateMachine machine;
	// 车玩家状态
	private PlayerState m_PlayerState;
	// 角色
	private Role m_Role;
    // 角色动作
    private string m_OtherClipName;
    /// <summary>
    /// Seconds left on the clip named in m_OtherClipName. PlayRoleAnim loads it from the clip's
    /// length and lowers it by Time.deltaTime; once it reaches zero or below, the clip name is
    /// cleared.
    /// </summary>
    private float m_AniTime ;
	// 锁紧演员
	private bool m_bLock;
	// 构造
	public CarActor(Car car)
	{       
		m_PlayerCar = car;
		// 初始化数据
		InitPlayerData(car);
		// There is no AI profile until AttachAIProfile supplies one, so anything reading AIProfile
		// must handle null.
		AIProfile = null;
		// 状态机
		InitStateMachine();
	}

    public RaceTrack.PlayerAIProfile AIProfile
    {
        get;
        private set;
    }

    public void AttachAIProfile(RaceTrack.PlayerAIProfile profile)
    {
        AIProfile = profile;
    }
	
	/// <summary>
	/// 初始化状态机
	/// </summary>
	private void InitStateMachine () {
		// Each state is registered against the EventType that selects it. All states are added
		// before the initial state is set and the machine is started at the end.
		machine = new FStateMachine();
		NormalState normalSt = new NormalState(this);
		machine.AddState(EventType.ToNormal, normalSt);
		RotateState rotateSt = new RotateState(this);
		machine.AddState(EventType.ToRotate, rotateSt);
		UpBoundState upboundSt = new UpBoundState(this);
		machine.AddState(EventType.ToUpBound, upboundSt);
		LeftBoundState leftboundSt = new LeftBoundState(this);
		machine.AddState(EventType.ToLeftBound, leftboundSt);
		RightBoundState rightboundSt = new RightBoundState(this);
		machine.AddState(EventType.ToRightBound, rightboundSt);
		MissileState missileSt = new MissileState(this);
		machine.AddState(EventType.ToMissile, missileSt);
		AccelerateState accSt = new AccelerateState(this);
		machine.AddState(EventType.ToAccelerate, accSt);
		InvincibleState invSt = new InvincibleState(this);
		machine.AddState(EventType.ToInvincible, invSt);
		SclaeSmallState smallSt = new SclaeSmallState(this);
		machine.AddState(EventType.ToScaleSmaller, smallSt);
		ScaleBigState bigSt = new ScaleBigState(this);
		machine.AddState(EventType.ToScaleBigger, bigSt);
		QuakeCarState quakecarSt = new QuakeCarState(this);
		machine.AddState(EventType.ToQuake, quakecarSt);
		ThunderCloudState tcSt = new ThunderCloudState(this);
		machine.AddState(EventType.ToThunderCloud, tcSt);
		ScaleFlatState scaleFlatSt = new ScaleFlatState(this);
		machine.AddState(EventType.ToScaleFlat, scaleFlatSt);
		BigBoundState bigboundSt = new BigBoundState(this);
		machine.AddState(EventType.ToBigBound, bigboundSt);
		LeafShelterState leafshelterSt = new LeafShelterState(this);
		machine.AddState(EventType.ToLeafShelter, leafshelterSt);
		
		// 车死亡处理
		CarDeathState deadcarSt = new CarDeathState(this);
		machine.AddState(EventType.ToDead, deadcarSt);
		// 车空翻
		BackFlipState flipSt = new BackFlipState(this);
		machine.AddState(EventType.ToBackFlip, flipSt);
		BounceState bounceSt = new BounceState(this);
		machine.AddState(EventType.ToBounce, bounceSt);
		BounceOverState bouncedSt = new BounceOverState(this);
		machine.AddState(EventType.ToBounceOver, bouncedSt);
		// 设置初始状态
		machine.SetInitialState(normalSt);
		// 启动状态机
		machine.Start();
	}
	
	/// <summary>
	/// 初始化玩家数据
	/// </summary>
	private void InitPlayerData(Car car)
	{
		// The record starts with empty prop slots and zero laps, ranking and time, and IsMaster
		// copies the car's isHero flag.
		m_PlayerData = new PlayerData();
		// 选择道具
		m_PlayerData.selProp = ePropType.NONE;
		// 辅助道具
		m_PlayerData.altProp = ePropType.NONE;
		// 当前圈数
		m_PlayerData.CurLaps = 0;
		// 是否结束
		m_PlayerData.IsFinish = false;
		m_PlayerData.NormalFinish = false;
		// 上一个碰撞点
		m_PlayerData.PreBlockNum = 0;
		// 当前排名
		m_PlayerData.Ranking = 0;
		m_PlayerData.ShowLaps = 0;
		// 花费时间
		m_PlayerData.SpendTime = 0;
		// 是否主角
		m_PlayerData.IsMaster = car.isHero;
		// Convert.ToUInt64 throws if the ID cannot be represented as an unsigned 64-bit value.
		// Every later lookup in this class builds its key with the same conversion.
		RaceSceneData.SetPlayerData(System.Convert.ToUInt64(car.ID), m_PlayerData);
	}
	
	/// <summary>
	/// Call once when the car leaves the race: the machine stops and the record stored under the
	/// same converted ID is removed from RaceSceneData.
	/// </summary>
	public void Uninit()
	{
		machine.Stop();
		RaceSceneData.RemovePlayerData(System.Convert.ToUInt64(m_PlayerCar.ID));
	}
	
	
	// 刷新
	public void Update()
	{
		// 刷新机器状态
		machine.Update();
		// 播放角色动画
		PlayRoleAnim();
	}
	
	// 更新物理
	public void UpdatePhysics()
	{
		machine.UpdatePhysics();
	}
	
	/// <summary>
	/// 获取汽车
	/// </summary>
	/// <returns>The master car.</returns>
	public Car GetPlayerCar()
	{
		return m_PlayerCar;
	}
	
	/// <summary>
	/// 能否行驶
	/// </summary>
	/// <returns><c>true</c>, if drive was caned, <c>false</c> otherwise.</returns>
	public bool CanDrive()
	{
		// A lock set by LockCarActor overrides the state machine: while it is set the car cannot
		// drive, whatever the current state allows.
		if(m_bLock)
			return false;
		return machine.CanDrive();
	}
	
	/// <summary>
	/// 锁住汽车演员
	/// </summary>
	public void LockCarActor()
	{
		m_bLock = true;
	}
	public void UnLockCarActor()
	{
		m_bLock = false;
	}

	
	/// <summary>
	/// 获取玩家状态
	/// </summary>
	/// <returns>The player state.</returns>
	public PlayerState GetPlayerState()
	{
		return m_PlayerState;
	}
	
	/// <summary>
	/// 设置玩家状态
	/// </summary>
	public void SetPlayerState(PlayerState state)
	{
		m_PlayerState = state;
	}
	
	/// <summary>
	/// 重置玩家状态
	/// </summary>
	public void ResetPlayerState()
	{
		m_PlayerState = PlayerState.STATE_IDEL;
	}

	/// <summary>
	/// 添加角色
	/// </summary>
	/// <param name="role">Role.</param>
	public void PushRole(Role role)
	{
		// Only one role is held, so pushing a role replaces any earlier one.
		m_Role = role;
	}

	/// <summary>
	/// 推出角色
	/// </summary>
	/// <param name="role">Role.</param>
	public void PopRole(Role role)
	{
		// Clears the held role whatever role is passed in.
		m_Role = null;
	}

	/// <summary>
	/// 获取当前角色
	/// </summary>
	/// <param name="idx">Index.</param>
	public Role GetRole(int idx)
	{
		// idx is not consulted; the single held role, or null, is returned.
		return m_Role;
	}
	
	
	// 使用道具
	public void PickProp(ePropType type)
	{
		// m_PlayerData is refreshed from the shared record first, so the empty-slot check sees
		// changes made elsewhere. A prop picked while selProp is already filled is ignored:
		// holding a banana and picking anything else keeps the banana.
		RaceSceneData.GetPlayerData(System.Convert.ToUInt64(m_PlayerCar.ID), ref m_PlayerData);
		if(m_PlayerData.selProp == ePropType.NONE)
		{
			m_PlayerData.selProp = type;
			RaceSceneData.SetPlayerData(System.Convert.ToUInt64(m_PlayerCar.ID), m_PlayerData);
		}
	}
	
	// 被香蕉砸中
	public void HitByBanana()
	{
		// 处于无敌、便身、大小状态返回
		if(Defected())
			return;
		// The effect plays only after the immunity check in Defected passes, so an immune car
		// shows nothing.
		m_PlayerCar.PlayHitByBananaEffect();
		// 触发转圈状态
		FEvent evt = new TransToRotateEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
        
	}
	// 被乌龟撞击
	public void HitByTortoise()
	{
		// 处于无敌、便身、大小状态
		if(Defected())
			return;
		// 触发浮空状态
		FEvent evt = new TransToUpBoundEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
	// 被导弹击中
	public void HitByMissile(bool right)
	{
		// 处于无敌、便身、大小状态
		if(m_PlayerCar.CarIncicible || m_PlayerCar.MissleState || m_PlayerCar.IsDead)
			return;
		// This method has its own guard instead of Defected: an enlarged car is still knocked
		// aside, and IsDead is tested instead of CarDeath.
		m_PlayerCar.PlayHitByMissile();
		// 播放音效
		m_PlayerCar.PlaySound(40002, 1);
		FEvent evt = null;
		if(right)
		{
			// 触发右浮空状态
			evt = new TransToRightBoundEvt(null);
		}
		else
		{
			evt = new TransToLeftBoundEvt(null);
		}
		// After the knock-aside event is posted, DropProp(false) clears the held props, so the
		// selected prop is lost rather than handed to SkillManager.
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
		// 丢弃道具
		DropProp(false);
	}
    // ===================================================
    // 变身火箭
	public void BecomeMissile()
	{
		// 触发变身火箭状态
		FEvent evt = new TransToMissileEvt(null);
		// This method, AccelerateCar, InvincibleCar, UseBigMushroom and BounceCar post their
		// events with no immunity check at all.
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
     // ===================================================
	public void RecoverCarFromMissile()
	{
		// The rocket is held in altProp. It is cleared in the shared record, and for the hero car
		// the UI is refreshed with the now-empty slot before the car returns to normal.
		PlayerData data = new PlayerData();
		RaceSceneData.GetPlayerData(System.Convert.ToUInt64(m_PlayerCar.ID), ref data);
		data.altProp = ePropType.NONE;
		RaceSceneData.SetPlayerData(System.Convert.ToUInt64(m_PlayerCar.ID), data);
		
		// Show Alt Prop
		if(m_PlayerCar.isHero)
            SceneUIManager.Instance.ShowProp( data.altProp);

		// 触发恢复状态
		FEvent evt = new TransToNormalEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
    // ===================================================
    // 触发加速状态
	public void AccelerateCar()
	{
		FEvent evt = new TransToAcclerateEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
    // ===================================================
    // 触发无敌状态
	public void InvincibleCar()
	{
		FEvent evt = new TransToInvincibleEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
	// 被炸弹炸倒
	public void HitByBomb()
	{
		// 处于无敌、便身、大小状态返回
		if(Defected())
			return;
		// 触发翻倒状态
		FEvent evt = new TransToBigBoundEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
	// 被闪电攻击
	public void HitByLightning()
	{
		// 处于无敌、便身、大小状态返回
		if(Defected())
			return;
		m_PlayerCar.PlaySound(52301, 1);
		// 触发小状态
		FEvent evt = new TransToScaleSmallerEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
	// 被大王乌贼击中
	public void HitByCuttleFish()
	{
		// 处于无敌、便身、大小状态
		if(m_PlayerCar.CarIncicible || m_PlayerCar.MissleState || m_PlayerCar.IsDead)
			return;
		// 本车
		if(m_PlayerCar.isHero)
		{
			// Only the hero car reacts. Any other car returns with no effect, even after passing
			// the guard, which like HitByMissile's leaves out the enlarged check.
			m_PlayerCar.PlayHitByLeafEffect();
			FEvent evt = new TransToLeafShelter(null);
			machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
		}
	}
	// 被魔盒攻击
	public void HitByCheatBox()
	{
		// 处于无敌、便身、大小状态返回
		if(Defected())
			return;
		// 触发魔盒伤害状态
		FEvent evt = new TransToUpBoundEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
	// 被幸运星击中
	public void HitByLuckyStar(bool right)
	{
		// 处于无敌、便身、大小状态返回
		if(m_PlayerCar.CarIncicible || m_PlayerCar.MissleState || m_PlayerCar.IsDead)
			return;
		// Same guard and left/right choice as HitByMissile, but no props are dropped and a
		// different hit effect plays.
		m_PlayerCar.PlaySound(40002, 1);
		m_PlayerCar.PlayHitInvincibleCar();
		FEvent evt = null;
		if(right)
		{
			// 触发右浮空状态
			evt = new TransToRightBoundEvt(null);
		}
		else
		{
			evt = new TransToLeftBoundEvt(null);
		}
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
	// 使用变大蘑菇
	public void UseBigMushroom()
	{
		// 触发变大状态
		FEvent evt = new TransToScaleBigEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
	// 汽车地震
	public void QuakeCar()
	{
		// 处于无敌、便身、大小状态返回
		if(Defected())
			return;
		// 触发地震状态
		FEvent evt = new TransToQuakeEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
	// 使用乌云加速
	public void UseThunderCloud()
	{
		// 处于无敌、便身、大小状态返回
		if(Defected())
			return;
		// 触发使用乌云状态
		FEvent evt = new TransToThunderCloudEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
	// 乌云消失
	public void DisappearThunderCloud()
	{
		// Works like RecoverCarFromMissile: the cloud held in altProp is cleared, the hero's UI
		// shows the empty slot, and the car returns to normal.
		PlayerData data = new PlayerData();
		RaceSceneData.GetPlayerData(System.Convert.ToUInt64(m_PlayerCar.ID), ref data);
		data.altProp = ePropType.NONE;
		RaceSceneData.SetPlayerData(System.Convert.ToUInt64(m_PlayerCar.ID), data);
		
		// Show Alt Prop
		if(m_PlayerCar.isHero)
            SceneUIManager.Instance.ShowProp( data.altProp);

		// 触发乌云消失状态
		FEvent evt = new TransToNormalEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
	// 被压车
	public void PressByBigCar()
	{
		// 处于无敌、便身、大小状态，返回
		if(m_PlayerCar.MissleState || m_PlayerCar.CarIncicible || m_PlayerCar.IsDead)
			return;
		// The guard matches HitByMissile's, so an enlarged car can itself be flattened.
		FEvent evt = new TransToScaleFlatEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
	// 被抽缠中
	public void HitByRobb()
	{
		// 处于无敌、便身、大小状态返回
		if(Defected())
			return;
		// 触发翻倒状态
		FEvent evt = new TransToBigBoundEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
	// 汽车空翻
	public void BackFlip()
	{
		// 处于无敌、便身、大小状态返回
		if(Defected())
			return;
		// 触发空翻状态
		FEvent evt = new TransToBackFlipEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
	// ======================================
	// 被炸中
	public void CarDead(int deadMode)
	{
		// 处于火箭状态返回
		if(m_PlayerCar.MissleState)
			return;
		// Only the rocket state blocks death; invincibility does not. The mode is stored on the
		// car before the event is posted.
		m_PlayerCar.m_CarDeadMode = deadMode;
		FEvent evt = new TransToCarDeadEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}

	// 是否免疫
	private bool Defected()
	{
		// 处于无敌、便身、大小状态，返回
		if(m_PlayerCar.CarIncicible || m_PlayerCar.MissleState || m_PlayerCar.CarScaleBig || m_PlayerCar.CarDeath)
			return true;
		// The car ignores the hit if any one of the invincible, rocket, enlarged or death flags is
		// set. HitByBanana, HitByTortoise, HitByBomb, HitByLightning, HitByCheatBox, QuakeCar,
		// UseThunderCloud, HitByRobb and BackFlip all use this check.
		return false;
	}
	
	// 车被反弹
	public void BounceCar()
	{
		FEvent evt = new TransToBounceEvt(null);
		machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
	}
	
	// 丢弃道具
	public void DropProp(bool drop)
	{
        // Banana and tortoise props tied to this car are released first, identified by the game
        // object's name. Then selProp is cleared, with its previous value kept in t.
        TSingleton<PropManager>.Instance.LoseBanana(m_PlayerCar, m_PlayerCar.gameObject.name);
        TSingleton<PropManager>.Instance.LoseTortoise(m_PlayerCar, m_PlayerCar.gameObject.name);
		PlayerData data = new PlayerData();
		RaceSceneData.GetPlayerData(System.Convert.ToUInt64(m_PlayerCar.ID), ref data);
		ePropType t = data.selProp;
		data.selProp = ePropType.NONE;
		// 如果乌云状态未使用，丢掉乌云道具
		if(!m_PlayerCar.CarThunderCloud)
		{
			// The alternate prop survives only while the thunder cloud state is active; otherwise
			// it is cleared as well.
			data.altProp = ePropType.NONE;
		}
		RaceSceneData.SetPlayerData(System.Convert.ToUInt64(m_PlayerCar.ID), data);
		// Show Alt Prop
		if(m_PlayerCar.isHero)
            SceneUIManager.Instance.ShowProp( data.altProp);
		if(drop)
		{
			// Only when drop is true is the removed prop passed on to SkillManager. With false, as
			// called from HitByMissile, it simply disappears.
			SkillManager.Instance.DropProp(m_PlayerCar, t);
		}	
	}
	
	
	/// <summary>
	/// 播放动作
	/// </summary>
	/// <param name="name">Name.</param>
	public void PlayOther(string name)
	{
		if(m_Role != null)
		{
            m_Role.PlayOther(name);
		}
	}
	
	/// <summary>
	/// 播放动作
	/// </summary>
	/// <param name="name">Name.</param>
	public void PlayAni(string name)
	{
		// While the exclusive state set by PlayAniOnly is active, ordinary requests are ignored
		// until StopAniOnly runs.
		if(GetPlayerState() == PlayerState.STATE_ONLYPLAY)
			return;
		if(m_Role != null)
		{
			m_Role.PlayAni(name, true);
		}
	}
	
	/// <summary>
	/// 播放动作
	/// </summary>
	/// <param name="name">Name.</param>
	public void PlayAniOnly(string name)
	{
		SetPlayerState(PlayerState.STATE_ONLYPLAY);
		if(m_Role != null)
		{
			m_Role.PlayAni(name, true);
		}
	}
	
	public void StopAniOnly()
	{
		// Returns to idle, stops the exclusive clip and queues the standing clip as the next one.
		SetPlayerState(PlayerState.STATE_IDEL);
        if (m_Role != null)
        {
            m_Role.StopAni();
            m_Role.PlayNext(RoleAnim3D.GetClipName(RoleAnim3D.RoleAnimClipState.stan));
        }
    }



    public void PlayRoleAnim() {
        // Role animation is driven only for the hero car.
        if (!m_PlayerCar.isHero)
            return;
        PlayerState state = GetPlayerState();
        string name = null;
		// Idle, lean, reverse and accelerate states map to their clip names. STATE_ONLYPLAY and
		// any other state leave name null, so no state clip is requested.
		switch (state) {
		case PlayerState.STATE_IDEL:
            name = RoleAnim3D.GetClipName(RoleAnim3D.RoleAnimClipState.stan);
            break;
		case PlayerState.STATE_LEFT_LEAN:
            name = RoleAnim3D.GetClipName(RoleAnim3D.RoleAnimClipState.turl01);
            break;
		case PlayerState.STATE_RIGHT_LEAN:
            name = RoleAnim3D.GetClipName(RoleAnim3D.RoleAnimClipState.turr01);
            break;
        case PlayerState.STATE_TURN_DOWN:
            name = RoleAnim3D.GetClipName(RoleAnim3D.RoleAnimClipState.reve01);
			break;
        case PlayerState.STATE_ACC:
            name = RoleAnim3D.GetClipName(RoleAnim3D.RoleAnimClipState.lean01);
			break;
		case PlayerState.STATE_ONLYPLAY:
			break;
		default: 
			break;

		}

		// A state clip is played only while no one-shot clip is running.
		if(m_Role != null && name != null && m_OtherClipName == null)
			m_Role.Play(name);

        if(state == PlayerState.STATE_ONLYPLAY)
		{
            // In the exclusive state the role's current clip is replayed every frame, and the
            // one-shot timer is not advanced.
            if (m_Role != null) m_Role.PlayOnly(m_Role.m_CurrentName);
			return;
		}
        // A clip the role has flagged as new becomes the one-shot clip: it is played and its
        // length is loaded into m_AniTime. If the role's animation has no such clip, the flag
        // stays set and the timer keeps its old value.
        if (m_Role != null && m_Role.m_CurrentName != null && m_Role.m_CurrentFlag && m_Role.animation != null)
		{
            m_OtherClipName = m_Role.m_CurrentName;
            m_Role.PlayOther(m_OtherClipName);
			if(m_Role.animation.GetClip(m_OtherClipName))
			{
                m_AniTime = m_Role.animation.GetClip(m_OtherClipName).length;
                m_Role.m_CurrentFlag = false;
			}
		}
		if(m_Role != null && m_OtherClipName != null)
		{
			// For example, a 1.2 s clip at 60 frames per second (deltaTime about 0.0167) runs for
			// about 72 frames. When the timer reaches zero, the role records the clip as its
			// previous one and both names are cleared, so the state clip can play again on the
			// next frame.
			m_AniTime -= Time.deltaTime;
			if(m_Role != null && m_AniTime <= 0)
			{
				m_Role.SetPreAniName(m_OtherClipName);
				m_OtherClipName = null;	
                m_Role.m_CurrentName = null;
			}
		}
	}
}
