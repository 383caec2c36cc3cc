/*
 * A lazily created singleton whose one method builds a RoleCarCopositer, returning null when the
 * role or the car is missing.
 */
using UnityEngine;

public class RoleCarCompositerFactory
{
	private RoleCarCompositerFactory(){}
	private static RoleCarCompositerFactory instance;
	public static RoleCarCompositerFactory Instance {
		get {
			if (instance == null) {
				instance = new RoleCarCompositerFactory();
			}
			return instance;
		}
	}
	
	public RoleCarCopositer CreateCompositer(Role role, GameObject car, bool isHero)
	{
		if (role != null && null != car )
		{
			return new RoleCarCopositer(role, car, isHero);
		}
		
		return null;
	}
}
