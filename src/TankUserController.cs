/*
 * Turns player input into driving, turret turning, barrel aiming and firing for a tank, by writing
 * the input fields of its base controller. While the stored "EnterVehicle" flag is 1, Update lays
 * out touch pads from the screen size each frame and reads touches on them into motorInput and
 * steerInput, and OnGUI draws matching buttons, one of which leaves the vehicle. Unless Data.pause
 * is set, Update then runs UserInput, which reads controls and paces shots, and Aim, which points
 * the barrel where the camera looks. Initialize has to run before Update, because UserInput, Aim
 * and Fire read the tank and tankData it caches.
 */
using UnityEngine;

public class TankUserController : VehicleInputController
{
	private Tank tank;
	private MammothTankData tankData;
	public GUITexture shootTexture;
	public GUITexture UPTexture;
	public GUITexture DownTexture;
	public GUITexture LeftTexture;
	public GUITexture RightTexture;
	/// <summary>
	/// Turret yaw in degrees for the current frame, filled from the claimed drag in
	/// JoystickRotation.
	/// </summary>
	public float rightHorizontalInput;
	public float rightVerticalInput;
	private GUISkin myskin;
	/// <summary>
	/// fingerId of the touch that owns turret dragging, stored as text; empty means no owner, and
	/// TryParse then fails, so the drag and release checks do nothing.
	/// </summary>
	private string rightFingerID = string.Empty;

	
	/// <summary>
	/// Each name must match a scene object, or GetComponent is called on null and throws.
	/// </summary>
	void Awake ()
	{
		shootTexture = GameObject.Find ("shoot").GetComponent<GUITexture>();
		UPTexture = GameObject.Find ("up").GetComponent<GUITexture>();
		DownTexture = GameObject.Find ("down").GetComponent<GUITexture>();
		LeftTexture = GameObject.Find ("left").GetComponent<GUITexture>();
		RightTexture = GameObject.Find ("right").GetComponent<GUITexture>();
		
	}
	
	void Start ()
	{
		myskin = Resources.Load ("skin") as GUISkin;
		
		// Zero position and scale leave each texture's screen rectangle to the pixelInset set
		// every Update.
		if (PlayerPrefs.GetInt ("EnterVehicle") ==1)
		{
			shootTexture.transform.position = Vector3.zero;  
			shootTexture.transform.localScale = Vector3.zero;
			
			UPTexture.transform.position = Vector3.zero;  
			UPTexture.transform.localScale = Vector3.zero;
			
			DownTexture.transform.position = Vector3.zero;  
			DownTexture.transform.localScale = Vector3.zero;
			
			LeftTexture.transform.position = Vector3.zero;  
			LeftTexture.transform.localScale = Vector3.zero;
			
			RightTexture.transform.position = Vector3.zero;  
			RightTexture.transform.localScale = Vector3.zero;
		}
		
		
	}
	
	public override void Initialize ()
	{
		tank = gameObject.GetComponent<Tank>();
		tankData = tank.tankData;
	}
	
	public override void Update ()
	{
		if (PlayerPrefs.GetInt ("EnterVehicle") ==1)
		{
			
			// Rects use a bottom-left origin and scale with the screen; at 1920×1080 the shoot pad
			// sits at 1728, 43.2, size 153.6×86.4.
			shootTexture.pixelInset = new Rect(Screen.width*0.9f, Screen.height*0.04f, Screen.width*0.08f, Screen.height *0.08f);   
			
			UPTexture.pixelInset = new Rect(Screen.width*0.11f,Screen.height*0.24f,Screen.width*0.08f,Screen.height *0.08f);   
			DownTexture.pixelInset = new Rect(Screen.width*0.11f,Screen.height*0.02f, Screen.width*0.08f,Screen.height *0.08f);   
			LeftTexture.pixelInset = new Rect(Screen.width*0.02f, Screen.height*0.13f,Screen.width*0.08f, Screen.height *0.08f);   
			RightTexture.pixelInset = new Rect(Screen.width*0.2f, Screen.height*0.13f, Screen.width*0.08f,Screen.height *0.08f); 
			
			// Mathf.Lerp clamps t, so at 60 fps steering keeps about 17% per frame, and at 50 fps
			// or slower it drops straight to 0.
			steerInput = Mathf.Lerp(steerInput, 0, Time.deltaTime * 50);
			// Throttle lasts only while a touch is on the up or down pad, wherever the finger lifts.
			motorInput = 0;
			
			for(var i=0;  i < Input.touchCount; i++)
			{
				if (Input.GetTouch (i).phase!= TouchPhase.Ended)
				{      
					if (UPTexture.HitTest (  Input.GetTouch (i).position))
					{
						// If no earlier touch set motorInput this frame it starts at 0, giving
						// deltaTime*50 capped at 1, about 0.83 at 60 fps.
						motorInput = Mathf.Lerp(motorInput * speed, 1, Time.deltaTime * 50);
					}
				}
				else if (Input.GetTouch (i).phase == TouchPhase.Ended)
				{          
					// An ending touch on the pad clears throttle that an earlier touch in this
					// loop had set.
					if (UPTexture.HitTest ( Input.GetTouch (i).position))
					{
						motorInput = 0;
					}
				}
				
				if (Input.GetTouch (i).phase!= TouchPhase.Ended)
				{      
					if (DownTexture.HitTest (  Input.GetTouch (i).position))
					{
						motorInput = Mathf.Lerp(motorInput * speed, -1, Time.deltaTime * 50);
					}
				}
				else if (Input.GetTouch (i).phase == TouchPhase.Ended)
				{          
					if (DownTexture.HitTest (  Input.GetTouch (i).position))
					{
						motorInput = 0;
					}
				}
				
				if (Input.GetTouch (i).phase!= TouchPhase.Ended)
				{      
					if (RightTexture.HitTest (  Input.GetTouch (i).position))
					{
						// Unlike throttle, steering starts from the decayed value, scaled by
						// speed, so a held pad keeps it near 1.
						steerInput = Mathf.Lerp(steerInput * speed, 1, Time.deltaTime * 50);
					}
				}
				
				if (Input.GetTouch (i).phase!= TouchPhase.Ended)
				{      
					if (LeftTexture.HitTest (  Input.GetTouch (i).position))
					{
						steerInput = Mathf.Lerp(steerInput * speed, -1, Time.deltaTime * 50);
					}
				}
				
				
			}
		}
		
		// Pad reading above still runs while paused; turret, aim and fire stop.
		if (Data.pause)
		{
			return;
		}
		
		UserInput ();
		Aim ();
		
		
		for(var i=0;  i < Input.touchCount; i++)
		{
			// Touches in any phase count, including one ending on the button.
			if (shootTexture.HitTest (  Input.GetTouch (i).position))
			{
				primaryFire = true;
				// Each frame a touch stays on the button moves the clear on, so fire holds while
				// touched and a tap holds it for about 0.3 s.
				CancelInvoke("FireFalse");
				Invoke("FireFalse", 0.3f);
			}
		}
		
		
		
		
		
		
	}
	
	
	/// <summary>
	/// Same layout in GUI coordinates, whose origin is top-left: the up pad's 0.24 plus its 0.08
	/// height becomes 1 − 0.32 = 0.68.
	/// </summary>
	void OnGUI()
	{
		if (PlayerPrefs.GetInt ("EnterVehicle") ==1)
		{  
			
			if (GUI.Button (new Rect(Screen.width*0.11f,  Screen.height *0.68f, Screen.width*0.08f, Screen.height *0.08f), string.Empty, myskin.customStyles[3]))
			{
			}
			if (GUI.Button (new Rect(Screen.width*0.11f,  Screen.height *0.9f, Screen.width*0.08f, Screen.height *0.08f), string.Empty, myskin.customStyles[4]))
			{
			}
			if (GUI.Button (new Rect(Screen.width*0.2f,  Screen.height *0.79f, Screen.width*0.08f, Screen.height *0.08f), string.Empty, myskin.customStyles[6]))
			{
			}
			if (GUI.Button (new Rect(Screen.width*0.02f,  Screen.height *0.79f, Screen.width*0.08f, Screen.height *0.08f), string.Empty, myskin.customStyles[5]))
			{
			}
			
			// Only this button acts; clearing the flag stops pad handling and drawing from the
			// next frame.
			if (GUI.Button (new Rect(Screen.width*0.9f, Screen.height*0.72f, Screen.width*0.08f, Screen.height *0.08f), string.Empty, myskin.customStyles[2]))
			{
				use = false;
				tank.ExitVehicle();
				PlayerPrefs.SetInt ("EnterVehicle", 0);
			}
			
			if (GUI.Button (new Rect(Screen.width*0.9f, Screen.height*0.88f, Screen.width*0.09f, Screen.height *0.11f), string.Empty, myskin.customStyles[7]))
			{
			}
		}
	}
	
	
	
	
	private void UserInput ()
	{
		// Outside the editor, and with the flag not 1, nothing here changes primaryFire or use, so
		// they keep earlier values.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			
			horAxis = Input.GetAxis ("Horizontal");
			verAxis = Input.GetAxis ("Vertical");
			horAxisAsBool = Input.GetButton ("Horizontal");
			verAxisAsBool = Input.GetButton ("Vertical");
			primaryFire = Input.GetButton ("Fire1") || Input.GetAxis ("Fire1 Joystick Trigger") > 0;
			use = Input.GetButtonDown ("Use");
			
			if (horAxis != 0 || verAxis != 0)
			{
				tankData.drivingSound.enabled = true;
			}
			else
			{
				tankData.drivingSound.enabled = false;
			}
			
			// Mouse movement times ten times the sensitivity gives degrees of turret yaw this
			// frame.
			float turretHorAxis = Input.GetAxis("Mouse X") * (10 * GameData.mouseSensitivity);
			tankData.turret.transform.Rotate (0, turretHorAxis, 0);
			
			if (turretHorAxis != 0)
			{
				tankData.aimingSound.enabled = true;
			}
			else
			{
				tankData.aimingSound.enabled = false;
			}
			
			
		}
		
		else if (PlayerPrefs.GetInt ("EnterVehicle") ==1)
		{
			
			
			JoystickRotation();
			
			tankData.turret.transform.Rotate (0, rightHorizontalInput, 0);
			
			if (rightHorizontalInput != 0)
			{
				
				tankData.aimingSound.enabled = true;
			}
			else
			{
				
				tankData.aimingSound.enabled = false;
			}
		}
		
		if (primaryFire)
		{
			// Release resets the timer to 0, so a press fires on its first frame, then once every
			// rof seconds; with rof 0.5, shots come at 0, 0.5, 1.0 s.
			tankData.currentRof -= Time.deltaTime;
			
			if (tankData.currentRof < 0)
			{
				tankData.currentRof = tankData.rof;
				Fire ();
			}
		}
		else
		{
			tankData.currentRof = 0;
		}
		
		// use only turns true from the editor Use button; touch play leaves through the OnGUI
		// button.
		if (use)
		{
			tank.ExitVehicle();
		}
		
	}
	
	/// <summary>
	/// Casts up to 1000 units along the active camera's forward ray and turns the barrel toward the
	/// hit, or toward the far ray end.
	/// </summary>
	private void Aim ()
	{
		GameObject activeCamera = CameraManager.activeCamera;
		Ray ray = new Ray (activeCamera.transform.position, activeCamera.transform.forward);
		
		RaycastHit hit;
		LayerMask layerMask = ProjectileManager.projectileLayerMask;
		Vector3 aimPoint = Vector3.zero;
		Bounds b = tank.vehicle.GetComponent<Renderer>().bounds;
		
		// Layer 2 is Unity's Ignore Raycast layer; the barrel goes back to vehicleLayer after the
		// cast.
		tankData.barrel.layer = 2;
		
		if (Physics.Raycast (ray, out hit, 1000, layerMask))
		{
			aimPoint = hit.point;
			
			// A hit within the tank's renderer extents on x and z is treated as the tank itself
			// and replaced by the far point; so is a real hit exactly at the world origin.
			if (Mathf.Abs(aimPoint.x - transform.position.x) < b.extents.x)
			{
				if (Mathf.Abs(aimPoint.z - transform.position.z) < b.extents.z)
				{
					aimPoint = Vector3.zero;
				}
			}
		}
		
		tankData.barrel.layer = VehicleManager.vehicleLayer;
		
		if (aimPoint == Vector3.zero)
		{
			aimPoint = ray.origin + ray.direction * 1000;
		}
		
		tankData.barrel.transform.LookAt (aimPoint);
		
		// eulerAngles.x lies in 0 to 360 and negative pitch tilts up, so 200 to 340 means more
		// than 20° up; LookAt giving 310 becomes 340, and downward pitch is untouched.
		if (tankData.barrel.transform.eulerAngles.x < 340)
		{
			if (tankData.barrel.transform.eulerAngles.x > 200)
			{
				tankData.barrel.transform.eulerAngles = new Vector3(340, tankData.barrel.transform.eulerAngles.y, tankData.barrel.transform.eulerAngles.z);
			}
		}
	}
	
	private void Fire ()
	{
		Scripts.audioManager.PlaySFX3D (tankData.sound, tankData.barrel, "FireGun");
		ProjectileManager.AddProjectile (tankData.projectile, tankData.muzzleFlash1.transform.position, tankData.barrel.transform.forward, new HitData(), new HitData().gameObject, gameObject);
		tankData.muzzleFlash1.PlayInChildren ();
		// Each shot sets the active camera's shake to 5.
		CameraManager.activeCameraData.shakeIntensity = 5;
	}
	
	/// <summary>
	/// Run 0.3 s after the last frame a touch hit the shoot pad.
	/// </summary>
	void FireFalse ()
	{
		primaryFire = false;
	}
	
	/// <summary>
	/// The first touch that begins in the upper half claims turret control until it ends or is
	/// cancelled; Screen.height / 2 is integer division.
	/// </summary>
	private void JoystickRotation()
	{
		// Only a drag this frame in the upper half turns the turret.
		rightVerticalInput = 0;
		rightHorizontalInput = 0;
		for (int i = 0; i < Input.touchCount; i++)
		{
			int fingerValue = 0;
			if (Input.GetTouch(i).phase == TouchPhase.Began)
			{
				if (Input.GetTouch (i).position.y  > Screen.height / 2 && rightFingerID == string.Empty)
				{
					rightFingerID = Input.GetTouch (i).fingerId.ToString();
				}
			}
			
			
			if (Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary)
			{
				// A claimed finger that slides into the lower half keeps its claim but turns
				// nothing.
				if (Input.GetTouch (i).position.y  > Screen.height / 2 && int.TryParse (rightFingerID, out fingerValue))
				{
					if (Input.GetTouch (i).fingerId == fingerValue)
					{
						// Lerp from 0 scales the frame's drag by min(1, deltaTime*30): a 20 px
						// drag at 60 fps gives 10 degrees.
						rightVerticalInput = Mathf.Lerp(0, Input.GetTouch(i).deltaPosition.y, Time.deltaTime * 30);
						rightHorizontalInput = Mathf.Lerp(0, Input.GetTouch(i).deltaPosition.x, Time.deltaTime * 30);
					}
					
				}
			}
			if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
			{
				
				if (int.TryParse (rightFingerID, out fingerValue))
				{
					if (Input.GetTouch (i).fingerId == fingerValue && rightFingerID != string.Empty)
					{
						rightVerticalInput = 0;
						rightHorizontalInput = 0;
						rightFingerID = string.Empty;
						
					}
				}
			}
		}
	}
}
