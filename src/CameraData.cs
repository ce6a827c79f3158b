/// <summary>
/// Holds the shake intensity that Program's Show prints for the active camera.
/// </summary>
[System.Serializable]
public class CameraData
{
	public float shakeIntensity;
}
