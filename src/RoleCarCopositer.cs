/*
 * Seats a role in a car by parenting it to the car's "seat" child, then registers it with the
 * car's Car component when one is present.
 */
using UnityEngine;

public class RoleCarCopositer
{
	public RoleCarCopositer(Role role, GameObject car, bool isHero)
	{
		if( role!=null && null != car )
		{
			role.Parent = Utility.FindChildTranform(car.transform, "seat");
			
			Car comp = car.GetComponent<Car>();
			if(null != comp)
			{
				comp.PushRole(role);
				comp.ResetComputeRender();
			}
		}
	}
}
