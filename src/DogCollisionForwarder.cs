/*
 * Passes fast car collisions on this object to the DogBehaviour on it or on an ancestor, so
 * colliders on child objects can trigger the dog's hit handling.
 */
using GameNetwork;
using Misc;
using RaceTrack;
using UnityEngine;

public class DogCollisionForwarder : MonoBehaviour
{
	private DogBehaviour monsterComponent;
	
	public DogBehaviour MonsterComponent
	{
		get {
			if (this.monsterComponent == null)
			{
				// Walks up the parent chain. If nothing is found the cache stays null, and the
				// search runs again on the next access.
				for (Transform obj = this.transform; obj != null; obj = obj.parent)
				{
					DogBehaviour component = obj.GetComponent<DogBehaviour>();
					if (component != null)
					{
						this.monsterComponent = component;
						break;
					}
				}
			}
			
			return this.monsterComponent;
		}
	}
	
	protected void OnCollisionEnter(Collision collision)
	{
		if (collision.relativeVelocity.magnitude > DogBehaviour.BackFlipSpeedThreshold)
		{
			Car car = CarUtil.FindCarInCollision(collision.collider);
			{
				if (null != car)
				{
					// Clients pass on only cars with isHero set, while servers and standalone
					// games pass on every car.
					if (!NetworkManager.Instance.IsClient
						|| car.isHero)
					{
						this.MonsterComponent.OnCollision(car);
					}
				}
			}
		}
	}
}
