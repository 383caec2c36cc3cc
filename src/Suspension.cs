/*
 * Shapes a four-wheel vehicle's suspension on top of a physics body. Per-wheel shocks turn a load
 * into an extension length, and Simulate2 moves each wheel transform and wheel root by that
 * length, measured from the least-extended wheel. Simulate adds extra downforce on airborne wheels
 * and upward velocity pulses to free a slow or sunk car; a shared cooldown limits how often the
 * pulses fire. Init must run first, since it fills the wheel, shock and simulator arrays that the
 * other methods index. Wheel slots 0 and 1 are treated as front and slots 2 and 3 as rear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Suspension : MonoBehaviour
{
    /// <summary>
    /// Spring with stiffness k and travel m_fTD; ApplyForce returns the spring force and keeps the
    /// resulting extension for GetCurrentLength.
    /// </summary>
    private class Shock
    {
        private float m_fTD;
        private float m_fLastDistance;
        private float m_fLastForce;

        private float k = 2.5E+04f;

        public Shock(float fLimitD)
        {
            this.m_fTD = fLimitD;
        }

        /// <summary>
        /// Extension is the travel minus the compression the load would cause, but never less than
        /// the measured offset (clamped to 0..travel) and never more than the travel. With travel
        /// 0.1 and load 4900 the limit is 0.1 - 0.196 = -0.096, so an offset of 0.02 gives length
        /// 0.02 and force 0.08 * 25000 = 2000; a zero load gives full length 0.1 and force 0.
        /// </summary>
        public float ApplyForce(float fForce, float fOffset)
        {
            float fLimit = this.m_fTD - fForce / this.k;
            if (fOffset < 0f)
            {
                fOffset = 0f;
            }
            fOffset = ((fOffset <= this.m_fTD) ? fOffset : this.m_fTD);
            this.m_fLastDistance = Mathf.Clamp(fLimit, fOffset, this.m_fTD);
            this.m_fLastForce = (this.m_fTD - this.m_fLastDistance) * this.k;
            return this.m_fLastForce;
        }

        public float GetCurrentLength()
        {
            return this.m_fLastDistance;
        }
    }

	public ENMSHAKEDIR m_curShakeDir;
	private List<ISimulator> m_lsSimulators;
	private JumpSimulator m_kJump;
	private LandingSimulator m_kLanding;
	private ChassisSimulator m_chassis;
	private Vehicle m_car;
	private float m_fMass;
	private bool m_bLock;
	/// <summary>
	/// Alternates between 0 and 1 in Simulate2 to pick which front wheel gets the road check.
	/// </summary>
	private int m_WheelCount;
	/// <summary>
	/// Time left, in tick-time units, before Simulate may give another upward pulse.
	/// </summary>
	private float m_fSpeedPulseCooldown;

	/// <summary>
	/// Downward offset of each wheel from its origin position.
	/// </summary>
	private float[] m_afWheelOffset = new float[4];
	private float m_fShockDistance = 0.1f;
	public Transform[] m_aWheels = new Transform[4];
	private float[] m_afWheelForce = new float[4];
	private Suspension.Shock[] m_kShock = new Suspension.Shock[4];
	/// <summary>
	/// Downforces applied by the latest simulate call; Simulate uses slot 0 for the whole-body
	/// force.
	/// </summary>
	private Vector3[] m_vCompressForce = new Vector3[4];
	/// <summary>
	/// Each wheel starts at zero offset, with a quarter of m_fMass as its load and a shock of
	/// m_fShockDistance travel. The jump simulator is added before the landing one, which fixes
	/// their update order.
	/// </summary>
	public void Init(Vehicle car, float fMass)
	{
		this.m_car = car;
		this.m_fMass = 19600f;
		this.m_chassis = car.chassis;
		this.m_lsSimulators = new List<ISimulator>();
		for (int i = 0; i < 4; i++)
		{
			this.m_afWheelOffset[i] = 0f;
			this.m_aWheels[i] = this.m_chassis.Nxwheels[i].ColliderTransform;
			this.m_afWheelForce[i] = this.m_fMass / 4f;
			this.m_kShock[i] = new Suspension.Shock(this.m_fShockDistance);
		}
		this.m_curShakeDir = ENMSHAKEDIR.ESD_NONE;
		this.m_kJump = new JumpSimulator(car);
		this.AddSimulator(this.m_kJump);
		this.m_kLanding = new LandingSimulator(car);
		this.AddSimulator(this.m_kLanding);
	}
	/// <summary>
	/// With bCompress the wheels snap back to their origin positions. The cooldown reset means no
	/// pulse can fire in Simulate until the cooldown has counted down again after unlocking.
	/// </summary>
	public void Lock(bool bCompress)
	{
		this.m_bLock = true;
		if (bCompress)
		{
			for (int i = 0; i < 4; i++)
			{
				this.m_aWheels[i].localPosition = this.m_chassis.Nxwheels[i].LocalOrignPosition;
			}
		}
		this.RestSpeedPulseCooldown();
	}
	public void UnLock()
	{
		this.RestSpeedPulseCooldown();
		this.m_bLock = false;
	}
	/// <summary>
	/// Hangs every wheel the full shock travel (0.1) below its origin and passes that same offset
	/// to the wheel root.
	/// </summary>
	public void Relax()
	{
		Vector3 localDir = new Vector3(0f, -1f, 0f);
		for (int i = 0; i < 4; i++)
		{
			Vector3 shockOffset = this.m_fShockDistance * localDir;
			this.m_aWheels[i].localPosition = this.m_chassis.Nxwheels[i].LocalOrignPosition + shockOffset;
			this.m_chassis.Nxwheels[i].OffsetRoot(this.m_fShockDistance, 0f);
		}
	}
	/// <summary>
	/// Moves wheels by at most 0.001 per call. A grounded wheel steps toward its origin and snaps
	/// once within 0.001 (0.0035 goes 0.0025, 0.0015, 0.0005, then 0). An airborne wheel drops
	/// until it is 0.1 below its origin.
	/// </summary>
	public void AdjustWheel()
	{
		Vector3 localDir = new Vector3(0f, -1f, 0f);
		for (int i = 0; i < 4; i++)
		{
			if (this.m_chassis.Nxwheels[i].bGrounded)
			{
				float y = this.m_aWheels[i].localPosition.y - this.m_chassis.Nxwheels[i].LocalOrignPosition.y;
				if (y != 0f)
				{
					if (System.Math.Abs(y) < 1E-03f)
					{
						this.m_aWheels[i].localPosition = this.m_chassis.Nxwheels[i].LocalOrignPosition;
					}
					else
					{
						Vector3 step = new Vector3(0f, System.Math.Sign(y) * -1E-03f, 0f);
						this.m_aWheels[i].localPosition = this.m_aWheels[i].localPosition + step;
					}
				}
			}
			else
			{
				float y = this.m_aWheels[i].localPosition.y - this.m_chassis.Nxwheels[i].LocalOrignPosition.y;
				if (y > -0.1f)
				{
					Vector3 step = new Vector3(0f, -1E-03f, 0f);
					this.m_aWheels[i].localPosition = this.m_aWheels[i].localPosition + step;
				}
			}
		}
	}
	/// <summary>
	/// Duplicates are ignored, so each simulator is updated at most once per UpdateSimulator call.
	/// </summary>
	public void AddSimulator(ISimulator pkSim)
	{
		if (this.m_lsSimulators.Contains(pkSim))
		{
			return;
		}
		this.m_lsSimulators.Add(pkSim);
	}
	/// <summary>
	/// Runs the simulators in the order they were added.
	/// </summary>
	public void UpdateSimulator(float fTickTime)
	{
		foreach (ISimulator current in this.m_lsSimulators)
		{
			current.Update(fTickTime);
		}
	}
    public void RestSpeedPulseCooldown()
    {
        this.m_fSpeedPulseCooldown = 1f;
    }
	/// <summary>
	/// While the car is kinematic or locked, nothing is applied and the cooldown is held at 1.
	/// </summary>
	public void Simulate(float fTickTime)
	{
		if (this.m_car.IsKinematic())
		{
			this.RestSpeedPulseCooldown();
			return;
		}
		if (this.m_bLock)
		{
			this.RestSpeedPulseCooldown();
			return;
		}
		Vector3 forceDir = Vector3.down;
		bool bAllInAir = true;
		int groundedCount = 0;
		for (int i = 0; i < 4; i++)
		{
			if (this.m_chassis.Nxwheels[i].bGrounded)
			{
				bAllInAir = false;
				forceDir = Vector3.down;
				groundedCount++;
			}
		}
		// minHeight starts at 0, so only terrain heights below zero lower it. Below -500 the
		// downforce direction becomes zero, which turns off the downward pushes while the pulses
		// still work.
		bool bBelowGround = false;
		float minHeight = 0f;
		for (int j = 0; j < 4; j++)
		{
			Vector3 position = this.m_chassis.Nxwheels[j].GetPosition();
			float height = HeightMapManager.Instance.Height(position.x, position.z);
			minHeight = Mathf.Min(height, minHeight);
			// A wheel counts as sunk when the terrain height is above it and it is not grounded.
			if (height > position.y && !this.m_chassis.Nxwheels[j].bGrounded)
			{
				bBelowGround = true;
			}
		}
		if (minHeight < -500f)
		{
			forceDir = Vector3.zero;
		}
		// With no wheel grounded, the full mass is applied as one downward force through
		// AddForceGlobal.
		if (bAllInAir)
		{
			this.m_vCompressForce[0] = this.m_fMass * forceDir * 1f;
			this.m_car.AddForceGlobal(this.m_vCompressForce[0], ENMFORCETYPE.EFT_NORMAL, fTickTime);
		}
		else
		{
			bool bDiagonal = false;
			if (groundedCount == 2)
			{
				if (this.m_chassis.Nxwheels[0].bGrounded && this.m_chassis.Nxwheels[2].bGrounded)
				{
					bDiagonal = true;
				}
				else if (this.m_chassis.Nxwheels[1].bGrounded && this.m_chassis.Nxwheels[3].bGrounded)
				{
					bDiagonal = true;
				}
			}
			// Airborne wheels get a quarter of the mass each, unless the grounded wheels are a
			// diagonal pair (0 and 2, or 1 and 3) or exactly three. With only 0 and 1 grounded,
			// wheels 2 and 3 each get 4900 down.
			if (!bDiagonal && groundedCount != 3)
			{
				for (int k = 0; k < 4; k++)
				{
					if (!this.m_chassis.Nxwheels[k].bGrounded)
					{
						this.m_vCompressForce[k] = this.m_fMass * forceDir * 0.25f;
						this.m_car.AddForceAtPointGlobal(this.m_vCompressForce[k], this.m_aWheels[k].position, fTickTime);
					}
				}
			}
		}
		if (!this.m_car.GetLockMovement())
		{
			// The cooldown counts down by the tick time and stops at zero.
			if (this.m_fSpeedPulseCooldown > 0f)
			{
				this.m_fSpeedPulseCooldown -= fTickTime;
				if (this.m_fSpeedPulseCooldown < 0f)
				{
					this.m_fSpeedPulseCooldown = 0f;
				}
			}
			// Fewer than three grounded wheels and a speed under 0.5 give an upward velocity
			// change of 3 and a 1.8 cooldown. Because that pulse sets the cooldown, the sunk-wheel
			// pulse of 6 cannot also fire in the same tick.
			if (bAllInAir || groundedCount == 1 || groundedCount == 2)
			{
				if (this.m_car.GetVelocity() < 0.5f && this.m_fSpeedPulseCooldown <= 0f)
				{
					this.m_car.m_kRigidBody.AddForce(this.m_car.GetUpGlobal() * 3f, ForceMode.VelocityChange);
					this.m_fSpeedPulseCooldown = 1.8f;
				}
			}
			if (bBelowGround && this.m_fSpeedPulseCooldown <= 0f)
			{
				this.m_car.m_kRigidBody.AddForce(this.m_car.GetUpGlobal() * 6f, ForceMode.VelocityChange);
				this.m_fSpeedPulseCooldown = 0.8f;
			}
		}
	}
    /// <summary>
    /// While locked, only the landing simulator runs and each wheel gets a quarter-mass downforce;
    /// the jump simulator is skipped.
    /// </summary>
    public void Simulate2(float fTickTime)
    {
        Vector3 localDir = new Vector3(0f, -1f, 0f);
        Vector3 worldDir = Vector3.down;
        if (this.m_bLock)
        {
            this.m_kLanding.Update(fTickTime);
            this.m_vCompressForce[0] = this.m_vCompressForce[1] = this.m_fMass * worldDir * 0.25f;
            this.m_car.AddForceAtPointGlobal(this.m_vCompressForce[0], this.m_aWheels[0].position, 0.02f);
            this.m_car.AddForceAtPointGlobal(this.m_vCompressForce[1], this.m_aWheels[1].position, 0.02f);
            this.m_vCompressForce[2] = this.m_vCompressForce[3] = this.m_fMass * worldDir * 0.25f;
            this.m_car.AddForceAtPointGlobal(this.m_vCompressForce[2], this.m_aWheels[2].position, 0.02f);
            this.m_car.AddForceAtPointGlobal(this.m_vCompressForce[3], this.m_aWheels[3].position, 0.02f);
            return;
        }
        int contactState = (int)this.m_chassis.m_eContactState;
        // The contact state's integer value divides the mass among grounded wheels; a value of
        // zero gives no load rather than dividing by zero.
        float wheelForce = (contactState == 0) ? 0f : (this.m_fMass / contactState);
        float shortestLength = this.m_fShockDistance;
        for (int i = 0; i < 4; i++)
        {
            float distToGround = this.m_chassis.GetDistToGround(i);
            // Wheels 0 and 1 use the front rest distance and wheels 2 and 3 the back one, so the
            // shock input is how far a wheel sits beyond its rest distance.
            float restDistance = (i < 2) ? this.m_chassis.m_fFrontDistance : this.m_chassis.m_fBackDistacne;
            float shockLength = distToGround - restDistance;
            this.m_afWheelForce[i] = (this.m_chassis.Nxwheels[i].bGrounded ? wheelForce : 0f);
            this.m_kShock[i].ApplyForce(this.m_afWheelForce[i], shockLength);
            shockLength = this.m_kShock[i].GetCurrentLength();
            this.m_afWheelOffset[i] = shockLength;
            // shortestLength tracks the shortest shock length, starting from full travel.
            if (shortestLength > shockLength)
            {
                shortestLength = shockLength;
            }
        }
        for (int j = 0; j < 4; j++)
        {
            // Offsets are measured from the shortest shock, so that wheel sits at its origin and
            // the others hang lower by the difference: lengths 0.02, 0.05, 0.1, 0.1 become 0,
            // 0.03, 0.08, 0.08. The shock never exceeds its travel and the minimum starts at the
            // travel, so offsets stay non-negative.
            this.m_afWheelOffset[j] = this.m_afWheelOffset[j] - shortestLength;
            Vector3 offset = this.m_afWheelOffset[j] * localDir;
            this.m_aWheels[j].localPosition = this.m_chassis.Nxwheels[j].LocalOrignPosition + offset;
            this.m_chassis.Nxwheels[j].OffsetRoot(this.m_afWheelOffset[j], 0f);
        }
        // Above speed 8 the check alternates between front wheels 0 and 1, one per call. It starts
        // a jump from that wheel when its road point predicts a sidestep.
        if (this.m_car.GetVelocity() > 8f)
        {
            this.m_WheelCount++;
            this.m_WheelCount %= 2;
            Vector3 velGlobal = this.m_chassis.GetVelGlobal();
            if (this.m_chassis.Nxwheels[this.m_WheelCount].m_kRoadPoint.CaculateNextType(velGlobal) == RoadPonit.ROADTYPE.RT_SIDESTEP)
            {
                this.m_kJump.BeginJump(this.m_car.GetVecGlobal(), this.m_WheelCount);
            }
        }
        // The stored forces are cleared so they reflect only what this call applies.
        this.m_vCompressForce[0] = Vector3.zero;
        this.m_vCompressForce[1] = Vector3.zero;
        this.m_vCompressForce[2] = Vector3.zero;
        this.m_vCompressForce[3] = Vector3.zero;
        if (this.m_kJump.CanAdjustPicth())
        {
            switch (this.m_car.VelocityDir)
            {
            case ENMMOTIONDIR.ECMD_FORWARD:
                if (!this.m_chassis.Nxwheels[0].bGrounded || !this.m_chassis.Nxwheels[1].bGrounded)
                {
                    // In forward motion with a front wheel airborne and motion not locked to the z
                    // axis, both front wheels are pushed down by a quarter of the mass (4900), or
                    // by 0.09 of it (1764) when m_state holds its default value.
                    if (this.m_car.LockMotion != ENMLOCKMOTION.ELM_MOVE_ZAXIS)
                    {
                        if (this.m_car.m_state != default(RUNNINGSTATES))
                        {
                            this.m_vCompressForce[0] = this.m_fMass * worldDir * 0.25f;
                            this.m_vCompressForce[1] = this.m_fMass * worldDir * 0.25f;
                            this.m_car.AddForceAtPointGlobal(this.m_vCompressForce[0], this.m_aWheels[0].position, 0.02f);
                            this.m_car.AddForceAtPointGlobal(this.m_vCompressForce[1], this.m_aWheels[1].position, 0.02f);
						}
						else
						{
							this.m_vCompressForce[0] = this.m_fMass * worldDir * 0.09f;
							this.m_vCompressForce[1] = this.m_fMass * worldDir * 0.09f;
							this.m_car.AddForceAtPointGlobal(this.m_vCompressForce[0], this.m_aWheels[0].position, 0.02f);
							this.m_car.AddForceAtPointGlobal(this.m_vCompressForce[1], this.m_aWheels[1].position, 0.02f);
						}
                    }
                }
                // Forward motion always presses each rear wheel with a tenth of the mass (1960),
                // whether or not the front wheels are airborne.
                Vector3 value = this.m_fMass * Vector3.down * 0.1f;
                this.m_car.AddForceAtPointGlobal(value, this.m_aWheels[2].position, 0.02f);
                this.m_car.AddForceAtPointGlobal(value, this.m_aWheels[3].position, 0.02f);
                break;
            // Moving backward with a rear wheel airborne pushes both rear wheels down by a quarter
            // of the mass.
            case ENMMOTIONDIR.ECMD_BACK:
                if (!this.m_chassis.Nxwheels[2].bGrounded || !this.m_chassis.Nxwheels[3].bGrounded)
                {
                    this.m_vCompressForce[2] = this.m_fMass * worldDir * 0.25f;
                    this.m_vCompressForce[3] = this.m_fMass * worldDir * 0.25f;
                    this.m_car.AddForceAtPointGlobal(this.m_vCompressForce[2], this.m_aWheels[2].position, 0.02f);
                    this.m_car.AddForceAtPointGlobal(this.m_vCompressForce[3], this.m_aWheels[3].position, 0.02f);
                }
                break;
            }
        }
        // The simulators update last, after the pitch forces.
        this.UpdateSimulator(fTickTime);
    }
	public void BeginLanding()
	{
		this.m_kLanding.Start();
	}
	public void EndLanding()
	{
		this.m_kLanding.Stop();
		for (int i = 0; i < 4; i++)
		{
			// Stored offsets are taken from each wheel's WheelOffset once landing stops.
			this.m_afWheelOffset[i] = this.m_chassis.Nxwheels[i].WheelOffset;
		}
	}
}
