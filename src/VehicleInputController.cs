using UnityEngine;

/// <summary>
/// Base of the vehicle controllers: the input they read each frame, for the vehicle to act on.
/// </summary>
public class VehicleInputController : MonoBehaviour
{
	public float steerInput, motorInput, speed, horAxis, verAxis;
	public bool horAxisAsBool, verAxisAsBool, drift, use, primaryFire;

	public virtual void Initialize ()
	{
	}

	public virtual void Update ()
	{
	}

	public virtual void Destroy ()
	{
		Destroy (this);
	}
}
