using UnityEngine;

/// <summary>
/// The engine sound of a car, loud as the throttle while its controller lives.
/// </summary>
public class CarSound : MonoBehaviour
{
	public MammothTankCarData carData;
	public VehicleInputController controller;
	public AudioSource engine;

	public void Initialize (MammothTankCarData carData, VehicleInputController controller)
	{
		this.carData = carData;
		this.controller = controller;
		engine = gameObject.AddComponent<AudioSource> ();
		engine.clip = Resources.Load (carData.soundSet) as AudioClip;
		engine.loop = true;
		engine.volume = 0;
		engine.Play ();
	}

	void Update ()
	{
		engine.volume = Mathf.Abs (controller.motorInput);
	}

	public void Destroy ()
	{
		Destroy (engine);
		Destroy (this);
	}
}
