/*
 * A hazard prop that trails behind a car, flies in an arc after being thrown or dropped, or lies
 * on the track until its lifetime ends. ThrowFromPos and DropAtPos give it a velocity and set
 * m_Throwing. Update then integrates the flight in small steps until CheckTouchGround snaps it
 * onto the height map. When it touches a car other than the one it follows, while it is not in
 * flight, it calls that car's HitByBanana and sets m_HitTarget. From then on every Update goes
 * through PrepareDeleteObject to play the hit animation and destroy the object.
 */
using UnityEngine;

public class Banana : Prop
{
    public float m_FollowDis = 2.0f;
    bool m_Throwing = false;
    /// <summary>
    /// Seconds a banana that follows no car may lie on the track before Update removes it; compared
    /// with m_CreatedTime.
    /// </summary>
    public float BANANA_LIFE_TIME = 60.0f;
    public Car m_FollowCar;
    /// <summary>
    /// Holds a velocity, not a unit direction: ThrowFromPos and DropAtPos scale it by a speed, and
    /// Update moves the banana by it times elapsed time.
    /// </summary>
    private Vector3 m_ThrowDir = Vector3.one;
    /// <summary>
    /// Base speed for forward throws; ThrowFromPos adds five times the relative speed, so a
    /// relative speed of 10 gives 200.
    /// </summary>
    private float m_ThrowSpeed = 150.0f;
    private float m_AnimateTime = 1.0f;

    /// <summary>
    /// Each step of order adds 0.5 to the trailing distance: order 2 behind a car whose m_FollowDis
    /// is 1 sits 2 units back.
    /// </summary>
    public int FollowOrder = 1;             // 跟随顺序（距离Car的距离）

    bool m_AnimPlayed = false;

    private Transform m_Fx_Banana;
    private Transform m_Pro01;

    void Start()
    {
        m_HitTarget = false;
        Renderer r = gameObject.GetComponentInChildren<Renderer>();
        if ( r != null )
        {
            r.enabled = true;
            r.castShadows = false;
            r.receiveShadows = false;
        }

        m_Fx_Banana = transform.FindChild("fx_banana");
        if ( m_Fx_Banana != null )
        {
            m_Fx_Banana.gameObject.SetActiveRecursively(false);
        }

        InitDistanceToCamera();
    }

    /// <summary>
    /// Expects the touching collider two levels below the car root. The banana's own car, a banana
    /// already spent and a banana still in the air are all ignored, so one banana hits a car at
    /// most once.
    /// </summary>
    protected override void OnTriggerEnter(Collider other)
    {
        if (other.transform.parent != null && other.transform.parent.parent != null)
        {
            Car otherCar = other.transform.parent.parent.gameObject.GetComponent<Car>();
            if (otherCar != null && otherCar != m_FollowCar && !m_HitTarget && !m_Throwing)
            {
                otherCar.HitByBanana();
                m_HitTarget = true;

                SendMessageHandler.Instance.BroadPropDestroy(ePropType.BANANA, this.name);
            }
        }
    }

    #region 逻辑
    void Update()
    {
        UpdateDistanceToCamera();
        UpdateVisible();
        if (m_HitTarget)
        {
            PrepareDeleteObject();
            return;
        }

        if (m_Throwing)
        {
            if (!CheckTouchGround())
            {
                Vector3 newdir;
                if (CheckCollide(transform.position, m_ThrowDir, 2.0f, out newdir))
                {
                    m_ThrowDir = newdir;
                }

                // Splits the frame into steps no longer than DELTA_TIME: with a 0.05 s frame and a
                // DELTA_TIME of 0.02, the steps are 0.02, 0.02 and 0.01.
                float fTimeFetch = 0f;
                while (fTimeFetch < Time.deltaTime)
                {
                    float fTimeInterval = DELTA_TIME < (Time.deltaTime - fTimeFetch) ? DELTA_TIME : (Time.deltaTime - fTimeFetch);
                    fTimeFetch += fTimeInterval;

                    // Horizontal speed decays by half its value per second. The vertical part
                    // loses 25 times its magnitude per second plus gravity, so it only ever falls.
                    m_ThrowDir.x -= m_ThrowDir.x * fTimeInterval * 0.5f;
                    m_ThrowDir.z -= m_ThrowDir.z * fTimeInterval * 0.5f;
                    m_ThrowDir.y -= Mathf.Abs(m_ThrowDir.y) * fTimeInterval * 25;
                    m_ThrowDir.y += -9.8f * fTimeInterval;

                    gameObject.transform.position += m_ThrowDir * fTimeInterval;
                }
                return;
            }
            else
            {
                m_Throwing = false;
                EmitController emmiter = transform.GetComponentInChildren<EmitController>();
                if (emmiter != null)
                {
                    emmiter.doReset();
                }
                // Landing below the height map's invalid height counts as a hit, so the next
                // Update removes the banana.
                if (transform.position.y < HeightMap.m_InvalideHeight)
                    m_HitTarget = true;
            }
        }

        if (m_FollowCar != null)
        {
            if ( m_Pro01 == null )
            {
                m_Pro01 = m_FollowCar.transform.Find("car/root/pro01");
            }
            if ( m_Pro01 != null )
            {
                Vector3 pos = new Vector3(m_FollowCar.transform.position.x, m_Pro01.position.y, m_FollowCar.transform.position.z);
                // Placed at the car's x and z and the anchor's height, then pulled back along the
                // car's forward axis.
                transform.position = pos - m_FollowCar.transform.forward * ( FollowOrder * 0.5f + m_FollowCar.m_FollowDis);
            }
        }
        else
        {
            // The lifetime runs only while the banana lies free; a trailing banana never expires.
            m_CreatedTime += Time.deltaTime;
            if (m_CreatedTime > BANANA_LIFE_TIME)
            {
                RaceTrack.RaceWorld.Instance.RemoveProp(this.name);
                TSingleton<PropManager>.Instance.Release(ePropType.BANANA, this);
                SoundManager.Instance.RemoveAudio(m_Audio);
                Destroy(gameObject);
            }
        }

        CheckCollidWithMonster(3f);

        if (m_FollowCar == null)
            CheckCollideWithOtherProps(2f);
    }

    /// <summary>
    /// Called every frame while m_HitTarget is set. The first call removes the banana from the race
    /// world and the prop manager, drops the effect, and plays the animation and sound 51002. Every
    /// call counts m_AnimateTime down, and the object is destroyed once it reaches zero.
    /// </summary>
    protected void PrepareDeleteObject()
    {
        m_AnimateTime -= Time.deltaTime;
        if (!m_AnimPlayed)
        {
            RaceTrack.RaceWorld.Instance.RemoveProp(this.name);
            TSingleton<PropManager>.Instance.Release(ePropType.BANANA, this);
            if (m_Fx_Banana != null)
                Destroy(m_Fx_Banana.gameObject);
            // 播放动画
            Animation anim = transform.GetComponentInChildren<Animation>();
            if (anim != null)
            {
                anim.Play();
            }

            PlaySound(51002, 1);

            m_AnimPlayed = true;
        }

        if (m_AnimateTime <= 0.0f)
        {
            m_AnimateTime = 0.0f;
            // 再移除
            SoundManager.Instance.RemoveAudio(m_Audio);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Airborne means more than 0.2 above the height map. While airborne, each call shifts the
    /// banana 0.05 against m_InitRight and grows its scale by 0.07 until m_DeltaRight reaches 0.7.
    /// Otherwise the banana is snapped to the ground height and true is returned.
    /// </summary>
    bool CheckTouchGround()
    {
        float _height = HeightMapManager.Instance.Height(transform.position.x, transform.position.z);
        if (transform.position.y - _height > 0.2f)
        {
            if (m_DeltaRight < 0.7f)
            {
                m_DeltaRight += 0.05f;
                transform.position -= 0.05f * m_InitRight;
                transform.localScale += new Vector3(0.07f, 0.07f, 0.07f);
            }
            return false;
        }
        else
        {
            transform.position = new Vector3(transform.position.x, _height, transform.position.z);
            return true;
        }
    }

    public void ThrowFromPos( Vector3 vPos, Vector3 vDir, Vector3 right, float fRelationspeed, bool forward )
    {
        m_ThrowDir = vDir;
        transform.position = vPos;
        // Forcing y to 2.5 before normalising tilts the throw upward: a flat (1, 0, 0) becomes
        // about (0.37, 0.93, 0) before the speed is applied.
        m_ThrowDir.y = 2.5f;
        m_ThrowDir.Normalize();
        // Forward throws use m_ThrowSpeed plus five times the relative speed; any other throw uses
        // a fixed speed of 20.
        if (forward == true)
        {
            m_ThrowDir = m_ThrowDir * (m_ThrowSpeed + fRelationspeed * 5);
        }
        else
        {
            m_ThrowDir = m_ThrowDir * 20; //被碰撞向后飞
        }
        
        m_InitRight = right;
        m_Throwing = true;

        if (m_Fx_Banana == null)
        {
            m_Fx_Banana = transform.FindChild("fx_banana");
        }
        if (m_Fx_Banana != null)
        {
            m_Fx_Banana.gameObject.SetActiveRecursively(true);
        }

        RaceTrack.RaceWorld.Instance.AddProp(this.name, this);
    }

    /// <summary>
    /// Gives a lower arc than a throw (y of 1.5 before normalising) at the given speed, without
    /// showing the effect or setting m_InitRight.
    /// </summary>
    public void DropAtPos(Vector3 pos, Vector3 vDir, float speed)
    {
        transform.position = pos;
        m_ThrowDir = vDir;

        m_ThrowDir.y = 1.5f;
        m_ThrowDir = m_ThrowDir.normalized * speed;
        m_Throwing = true;

        RaceTrack.RaceWorld.Instance.AddProp(this.name, this);
    }
    #endregion

    #region 属性
    /// <summary>
    /// Bananas can never be picked up, always count as dangerous, and count as moving only while in
    /// flight; all three setters ignore the value.
    /// </summary>
    public override bool IsPickable
    {
        get
        {
            return false;
        }
        set
        {
        }
    }

    public override bool IsDangerous
    {
        get
        {
            return true;
        }
        set
        {
        }
    }

    public override bool IsMoving
    {
        get
        {
            return m_Throwing;
        }
        set
        {
        }
    }

    #endregion
}
