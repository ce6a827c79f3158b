/*
 * Holds a turret weapon's asset names, scene object references, audio sources and fire-rate values
 * for two projectile types; with no methods, callers set and read every field directly.
 */
using UnityEngine;

public class MammothTankData {
	/// <summary>
	/// The string fields start empty rather than null, so reading one before it is assigned gives
	/// an empty string.
	/// </summary>
	public string projectile = string.Empty;
	public string muzzleFlash = string.Empty;
	public string sound = string.Empty;
	
	//second projectile
	public string projectile2 = string.Empty;
	public string muzzleFlashImage2 = string.Empty;
	public string sound2 = string.Empty;
	
	public GameObject turret;
	public GameObject barrel;
	public GameObject launcher;
	public GameObject muzzleFlash1;
	public GameObject muzzleFlash2;
	public GameObject muzzleFlash3;
	public GameObject muzzleFlash4;
	public Rigidbody rigidBody;
	public MeshCollider collider;
	
	public AudioSource aimingSound;
	public AudioSource drivingSound;
	
	public float idleToAimRange;
	public float aimSpeed;
	public float aimToFireAngle;
	public float rof;
	public float currentRof;
	public float rof2;
	public float currentRof2;
}
