/*
 * Turns an engine speed into a drive force by linear interpolation over two torque curves loaded
 * from VehicleData: one for forward or held throttle and one for reverse. LoadConfig copies both
 * curves into lists sorted by RPM with CurveCompare, and takes the forward curve's first and last
 * RPM as the allowed range. Each GetMotorForce call reads the direction flags, stores the new
 * state and RPM, clamps the RPM, interpolates on the matching curve and scales the result by a
 * public coefficient. State, RPM and force stay in fields between calls, so a held throttle reuses
 * the previous RPM.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Motor testing.
/// </summary>
public class MotorControl
{
    private struct TorqueRPM
    {
        public TorqueRPM(float t,float r)
        {
            Torque = t;
            RPM = r;
        }
        public float Torque;
        public float RPM;
    }

    private class CurveCompare : IComparer
    {
        public CurveCompare(){}
        /// <summary>
        /// Orders points by RPM, ascending. It compares the sign of the difference instead of
        /// casting the difference to int, so a gap such as 0.5 RPM is not truncated to zero and
        /// treated as equal.
        /// </summary>
        public int Compare(System.Object x,System.Object y)
        {
            float delta = ((TorqueRPM)x).RPM - ((TorqueRPM)y).RPM;
            if (delta < 0)
                return -1;
            else if (delta > 0)
                return 1;
            return 0;
        }
    }




    private ACCELSTATE m_state;
    enum ACCELSTATE
    {
        ACC_NONE = -1,
        ACC_FORWARD,
        ACC_BACKWORD,
        ACC_KEEP,
    }


	private System.Collections.ArrayList kCurve0 = new System.Collections.ArrayList();
	private System.Collections.ArrayList kCurve1 = new System.Collections.ArrayList();
  

    
    //提供外部控制调节性能的系数
    public float fAccelCoefficient = 1;       //加速系数
    public float fDecAccelCoefficient = 1;    //减速系数
    private float m_fRPM;               //当前转速
    private float m_fMotorForce;		//发动机的当前扭矩力
    private float m_fextremumRPM = 6000;
    private float m_fminimumRPM = 1000;
	public MotorControl(VehicleData kData)
	{
        //设置初始状态，以及模拟发动机的当前转速
        m_state = ACCELSTATE.ACC_NONE;
        LoadConfig(kData.m_lstMotorCurve0, kData.m_lstMotorCurve1);
        m_fRPM = 1000;
        m_fMotorForce = GetInterpolatePointFromCurve(m_fRPM);
	}

    /// <summary>
    /// Each CurvePair maps fX to Torque and fY to RPM. Both lists must be non-empty, because
    /// indexing element 0 of an empty list throws. After sorting, the forward curve's lowest and
    /// highest RPM replace the 1000 and 6000 defaults; for example, points at 800, 3000 and 7000
    /// RPM give the range 800 to 7000.
    /// </summary>
    private void LoadConfig(System.Collections.Generic.List<CurvePair> kCP0, System.Collections.Generic.List<CurvePair> kCP1)
    {
		foreach( CurvePair tempCurvePair in kCP0 )
		{
			TorqueRPM kTorqueRPM = new TorqueRPM(tempCurvePair.fX, tempCurvePair.fY);
			kCurve0.Add(kTorqueRPM);
		}
		CurveCompare kCC = new CurveCompare();
		kCurve0.Sort(kCC);
		m_fminimumRPM = ((TorqueRPM)kCurve0[0]).RPM;
		m_fextremumRPM = ((TorqueRPM)kCurve0[kCurve0.Count-1]).RPM;
		foreach( CurvePair tempCurvePair in kCP1 )
		{
			TorqueRPM kTorqueRPM = new TorqueRPM(tempCurvePair.fX, tempCurvePair.fY);
			kCurve1.Add(kTorqueRPM);
		}
        kCurve1.Sort(kCC);
	}

    /// <summary>
    /// Below the first point, the first torque is returned unchanged. Otherwise the loop finds the
    /// first pair of neighbours whose upper RPM reaches fRpm and interpolates between them; for
    /// example, points (1000 RPM, 100) and (2000 RPM, 200) at 1500 RPM give 100 + 500 × 100 / 1000
    /// = 150. Above the last point no pair matches, so the final pass returns the last torque.
    /// </summary>
    float GetInterpolatePointFromCurve(float fRpm)
    {
        float fRPM1 = 0;
        float fTorque1 = 0;
        float fRPM2 = 0;
        float fTorque2 = 0;
        float fRPMReal = fRpm;    //当前（实时）rpm
        
        float fMotorForce = 0;    //当前扭矩

        int i = 0;
        TorqueRPM kTR = (TorqueRPM)kCurve0[0];
        if (fRpm < kTR.RPM)
            fMotorForce = kTR.Torque;
        else
        {
            for (i=0; i<kCurve0.Count; i++)
            {
                int j = i;
                j++;
                if (j < kCurve0.Count)
                {
                    TorqueRPM  temp = (TorqueRPM)kCurve0[j];
                    if(temp.RPM >= fRpm )
                    {
                        TorqueRPM tempO = (TorqueRPM)kCurve0[i];
                        fRPM1 = tempO.RPM; fTorque1 = tempO.Torque;
                        fRPM2 = temp.RPM; fTorque2 = temp.Torque;
                        fMotorForce = (fTorque1 + (fRPMReal - fRPM1) * (fTorque2 - fTorque1) / (fRPM2 - fRPM1));
                        break;
                    }
                }
                else
                {
                    fMotorForce = ((TorqueRPM)kCurve0[i]).Torque;
                }
            }
        }
        return fMotorForce;
    }

    /// <summary>
    /// Same lookup as GetInterpolatePointFromCurve, but over the reverse curve.
    /// </summary>
    float GetInterpolatePointFromCurve1(float fRpm)
    {
        float fRPM1 = 0;
        float fTorque1 = 0;
        float fRPM2 = 0;
        float fTorque2 = 0;
        float fRPMReal = fRpm;    //当前（实时）rpm

        float fMotorForce = 0;    //当前扭矩

        int i = 0;
        TorqueRPM kTR = (TorqueRPM)kCurve1[0];
        if (fRpm < kTR.RPM)
            fMotorForce = kTR.Torque;
        else
        {
            for (i = 0; i < kCurve1.Count; i++)
            {
                int j = i;
                j++;
                if (j < kCurve1.Count)
                {
                    TorqueRPM temp = (TorqueRPM)kCurve1[j];
                    if (temp.RPM >= fRpm)
                    {
                        TorqueRPM tempO = (TorqueRPM)kCurve1[i];
                        fRPM1 = tempO.RPM; fTorque1 = tempO.Torque;
                        fRPM2 = temp.RPM; fTorque2 = temp.Torque;
                        fMotorForce = (fTorque1 + (fRPMReal - fRPM1) * (fTorque2 - fTorque1) / (fRPM2 - fRPM1));
                        break;
                    }
                }
                else
                {
                    fMotorForce = ((TorqueRPM)kCurve1[i]).Torque;
                }
            }
        }
        return fMotorForce;
    }
	
	

	    /// <summary>
	    /// 获得马达的当前力
	    /// </summary>
        public float GetMotorForce(float fRPM, float fSteering, ENMMOTIONDIR AccelDir, int nUseAccelItemStatus)
        {
            // Flags are tested in order, so forward wins over back, and back wins over keep, when
            // several bits are set.
            if ((AccelDir & ENMMOTIONDIR.ECMD_FORWARD) == ENMMOTIONDIR.ECMD_FORWARD)
            {
                m_state = ACCELSTATE.ACC_FORWARD;
                m_fRPM = fRPM;
            }
            else if ((AccelDir & ENMMOTIONDIR.ECMD_BACK) == ENMMOTIONDIR.ECMD_BACK)
            {
                m_state = ACCELSTATE.ACC_BACKWORD;
                m_fRPM = fRPM;
            }
            else if ((AccelDir & ENMMOTIONDIR.ECMD_KEEPCURRENT) == ENMMOTIONDIR.ECMD_KEEPCURRENT)
            {
                // Keep does not take the new RPM; the force comes from the RPM stored by the last
                // forward or back call.
                m_state = ACCELSTATE.ACC_KEEP;
            }
            else
            {
                m_state = ACCELSTATE.ACC_NONE;
            }

            switch (m_state)
            {

                case ACCELSTATE.ACC_FORWARD:
                case ACCELSTATE.ACC_KEEP:
                    {
                        // Clamping writes back into m_fRPM, so the stored speed stays within the
                        // forward curve's range and the interpolation's above-range branch is not
                        // reached here.
                        if (m_fRPM < m_fminimumRPM) m_fRPM = m_fminimumRPM;
                        if (m_fRPM > m_fextremumRPM) m_fRPM = m_fextremumRPM;				
                        m_fMotorForce = GetInterpolatePointFromCurve(m_fRPM) * fAccelCoefficient;
                    }
                    break;
                case ACCELSTATE.ACC_BACKWORD:
                    {
                        // Reverse uses a fixed window of 200 to 2000 RPM rather than the reverse
                        // curve's own range; outside the curve's points, the interpolation returns
                        // the nearest end torque.
                        if (m_fRPM < 200.0f) m_fRPM = 200.0f;
                        if (m_fRPM > 2000.0f) m_fRPM = 2000.0f;                       
                        m_fMotorForce = GetInterpolatePointFromCurve1(m_fRPM) * fDecAccelCoefficient;
                    }
                    break;
                default:
                    {
                        // With no direction flag the force drops to zero, but m_fRPM keeps its
                        // last value.
                        m_fMotorForce = 0.0f;
                    }
                    break;
            }

            return m_fMotorForce;
        }

}
