/*
 * Shared base for monster objects in the race. It caches the Unity components it reads, moves and
 * turns the object on the ground using heights from the height map, and plays sounds, animations
 * and effects. It also decides when the monster hits a nearby car; each car it hits goes into
 * CarTimerManager with CarTimerLimitOfMonster and is skipped while it is held there. On the
 * server, StartState may build a collision body, and the Server* methods broadcast state ids and
 * commands tagged with IndexInScene. Clients take incoming data through the abstract
 * ClientOnReceive* methods.
 */
using GameNetwork;
using Misc;
using RaceTrack;
using System;
using System.Collections.Generic;
using UnityEngine;

// =========================================================================

/// <summary>
/// Behaviors that run on a monster.
///
/// When we're working on the client, all the physical
/// things should be disabled since they're controlled by the server.
/// </summary>
public abstract class BaseMonsterBehaviour : MonoBehaviour, IAgent, IMonster
{
    /// <summary>
    /// Radius passed to the rough proximity query VehiclesWeakNear by the hit checks, so only cars
    /// about this close are tested.
    /// </summary>
    public const float CheckConditionsWeakDistanceThreshold = 3.0f;

    // =============    Public fields    =============
    public bool UseCollisionBody = false;

    /// <summary>
    /// Filled lazily by FindAndSetAnimation; it is protected so an overriding FindAndSetAnimation
    /// can set it directly.
    /// </summary>
    protected Animation animationComponent;

    // =============    Private members    =============
    Vector2 vel = Vector2.zero;

    bool knockedOut = false;
    /// <summary>
    /// ForceKnockedOut sets this back to false, so a new knock-out gets handled again even if
    /// KnockedOut already had that value.
    /// </summary>
    bool knockedOutProcessed = false;

    /// <summary>
    /// Captured by SaveBeginningRotation. LookRotation slerps from it, so it must be saved before a
    /// turn starts.
    /// </summary>
    Quaternion beginRotation;

    CCharacterCollisionBody collisionBody = null;

    /// <summary>
    /// One AudioSource per sound id. It is created on the first PlaySound for that id and reused
    /// afterwards; StopSound only finds ids that were played before.
    /// </summary>
    Dictionary<int, AudioSource> audios = new Dictionary<int, AudioSource>();

    Collider colliderComponent;

    /// <summary>
    /// Stays -1 until assigned. It is sent as the monster's index in every state and command
    /// message.
    /// </summary>
    int indexInScene = -1;

    Transform cachedTransform;
    GameObject cachedGameObject;
    Renderer cachedRenderer;

    // =============    Ctor    =============
    public BaseMonsterBehaviour(float carTimerLimit)
    {
        CarTimerLimitOfMonster = carTimerLimit;

        // A negative limit keeps no hit cooldowns and leaves CarTimerManager null. The hit checks
        // and UpdateCarTimerManager dereference it, so they need a non-negative limit.
        if (carTimerLimit >= 0f)
        {
            CarTimerManager = new ObjTimerManager<Car>();
        }
    }

    public abstract Transform GrabTransform { get; }

    public abstract GameObject GrabGameObject { get; }

    public virtual Transform Transform
    {
        get
        {
            // Unity's overloaded null check is also true for a destroyed object, so in that case
            // the reference is fetched again from GrabTransform.
            if (null == cachedTransform)
            {
                cachedTransform = GrabTransform;
            }

            return cachedTransform;
        }
    }

    public virtual GameObject GameObject
    {
        get
        {
            if (null == cachedGameObject)
            {
                cachedGameObject = GrabGameObject;
            }

            return cachedGameObject;
        }
    }

    // We should be able to determine the sepecific type of aintimation
    // at runtime at least for the traffic AgentMonster.
    public virtual Animation Animation
    {
        get
        {
            // If no Animation is found the field stays null, so the search and its error log
            // repeat on every access.
            if (null == animationComponent)
            {
                FindAndSetAnimation();
            }

            return animationComponent;
        }
    }

    public Renderer Renderer
    {
        get
        {
            if (null == cachedRenderer)
            {
                // Takes the first Renderer on this object or its children; RenderEnabled reads
                // only that one.
                cachedRenderer = GetComponentInChildren<Renderer>();
            }

            return cachedRenderer;
        }
    }

    public bool RenderEnabled
    {
        get
        {
            return Renderer.enabled;
        }
    }
    
    // Name of the game object
    public virtual string Name
    {
        get
        {
            return GameObject.name;
        }
    }

    public int IndexInScene
    {
        get { return indexInScene; }
        set { indexInScene = value; }
    }
    
    public Vector3 Position
    {
        get { return Transform.position; }
    }

    public Vector2 Pos
    {
        get { return Vector3Ex.To2D(Position); }
    }

    public float RotAngle
    {
        get
        {
            // Converts Unity yaw (degrees clockwise about Y, starting from +Z) into an angle
            // measured the other way, starting from +X. Yaw 0 gives 90 and yaw 90 gives 0. The
            // setter applies the same mapping and zeroes pitch and roll.
            return 90.0f - Transform.eulerAngles.y;
        }

        set
        {
            Transform.eulerAngles = new Vector3(0.0f, 90.0f - value, 0.0f);
        }
    }

    public Vector2 Heading
    {
        get
        {
            // Flattens forward onto the ground plane and renormalizes, so a pitched object still
            // gives a unit heading.
            return Vector3Ex.To2D(Transform.forward).normalized;
        }
    }

    public Vector2 Vel
    {
        get { return vel; }
        set { vel = value; }
    }

    public bool KnockedOut
    {
        get { return knockedOut; }
        set { knockedOut = value; } 
    }

    public bool ForceKnockedOut
    {
        set
        {
            // Clearing the processed flag makes whatever reads KnockedOutProcessed handle the
            // knock-out again.
            KnockedOut = value;
            KnockedOutProcessed = false;
        }
    }
    public bool KnockedOutProcessed
    {
        get
        {
            return knockedOutProcessed;
        }
        set
        {
            knockedOutProcessed = value;
        }
    }

    // We don't have to check against any monster
    public float Radius
    {
        get { return -1f; }
    }

    // Most monsters should send movment info on the server side.
    public virtual bool ShouldSendMovementInfo
    {
        get { return true; }
    }

    // Collider
    public virtual Collider Collider
    {
        get
        {
            if (null == colliderComponent)
            {
                // Searched once in the transform's hierarchy, then cached.
                colliderComponent = Transform.GetComponentInChildren<Collider>();
            }
            
            return colliderComponent as Collider;
        }
    }


    public ObjTimerManager<Car> CarTimerManager
    {
        get;
        set;
    }

    public float CarTimerLimitOfMonster
    {
        get;
        set;
    }

    public virtual bool ShouldBeAvoided
    {
        get { return true; }
    }

    // =============    Helper methods    =============
    public void HeadForPos(float speed, float time, Vector2 targetPos)
    {
        // If the target equals Pos, the normalized vector is zero and the monster stays put.
        Vel = (targetPos - Pos).normalized * speed;

        // Move follows the terrain height at the new ground position. LookAt then turns only about
        // the vertical axis.
        Move(time);
        LookAt(targetPos);
    }

    public void MoveAroundPos(float speed, float time, float radius, Vector2 centerPos)
    {
        // Steps along a circle around centerPos. The travelled arc length speed*time is divided by
        // radius to get an angle, which is added to the current angle. The monster is then placed
        // on the circle at the new angle. Example: speed 2, time 0.5 and radius 4 advance the
        // angle by 0.25 rad. The monster snaps onto the radius even if it started off it.
        Vector2 pos = Pos;
        Vector2 v = pos - centerPos; // for CM
        float ao = Vector2Ex.RadianOfVector(v); // alpha, 0
        float faiDis = speed * time / radius;
        float faiFor = ao + faiDis; // fai
        // Tangent direction, a quarter turn ahead of the radial angle; it sets both the velocity
        // and the facing.
        float rotRadian = faiFor + Mathf.PI / 2f;

        Vector2 nextPosOnPath = centerPos + Vector2Ex.FromRadian(faiFor, radius); 
        Vel = speed * Vector2Ex.FromRadian(rotRadian);
        MoveTo(nextPosOnPath);
        // RotAngle takes the same angle convention, converted to degrees.
        RotAngle = rotRadian * Mathf.Rad2Deg;
    }

    public bool PlaySound(int id, int priority)
    {
        AudioSource clip;
        // The first play of an id creates and caches its source. If SoundManager returns null,
        // nothing is cached and false is returned.
        if (!audios.TryGetValue(id, out clip))
        {
            clip = SoundManager.Instance.AddAudio(this.gameObject, id);

            if (null != clip)
            {
                audios.Add(id, clip);
            }
        }

        if (null != clip)
        {
            // Throttle for device generations below iPad2Gen. If any monster started a sound less
            // than 2 seconds ago (the timestamp is static), the request is dropped but still
            // reported as played.
            if (Time.time - m_LastPlaySound < 2f
                && iPhoneSettings.generation < iPhoneGeneration.iPad2Gen)
            {
                return true;
            }

            m_LastPlaySound = Time.time;
            SoundManager.Instance.PlayAudio(this.gameObject, clip, priority);
            return true;
        }

        return false;
    }

    static float m_LastPlaySound = 0;

    public bool StopSound(int id)
    {
        // Only ids played before can be stopped; any other id returns false.
        if (audios.ContainsKey(id))
        {
            SoundManager.Instance.StopAudio(audios[id]);
            return true;
        }

        return false;
    }    

    public void Uninit()
    {
        // Releases the collision body built by StartState or CreateCollisionBody, if there is one.
        if (null != collisionBody)
        {
            collisionBody.Uninit();
        }
    }

    public void UpdateCarTimerManager()
    {
        // With nothing on cooldown, the cleanup of dead vehicles and the timer tick are both
        // skipped.
        if (CarTimerManager.Mapping.Count == 0)
        {
            return;
        }

        // Dead vehicles come off the cooldown list before the tick. Each vehicle is cast to Car.
        foreach (IAutoCar vehicle in RaceWorld.Instance.Vehicles)
        {
            if (vehicle.IsDead)
            {
                CarTimerManager.Remove((Car)vehicle);
            }
        }

        // Advances every cooldown by this frame's delta time.
        CarTimerManager.Update(Time.deltaTime);
    }

    public virtual bool CheckAndHitCar(Car car, Action<Car> action)
    {
        // Returns true only when the action ran. A car still in the timer manager is ignored.
        if (car.IsDead)
        {
            return false;
        }

        if (!CarTimerManager.HasObject(car))
        {
            action(car);
            Debug.Log(Name + " hits " + car.name);
            // Starts this car's cooldown so later calls skip it.
            CarTimerManager.Add(car, CarTimerLimitOfMonster);

            return true;
        }

        return false;
    }

    public virtual bool CanHitVehicle(Car vehicle)
    {
        // By default no vehicle can be hit, so the scanning CheckAndHitCar and HasVehicleToHit
        // find nothing unless a subclass overrides this.
        return false;
    }

    public Car CheckAndHitCar(Action<Car> action)
    {
        Car carHit = null;

        // Every nearby live car that is off cooldown and hittable is hit in one call, and each
        // gets its own cooldown. The last car hit is returned, or null if none was.
        foreach (var vehicle in RaceWorld.Instance.VehiclesWeakNear(Pos,
            CheckConditionsWeakDistanceThreshold))
        {
            if (vehicle.IsDead)
            {
                continue;
            }

            if (!CarTimerManager.HasObject((Car)vehicle) && CanHitVehicle((Car)vehicle))
            {
                action((Car)vehicle);
                Debug.Log(Name + " hits " + ((Car)vehicle).name);
                CarTimerManager.Add((Car)vehicle, CarTimerLimitOfMonster);
                carHit = (Car)vehicle;
            }
        }

        return carHit;
    }

    public bool HasVehicleToHit()
    {
        // Same test as the scanning CheckAndHitCar, but with no action, logging or cooldown, so it
        // can serve as a condition before hitting.
        foreach (var vehicle in RaceWorld.Instance.VehiclesWeakNear(Pos,
            CheckConditionsWeakDistanceThreshold))
        {
            if (vehicle.IsDead)
            {
                continue;
            }

            if (!CarTimerManager.HasObject((Car)vehicle) && CanHitVehicle((Car)vehicle))
            {
                return true;
            }
        }

        return false;
    }

    // =============    Private methods    =============
    protected void MoveTo(Vector2 pos)
    {
        // Ground height is sampled from the height map at (x, y) of the 2D position.
        float h = HeightMapManager.Instance.Height(pos.x, pos.y);
        MoveTo(pos, h);
    }

    protected void MoveTo(Vector2 pos, float height)
    {
        MoveTo(Vector2Ex.To3D(pos, height));
    }

    void MoveTo(Vector3 position)
    {
        Transform.position = position;
    }

    void Move(Vector2 velocity, float time)
    {
        // Moves in the ground plane; MoveTo then samples the terrain height again.
        MoveTo(Pos + velocity * time);
    }

    void Move(Vector3 velocity, float time)
    {
        // Moves in 3D without consulting the height map.
        MoveTo(Position + velocity * time);
    }

    protected void Move(float time)
    {
        Move(Vel, time);
    }

    protected void Move3(float time)
    {
        // Vel is lifted with zero height, so the monster keeps its current height.
        Move(Vector2Ex.To3D(Vel, 0f), time);
    }

    protected void LookAt(Vector2 targetPos)
    {
        // Uses the monster's own height for the target, so the turn is only about the vertical
        // axis.
        Vector3 v = Vector2Ex.To3D(targetPos, Position.y);
        Transform.LookAt(v);
    }

    protected void SaveBeginningRotation()
    {
        beginRotation = Transform.rotation;
    }

    protected void LookRotation(Vector2 targetPos, float t)
    {
        var v = targetPos - Pos;
        // The 2D y becomes world z, so the resulting facing has no pitch.
        var v3 = new Vector3(v.x, 0, v.y);
        var targetRotation = Quaternion.LookRotation(v3, Vector3.up);
        // t runs from 0 (the saved rotation) to 1 (facing the target); 0.5 gives halfway between
        // them.
        Transform.rotation = Quaternion.Slerp(beginRotation, targetRotation, t);
    }

    protected void PlayAnimation(string name)
    {
        // CrossFade blends from the current clip into the named one.
        Animation.CrossFade(name);
    }

    protected void StopAnimation()
    {
        Animation.Stop();
    }

    protected float AnimationLength(string name)
    {
        return Animation[name].length;
    }

    protected void PlayEffect(eEffectType type, Vector3 offset, float timeLength)
    {
        // Creates an effect, attaches it to this transform at offset and sets its lifetime to
        // timeLength.
        var effect = EffectManager.Instance.CreateEffect(type, true, false);
        var effcetComponent = effect.GetComponent<Effect>();
        effcetComponent.AttachTo(Transform, offset, Vector3.zero);
        effcetComponent.SetLifeTime(timeLength);
    }

    protected void PlayEffect(eEffectType type, float x, float y, float z, float timeLength)
    {
        PlayEffect(type, new Vector3(x, y, z), timeLength);
    }

    public virtual void StartState()
    {
        // Clients never build a collision body, and it is built only when UseCollisionBody is set.
        if (!NetworkManager.Instance.IsClient && UseCollisionBody)
        {
            CreateCollisionBody();
        }
    }

    protected void ServerSendStateInfo(int stateId)
    {
        // Builds the message from the state id and this monster's scene index, then broadcasts it.
        var msg = RaceProtocol.MsgMonsterStateInfo.CreateBuilder()
            .SetStateId(stateId).SetIndex(IndexInScene).Build();
        NetworkManager.Instance.BroadCastMessage(msg, true);
    }

    protected void ServerSendCommand(int commandId)
    {
        var msg = RaceProtocol.MsgMonsterCommand.CreateBuilder()
            .SetCommandId(commandId).SetIndex(IndexInScene).Build();
        NetworkManager.Instance.BroadCastMessage(msg, true);
    }

    // =============    State serivce provider    =============
    public abstract void UpdateState();
    public abstract void ClientOnReceiveRemoteMovementInfo(Vector2 position, Vector2 velocity, float rotAngle);
    public abstract void ClientOnReceiveRemoteMovementInfo(Vector3 position, Vector2 velocity, float rotAngle);
    public abstract void ClientOnReceiveStateInfo(int stateId);
    public abstract void ClientOnReceiveCommand(int commandId);

    // =============    Protected methods    =============

    // We should be able to determine the sepecific type of aintimation
    // at runtime at least for the traffic AgentMonster.
    protected virtual void FindAndSetAnimation()
    {
        animationComponent = GameObject.GetComponentInChildren<Animation>();
        if (null == animationComponent)
        {
            Debug.LogError("BaseMonsterBehaviour.FindAndSetAnimation: Can't found the Animation component.");
        }
    }

    protected void CreateCollisionBody()
    {
        // A second call only warns; the earlier body is then replaced without Uninit.
        if (null != collisionBody)
        {
            Debug.LogWarning("BaseMonsterBehaviour.CreateCollisionBody: Collosion body exists!");
        }

        // Registered on the NPC collision layer.
        collisionBody = new CCharacterCollisionBody(GameObject, EnmCollisionLayer.CL_NPC);
    }
}
