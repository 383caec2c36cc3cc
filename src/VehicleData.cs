/*
 * Holds a vehicle's tuning values and builds two kinds of lookup data: motor point lists and a
 * table mapping speed to steering angle. Load picks the standard or NPC preset and fills these
 * curves. It then sorts the steering table by speed and records its speed range, which
 * GetInterpolatePointFromCurve uses to clamp a speed and interpolate linearly. The vehicle base
 * constructor copies m_fextremumVelocity and m_fMass and later queries the steering table, so Load
 * must run first for them to see the loaded values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public struct CurvePair
{
    public float fX;
    public float fY;
    public CurvePair(float f0, float f1)
    {
        fX = f0;
        fY = f1;
    }
};

public class VehicleData
{
    public int m_iVehicleType;

    /// <summary>
    /// Divided by each turning radius in the steering loaders and passed to Asin, so it must not
    /// exceed the smallest radius, 3, or the angle becomes NaN.
    /// </summary>
    public float fWheelBase = 1.0f;
    public float b = 0.5f;
    public float c = 0.5f;
    public float inertia = 1500.0f;

    public float fVehicleHeight = 1.0f;
    public float fChassisHeight;
    public float m_fMass = 2000.0f;

    public float fMaxSpeed = 30.0f;                  // (m/s)
    public float fShiftStiffnessFactor = 1.0f;
    public float fShiftMaxSpeed = 30.0f;             // (m/s)
    public float fShiftMinSteer = 0.0f;
    public float fShiftMaxSteer = 0.0f;
    public float fShiftP1Speed = 0.0f;
    public float fShiftP1DownAcc = 0.0f;
    public float fShiftP1UpAcc = 0.0f;
    public float fShiftAutoMotorScale = 1.0f;
    public float fShiftAutoMaxSpeed = 29.0f;         // (m/s)
    public float fShiftAutoMaxSteer = 3.5f;          // (degree)

    public float fShiftAng0 = 0.0f;
    public float fShiftAng1 = 0.0f;
    public float fShiftAng2 = 0.0f;
    public float fShiftAcc0 = 0.0f;
    public float fShiftAcc1 = 0.0f;
    public float fShiftAcc2 = 0.0f;
    public float fSmallTorqueScale = 1.0f;
    public float fBigTorqueScale = 1.0f;
    public float fShiftBoostSpeed0 = 0.0f;
    public float fShiftBoostSpeed1 = 0.0f;
    public float fShiftBoostTime0 = 0.0f;
    public float fShiftBoostTime1 = 0.0f;
    public float fShiftBoostSmallTime = 0.0f;
    public float fShiftBoostBigTime = 0.0f;
    public List<CurvePair> m_lstMotorCurve0 = new List<CurvePair>();
    public List<CurvePair> m_lstMotorCurve1 = new List<CurvePair>();
    
    /// <summary>
    /// Upper speed clamp before Load runs; both steering loaders overwrite it with the table's
    /// highest speed, 30.
    /// </summary>
    public float m_fextremumVelocity = 38f;//瀛︿範鏇茬嚎涓殑鏈€澶ч€熷害
    /// <summary>
    /// Lower speed clamp; both steering loaders overwrite it with the table's lowest speed, 3.
    /// </summary>
    private float m_fminimumVelocity = 3f;

    /// <summary>
    /// One steering-table entry: the steering angle in degrees paired with a speed in the same
    /// units as the clamps above.
    /// </summary>
    public struct Streering
    {
        public float Angle;
        public float Velocity;
        public Streering(float t, float r)
        {
            Angle = t;
            Velocity = r;
        }
    };

    public VehicleData()
    {
    }
  
    /// <summary>
    /// ID -1 selects the standard preset, including mass; any other ID selects the NPC preset and
    /// leaves m_fMass at its current value. Each call appends to the curves without clearing them,
    /// and the result is always true.
    /// </summary>
    public bool Load(int ID)
    {
        if (ID == -1)//standard
        {           
            LoadStandardSteeringConfig();
            LoadStandardMotorConfig();
            LoadMassData();
        }
        else//NPC
        {
            LoadNPCSteeringConfig();
            LoadNPCMotorConfig();
        }
        return true;
    }

    /// <summary>
    /// Holds boxed Streering values, sorted by ascending Velocity once a loader has run; the
    /// interpolation loop relies on that order.
    /// </summary>
    public ArrayList m_kSteeringCurve = new ArrayList();

    private void LoadMassData()
    {
        m_fMass = 2000.0f;
    }

    private void LoadStandardSteeringConfig()
    {     
        // The angle is asin(wheelBase / radius), converted from radians to degrees. With
        // fWheelBase 1, radius 3 gives asin(0.333) = 0.3398 rad, about 19.47 degrees, at speed 3.
        // Radii 12, 20 and 25 give about 4.78, 2.87 and 2.29 degrees at speeds 15, 18 and 30.
        float angl = Mathf.Asin(fWheelBase / 3);        //弧度转角度
        angl = angl * 57.2957f;

        Streering t = new Streering(angl, 3);
        m_kSteeringCurve.Add(t);

        angl = Mathf.Asin(fWheelBase / 12);
        angl = angl * 57.2957f;

        Streering t2 = new Streering(angl, 15);
        m_kSteeringCurve.Add(t2);

        angl = Mathf.Asin(fWheelBase / 20);
        angl = angl * 57.2957f;

        Streering t3 = new Streering(angl, 18);
        m_kSteeringCurve.Add(t3);

        angl = Mathf.Asin(fWheelBase / 25);
        angl = angl * 57.2957f;

        Streering t4 = new Streering(angl, 30);
        m_kSteeringCurve.Add(t4);
        // sorting by veloccity ascending;
        CurveCompare curveComper = new CurveCompare();
        // Sorting makes index 0 the slowest point and the last index the fastest, which the two
        // range reads below depend on.
        m_kSteeringCurve.Sort(curveComper);

        m_fminimumVelocity = ((Streering)m_kSteeringCurve[0]).Velocity;
        // This replaces the default 38 with 30, the value the vehicle constructor copies into
        // fLimitSpeed.
        m_fextremumVelocity = ((Streering)m_kSteeringCurve[m_kSteeringCurve.Count-1]).Velocity;
    }
  
    /// <summary>
    /// The second list is the same in both presets, while this standard first list reaches higher
    /// fY values, up to 5000, than the NPC one, which stops at 4000.
    /// </summary>
    private void LoadStandardMotorConfig()
    {        
        CurvePair fp1 = new CurvePair(1600, 1000);
        m_lstMotorCurve0.Add(fp1);
      
        CurvePair fp2 = new CurvePair(867.5f, 2300);
        m_lstMotorCurve0.Add(fp2);

        CurvePair fp3 = new CurvePair(600, 3000);
        m_lstMotorCurve0.Add(fp3);

        CurvePair fp4 = new CurvePair(500, 4000);
        m_lstMotorCurve0.Add(fp4);

        CurvePair fp5 = new CurvePair(350, 4300);
        m_lstMotorCurve0.Add(fp5);

        CurvePair fp6 = new CurvePair(150, 5000);
        m_lstMotorCurve0.Add(fp6);

        CurvePair fp7 = new CurvePair(1600, 200);
        m_lstMotorCurve1.Add(fp7);

        CurvePair fp8 = new CurvePair(1200, 700);
        m_lstMotorCurve1.Add(fp8);

        CurvePair fp9 = new CurvePair(200, 1200);
        m_lstMotorCurve1.Add(fp9);

        CurvePair fp10 = new CurvePair(10, 2000);
        m_lstMotorCurve1.Add(fp10);        
    }

    /// <summary>
    /// Builds the same four-point table as the standard loader, so both presets give equal angles
    /// for the same fWheelBase.
    /// </summary>
    private void LoadNPCSteeringConfig()
    {
        float fDegree1 = Mathf.Asin(fWheelBase / 3);        //弧度转角度  
        fDegree1 = fDegree1 * 57.2957f;

        Streering t = new Streering(fDegree1, 3);  
        m_kSteeringCurve.Add(t);

        float fDegree2 = Mathf.Asin(fWheelBase / 12f);
        fDegree2 = fDegree2 * 57.2957f;

        Streering t2 = new Streering(fDegree2, 15);
        m_kSteeringCurve.Add(t2);

        float fDegree3 = Mathf.Asin(fWheelBase / 20f);
        fDegree3 = fDegree3 * 57.2957f;

        Streering t3 = new Streering(fDegree3, 18);
        m_kSteeringCurve.Add(t3);

        float fDegree4 = Mathf.Asin(fWheelBase / 25f);
        fDegree4 = fDegree4 * 57.2957f;

        Streering t4 = new Streering(fDegree4, 30);
        m_kSteeringCurve.Add(t4);
        // sorting by veloccity ascending;
        CurveCompare curveComper = new CurveCompare();
        m_kSteeringCurve.Sort(curveComper);

        m_fminimumVelocity = ((Streering)m_kSteeringCurve[0]).Velocity;
        m_fextremumVelocity = ((Streering)m_kSteeringCurve[m_kSteeringCurve.Count - 1]).Velocity;
    }

    /// <summary>
    /// Differs from the standard motor curve only from the third point of the first list onward.
    /// </summary>
    private void LoadNPCMotorConfig()
    {
        CurvePair fp1 = new CurvePair(1600, 1000);
        m_lstMotorCurve0.Add(fp1);

        CurvePair fp2 = new CurvePair(867.5f, 2300);
        m_lstMotorCurve0.Add(fp2);

        CurvePair fp3 = new CurvePair(600, 2700);
        m_lstMotorCurve0.Add(fp3);

        CurvePair fp4 = new CurvePair(350, 3200);
        m_lstMotorCurve0.Add(fp4);

        CurvePair fp5 = new CurvePair(250, 3500);
        m_lstMotorCurve0.Add(fp5);

        CurvePair fp6 = new CurvePair(100, 4000);
        m_lstMotorCurve0.Add(fp6);

        CurvePair fp7 = new CurvePair(1600, 200);
        m_lstMotorCurve1.Add(fp7);

        CurvePair fp8 = new CurvePair(1200, 700);
        m_lstMotorCurve1.Add(fp8);

        CurvePair fp9 = new CurvePair(200, 1200);
        m_lstMotorCurve1.Add(fp9);

        CurvePair fp10 = new CurvePair(10, 2000);
        m_lstMotorCurve1.Add(fp10);
    }

    /// <summary>
    /// 比较曲线速度值
    /// </summary>
    private class CurveCompare : IComparer
    {
        public CurveCompare()
        {
        }
        /// <summary>
        /// Orders by Velocity through the sign of the difference, so equal speeds compare as 0.
        /// </summary>
        public int Compare(object x, object y)
        {
            float v = ((Streering)x).Velocity - ((Streering)y).Velocity;
            if (v < 0)
            {
                return -1;
            }
            else if (v > 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Returns the steering angle in degrees for a speed by clamping the speed into the table's
    /// range and interpolating linearly between the two neighbouring points. The table must be
    /// loaded and non-empty, since index 0 is read unconditionally.
    /// </summary>
    public float GetInterpolatePointFromCurve(float fVelocity)
    {
        // Because of the clamping, speeds below 3 return the first angle and speeds above 30
        // return the last.
        if (fVelocity < m_fminimumVelocity)
        {
            fVelocity = m_fminimumVelocity;
        }
        if (fVelocity > m_fextremumVelocity)
        {
            fVelocity = m_fextremumVelocity;
        }
        
        float fVelocityLeft = 0;
        float fAngelLeft = 0;
        float fVelocityRight = 0;
        float fAngelRight = 0;
        float fResult = 0;
        int idx = 0;
        
        float fValueTobeLeft = fVelocity;

        Streering s = (Streering)m_kSteeringCurve[0];
        if (fVelocity < s.Velocity)//小于范围的用最小的齿轮
        {
            fResult = s.Angle;
        }
        else
        {
            // Walks adjacent pairs (i, i+1) and stops at the first pair whose right-hand speed
            // reaches the requested speed.
            for (int i = 0; i < m_kSteeringCurve.Count; i++)
            {
                idx++;
                if (idx < m_kSteeringCurve.Count)
                {
                    Streering _r = (Streering)m_kSteeringCurve[idx];
                    if (_r.Velocity >= fVelocity)
                    {
                        Streering _l = (Streering)m_kSteeringCurve[i];
                        fVelocityLeft = _l.Velocity;
                        fAngelLeft = _l.Angle;
                        fVelocityRight = _r.Velocity;
                        fAngelRight = _r.Angle;

                        // Example with fWheelBase 1: speed 16.5 falls between (15, 4.78) and (18,
                        // 2.87), giving 4.78 + 1.5 × (2.87 − 4.78) / 3 ≈ 3.82 degrees.
                        fResult = fAngelLeft + (fValueTobeLeft - fVelocityLeft) * (fAngelRight - fAngelLeft) / (fVelocityRight - fVelocityLeft);
                        break;
                    }
                }
                else
                {
                    // Reached only when no later point exists, as with a one-point table, where
                    // that single angle is returned.
                    Streering _l = (Streering)m_kSteeringCurve[i];
                    fResult = _l.Angle;
                    break;
                }
            }
        }

        return fResult;
    }
    /// <summary>
    /// Returns 1 below 25 and grows linearly above it, so 30 gives 1.2; the two branches meet at
    /// 25.
    /// </summary>
    public float GetMotorFactor(float fV)
    {
        float fFactor = 1.0f;
        if (fV < 25)
        {
            fFactor = 1.0f;
        }
        else
        {
            fFactor = fV / 25f;
        }

        return fFactor;
    }
}
