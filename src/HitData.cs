/*
 * Holds one game object, passed along with each projectile added.
 */
using UnityEngine;

public class HitData
{
	public GameObject gameObject;
}
