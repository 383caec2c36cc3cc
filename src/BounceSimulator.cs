/*
 * Moves a car after a collision as a fading bounce. Begin records the push direction, the car's
 * current velocity and a starting push speed K that falls by a third of its initial value each
 * second. Each Update advances the position from K along the push direction, the stored velocity
 * and a fixed downward term, then casts rays down from the four wheel positions. When any tire
 * would sink into the ground, it lifts and grounds the car, switches back to ground running and
 * restores the stored velocity.
 */
using UnityEngine;

//碰撞回弹
public class BounceSimulator : ISimulator
{
    btVehicleBase m_car;
    float m_fDistanceToMove;
    Vector3 m_vMoveDir;
    Vector3 m_vVec;

    float K;
    float acceleration;

    public BounceSimulator(btVehicleBase car)
    {
        m_car = car;
    }
    public void Begin(float fV, Vector3 Dir, VehicleCollisionSide eside)
    {
        m_vMoveDir = Dir;

        m_vVec = m_car.GetVecGlobal();

        K = fV;
        // K reaches zero after three seconds, e.g. fV 6 gives -2 per second; after that it turns
        // negative and pushes the other way.
        acceleration = - fV / 3f;
    }

    public override void Update(float fTickTime)
    {
        // While the height map is not valid, the car is left where it is.
        if (!HeightMapManager.Instance.bValidate)
        {
            return;
        }

        NiLog.Log("BounceSimulator: Update");
        
        //move m_car
        K = K + acceleration * fTickTime;
        Vector3 vPos = m_car.GetPosition();
        // Example with tick 0.1, K 6, unit direction d and velocity v: the step is 0.6·d + 0.1·v +
        // 0.98 down.
        vPos += K * fTickTime * m_vMoveDir + fTickTime * m_vVec + 9.8f * Vector3.down * fTickTime;
        
		Vector3 vMove = vPos;
		//try to back to ground
        Vector3 fl = m_car.GetwheelsPosition(BodyComponent.FRONT_INDEX);
        Vector3 fr = m_car.GetwheelsPosition(BodyComponent.RIGHT_INDEX);
        Vector3 bl = m_car.GetwheelsPosition(BodyComponent.LEFT_INDEX);
        Vector3 br = m_car.GetwheelsPosition(BodyComponent.BACK_INDEX);

	    Vector3 gravity = -m_car.GetUpGlobal();
		// Each ray starts 10 units above its wheel along the car's up axis and is cast up to 30
		// units along the car's down axis.
		Vector3 offsetgravity = -gravity*10.0f;	    

	    Vector3 tempHitPosFL;
	    Vector3 normalFL;
	    Vector3 PosToCollisionFL = fl + offsetgravity;
        CollisionLayer.Instance.RaycastDistancetoGround(PosToCollisionFL, gravity, 30.0f, out normalFL, out tempHitPosFL);
	    
	    Vector3 tempHitPosFR;
	    Vector3 normalFR;
	    Vector3 PosToCollisionFR = fr + offsetgravity;
	    CollisionLayer.Instance.RaycastDistancetoGround(PosToCollisionFR, gravity, 30.0f, out normalFR, out tempHitPosFR);
	
	    Vector3 tempHitPosBL;
	    Vector3 normalBL;
	    Vector3 PosToCollisionBL = bl + offsetgravity;
	    CollisionLayer.Instance.RaycastDistancetoGround(PosToCollisionBL, gravity, 30.0f, out normalBL, out tempHitPosBL);
	
	    Vector3 tempHitPosBR;
	    Vector3 normalBR;
	    Vector3 PosToCollisionBR = br + offsetgravity;
	    CollisionLayer.Instance.RaycastDistancetoGround(PosToCollisionBR, gravity, 30.0f, out normalBR, out tempHitPosBR);
	
	    //propossed width of wheel
	    float fflfr = (fl - tempHitPosFL).magnitude - m_car.fFrontTireRadius;
	    float freb = (fr - tempHitPosFR).magnitude - m_car.fFrontTireRadius;
	    float bflf = (bl - tempHitPosBL).magnitude - m_car.fRearTireRadius;
	    float brbr = (br - tempHitPosBR).magnitude - m_car.fRearTireRadius;
	    float minDisToGround = Mathf.Min(fflfr, freb);
	    minDisToGround = Mathf.Min(minDisToGround, bflf);
	    minDisToGround = Mathf.Min(minDisToGround, brbr);
	    if (minDisToGround < 0)
	    {
	    	// Lifts the computed position by the car's up vector before grounding, and this bounce
	    	// step ends here.
	    	vMove += -1*gravity;
			m_car.SetPosition(vMove);
			m_car.MoveToGround(vMove);
			m_car.ChangeVehicleRunningMode(RUNNING_MDOE.RM_GROUNDRUNING, null);
			m_car.SetVecGlobal(m_vVec);
			return;
	    }
	    
        m_car.SetPosition(vPos);
    }

    public override void OnDrawGizmos()
    {
        Vector3 pos = m_car.GetPosition();
        Gizmos.color = Color.gray;
        Gizmos.DrawRay(pos, m_vMoveDir);
    }
}
