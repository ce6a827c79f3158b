public static class VehicleManager
{
	/// <summary>
	/// The user layer that vehicles are on.
	/// </summary>
	public static int vehicleLayer = 8;
}
