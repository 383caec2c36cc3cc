/*
 * Acts as a bouncing trigger: when a collider enters, the Car on that collider's grandparent
 * receives this object's horizontal and vertical speeds and damping values through BounceCar.
 */
using UnityEngine;

public class BouceUp : MonoBehaviour
{ 
	public float m_HorizonSpeed;
	public float m_VeticalSpeed;
	public float m_HorizonDampingCoefficient = 2.0f;
	public float m_VeticalDampingCoefficient = 2.0f;
	public float m_VeticalDampingCoefficient_Down=1.8f;
	
	// Use this for initialization
	void Start ()
	{
		// Its own rigidbody lets trigger events fire against this object; without gravity and with
		// a huge mass, collisions hardly move it.
		Rigidbody body = gameObject.AddComponent<Rigidbody>();
		body.mass = 1000000000;
		body.useGravity = false;
		body.isKinematic = false;
	}

	// Runs when other collider enters the trigger
	void OnTriggerEnter(Collider other)
	{
		Car theCar=null;
		
		if (null != other.transform.parent
			&& null != other.transform.parent.parent)
	        if ( null != ( theCar = other.transform.parent.parent.gameObject.GetComponent<Car>() ))
	        {
	        	theCar.BounceCar(m_HorizonSpeed, m_HorizonDampingCoefficient, m_VeticalSpeed,m_VeticalDampingCoefficient,m_VeticalDampingCoefficient_Down);
	        }
	}
}
