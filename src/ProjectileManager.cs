/*
 * AddProjectile creates an object named for the projectile at the position, facing along the
 * direction; the mask leaves out layer 2.
 */
using UnityEngine;

public static class ProjectileManager
{
	/// <summary>
	/// Every layer but 2, Ignore Raycast.
	/// </summary>
	public static int projectileLayerMask = ~(1 << 2);

	public static void AddProjectile (string projectile, Vector3 position, Vector3 direction, HitData hitData, GameObject target, GameObject owner)
	{
		GameObject shot = new GameObject (projectile);
		shot.transform.position = position;
		shot.transform.LookAt (position + direction);
	}
}
