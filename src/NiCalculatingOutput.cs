using UnityEngine;

public class NiCalculatingOutput : NiMetricsOutputModule
{
    public enum MetricsFunction
    {
        FUNC_MIN = 0,
        FUNC_MAX = 1,
        FUNC_SUM = 2,
        FUNC_SUM_PER_FRAME = 3,
        FUNC_MEAN = 4,
        FUNC_COUNT = 5,
        /// <summary>
        /// NUM_FUNCS counts the functions and is not a real query. GetValue returns 0 for it.
        /// </summary>
        NUM_FUNCS = 6
    }

    public NiCalculatingOutput()
    {
    }

    /// <summary>
    /// Accumulates samples between StoreCurrent calls. GetValue reports only the values saved by
    /// the last StoreCurrent.
    /// </summary>
    private class MetricContainer
    {
        // Name as passed in by the user
        private char[] m_pcName;

        // Accumulators for all of the accumulating variables
        private float m_fCurrentSum;
        private int m_uiSamples;

        // Absolute min and max
        private float m_fCurrentMin;
        private float m_fCurrentMax;

        // The following values are the values which are stored at 
        // the end of the frame and represent the true state of all 
        // of the measured parameters. This class is configured
        // to be able to provide all the values when the debugger
        // asks for them - they represent all of the possible 
        // calculations it can peform on the timer values (except for
        // variance at this point because that requires another
        // accumulator).
        private float m_fStoredMin;
        private float m_fStoredMax;
        private float m_fStoredSum;
        private float m_fStoredFSum;
        private float m_fStoredMean;
        private float m_fStoredCount;

        //--------------------------------------------------------------------------------------------
        public MetricContainer(char[] pcName)
        {
            m_pcName = pcName;

            // Initialize the current accumulators
            m_fCurrentSum = 0;
            m_uiSamples = 0;
            m_fCurrentMin = 0;
            m_fCurrentMax = 0;

            // The stored values don't need to be initialized because
            // we can't query them yet. They'll get filled in first.
            m_fStoredMin = 0;
            m_fStoredMax = 0;
            m_fStoredSum = 0;
            m_fStoredMean = 0;
            m_fStoredCount = 0;
        }
        //--------------------------------------------------------------------------------------------
        public float GetValue(MetricsFunction eFunc)
        {
            switch (eFunc)
            {
                case MetricsFunction.FUNC_MIN:
                    return m_fStoredMin;
                case MetricsFunction.FUNC_MAX:
                    return m_fStoredMax;
                case MetricsFunction.FUNC_SUM:
                    return m_fStoredSum;
                case MetricsFunction.FUNC_SUM_PER_FRAME:
                    return m_fStoredFSum;
                case MetricsFunction.FUNC_MEAN:
                    return m_fStoredMean;
                case MetricsFunction.FUNC_COUNT:
                    return m_fStoredCount;
                default:
                    return 0.0f;
            }
        }
        //--------------------------------------------------------------------------------------------
        public char[] GetName()
        {
            return m_pcName;
        }
        //--------------------------------------------------------------------------------------------
        public void AddValue(float fValue)
        {
            // The first sample after a store seeds min, max and sum, replacing the zeros that
            // StoreCurrent leaves in them.
            if (m_uiSamples == 0)
            {
                m_fCurrentMin = m_fCurrentMax = m_fCurrentSum = fValue;
            }
            else
            {
                m_fCurrentSum += fValue;
                m_fCurrentMax = (fValue > m_fCurrentMax ? fValue : m_fCurrentMax);
                m_fCurrentMin = (fValue < m_fCurrentMin ? fValue : m_fCurrentMin);
            }
            m_uiSamples++;
        }
        //--------------------------------------------------------------------------------------------
        public void StoreCurrent(int uiFramePeriod)
        {
            m_fStoredSum = m_fCurrentSum;
            m_fStoredMin = m_fCurrentMin;
            m_fStoredMax = m_fCurrentMax;
            m_fStoredCount = m_uiSamples;
            // uiFramePeriod must be non-zero, since float division by zero gives infinity or NaN
            // rather than an exception. Example: samples 2, 4 and 6 over a period of 2 store sum
            // 12, min 2, max 6, count 3, per-frame sum 6 and mean 4.
            m_fStoredFSum = m_fCurrentSum / uiFramePeriod;
            // The mean is 0 when no samples arrived.
            m_fStoredMean = ((m_uiSamples > 0) ? m_fStoredSum / m_fStoredCount : 0.0f);

            // Clear the accumulators
            m_uiSamples = 0;
            m_fCurrentMin = m_fCurrentMax = m_fCurrentSum = 0;
        }
    }
}
