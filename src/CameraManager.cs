using UnityEngine;

/// <summary>
/// On the scene's camera, which registers itself as the active one.
/// </summary>
public class CameraManager : MonoBehaviour
{
	public static GameObject activeCamera;
	public static CameraData activeCameraData;
	public CameraData cameraData = new CameraData ();

	void Awake ()
	{
		activeCamera = gameObject;
		activeCameraData = cameraData;
	}
}
