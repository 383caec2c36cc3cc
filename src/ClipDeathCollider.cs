/*
 * Turns its object into a trigger zone that sends a message to any car whose collider enters it.
 * The message is either a resurrection or a lost-fuel message, chosen by m_ClipDeath, and carries
 * the car's position. Start must run first so the object has the body that trigger events need.
 */
using UnityEngine;

public class ClipDeathCollider : MonoBehaviour
{

    public bool m_ClipDeath = false;

    void Start()
    {
        // Unity raises trigger events only when one of the two colliders has a Rigidbody. The huge
        // mass and the lack of gravity keep this body from being pushed or falling.
        Rigidbody rigidbody1 = gameObject.AddComponent<Rigidbody>();
        rigidbody1.mass = 1000000000f;
        rigidbody1.useGravity = false;
        rigidbody1.isKinematic = false;
    }


    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        Car car = Misc.CarUtil.FindCarInCollision(other);

		if (   null != car)
        {
            if (other.gameObject.layer == 19)
            {
                return;//RectOBstacle
            }

            if (other.gameObject.layer == 24)
            {
                return; //Cell
            }

            // The same payload goes with either message. It is passed by ref, so handlers may
            // replace it.
            ABMessageData data = new COM_DATA();
            ((COM_DATA)data).iValue = (int)BuffEffect.SPACE_TRANSPORT_COOLING_ON;
            ((COM_DATA)data).vValue = car.GetPosition();

            if (m_ClipDeath)
            {
                CTMessagePipeline.sendMessage(car, MSGConstant.START_RESURRECTION, ref data);
            }
            else
            {
                CTMessagePipeline.sendMessage(car, MSGConstant.START_LOST_FUEL, ref data);
            }
               
        }
    }

}
