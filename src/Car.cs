/*
 * EnterVehicle adds and initializes a CarUserController and sets pref EnterVehicle to 1;
 * ExitVehicle destroys it and clears the field.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
	public MammothTankCarData carData = new MammothTankCarData ();
	public VehicleInputController controller;

	public void EnterVehicle ()
	{
		controller = gameObject.AddComponent<CarUserController> ();
		controller.Initialize ();
		PlayerPrefs.SetInt ("EnterVehicle", 1);
	}

	public void ExitVehicle ()
	{
		controller.Destroy ();
		controller = null;
	}
}
