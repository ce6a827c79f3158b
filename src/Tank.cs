using UnityEngine;

public class Tank : MonoBehaviour
{
	public MammothTankData tankData = new MammothTankData ();
	public VehicleInputController controller;
	/// <summary>
	/// The body; its renderer's bounds tell aiming which hits are the tank itself.
	/// </summary>
	public GameObject vehicle;

	public void EnterVehicle ()
	{
		controller = gameObject.AddComponent<TankUserController> ();
		controller.Initialize ();
		PlayerPrefs.SetInt ("EnterVehicle", 1);
	}

	public void ExitVehicle ()
	{
		controller.Destroy ();
		controller = null;
	}
}
