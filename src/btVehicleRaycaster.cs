/*
 * Base raycaster whose castRay is empty and leaves the result untouched; the nested result class
 * carries a world hit point and normal.
 */
#define USE_SIMD

using UnityEngine;


	public class btVehicleRaycaster
	{
		public btVehicleRaycaster()
		{
		}
		
		public virtual void castRay(Vector3 from,Vector3 to, btVehicleRaycasterResult result)
        {
		}

        public class btVehicleRaycasterResult
        {
            public btVehicleRaycasterResult()
            { 
            }

            public Vector3 m_hitPointInWorld;
            public Vector3	m_hitNormalInWorld;
        }
	}
