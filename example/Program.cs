// The start: does Unity's part for the game's scripts. It builds a scene in code (menu, car or tank),
// then reads commands from standard input, one a line, and runs frames and input through the engine
// stand-in's Host. No game logic lives here.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Program
{
	/// <summary>
	/// Set only by MenuScene; Show treats a non-null joystick as the menu scene and reports ads
	/// instead of a vehicle.
	/// </summary>
	public static GameObject joystick;
	/// <summary>
	/// Only MenuScene sets db, so get and post in the car or tank scene throw on null, and Main
	/// prints the error.
	/// </summary>
	public static DB db;
	public static Car car;
	public static Tank tank;

	static void Main (string[] args)
	{
		// Fixed at 1000x500 before any scene is built, so scripts that size things from Screen see
		// that size.
		Screen.width = 1000;
		Screen.height = 500;
		// No argument leaves an empty name, which matches no scene and prints the usage.
		string scene = args.Length > 0 ? args[0] : string.Empty;
		if (scene == "menu") MenuScene ();
		else if (scene == "car") CarScene ();
		else if (scene == "tank") TankScene ();
		else
		{
			Console.WriteLine ("usage: dotnet run --project example -- menu|car|tank");
			return;
		}
		string line;
		// ReadLine gives null at end of input, which ends the program; a blank line splits to no
		// words and is skipped silently.
		while ((line = Console.ReadLine ()) != null)
		{
			// RemoveEmptyEntries drops the gaps from repeated spaces, so 'frame   3' gives the two
			// words frame and 3.
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				if (words.Length > 0 && !Run (words))
					Console.WriteLine ("unknown command: " + line);
			}
			catch (Exception e)
			{
				// A missing argument or a bad number throws and the loop goes on; script methods
				// are called through MethodInfo.Invoke, which wraps their exceptions in
				// TargetInvocationException, so the inner message is the telling one.
				Console.WriteLine ("cannot run '" + line + "': " + (e.InnerException ?? e).Message);
			}
		}
	}

	public static void MenuScene ()
	{
		// AddComponent sends Awake at once while Start waits for the first frame, so the fields
		// set below are in place for Start but not for Awake.
		GameObject menu = new GameObject ("Menu");
		menu.AddComponent<Buttons> ();
		menu.AddComponent<AdButtons> ();
		joystick = new GameObject ("Joystick");
		menu.AddComponent<PlayerJoystick> ().PlayerJoy = joystick;
		db = menu.AddComponent<DB> ();
		db.DefaultLoad = 1;
		db.DefaultPause = 2;
		db.DefaultGameOver = 3;
		db.DefaultLevelClear = 4;
		db.DefaultReward = 5;
		InitializeSDK sdk = menu.AddComponent<InitializeSDK> ();
		sdk.HeyzapID = "sample-heyzap-id";
		sdk.AdmobInter = "sample-admob-inter";
		sdk.AdmobBanner = "sample-admob-banner";
		sdk.UnityID = "sample-unity-id";
		sdk.LeadboltApiKey = "sample-leadbolt-key";
	}

	static void Pads ()
	{
		foreach (string name in new[] { "shoot", "up", "down", "left", "right" })
			new GameObject (name).AddComponent<GUITexture> ();
	}

	public static void CarScene ()
	{
		// Pads come first, so the pad objects exist by the time EnterVehicle initializes the
		// controller.
		Pads ();
		car = new GameObject ("Car").AddComponent<Car> ();
		car.carData.soundSet = "Car";
		car.EnterVehicle ();
	}

	public static void TankScene ()
	{
		Pads ();
		GameObject camera = new GameObject ("Camera");
		// CameraManager registers itself as the active camera in Awake, during AddComponent, so it
		// is in place before the tank is built.
		camera.transform.position = new Vector3 (0, 5, -10);
		camera.AddComponent<CameraManager> ();
		tank = new GameObject ("Tank").AddComponent<Tank> ();
		MammothTankData data = tank.tankData;
		// The body box spans x -2 to 2, y 0 to 2 and z -3 to 3; the renderer copies the collider's
		// bounds.
		tank.vehicle = Part ("Body", tank.gameObject, new Vector3 (0, 1, 0), new Vector3 (4, 2, 6));
		tank.vehicle.AddComponent<Renderer> ().bounds = tank.vehicle.GetComponent<Collider> ().bounds;
		data.turret = Part ("Turret", tank.vehicle, new Vector3 (0, 2.5f, 0), new Vector3 (2, 1, 2));
		data.barrel = Part ("Barrel", data.turret, new Vector3 (0, 2.5f, 1.5f), new Vector3 (0.4f, 0.4f, 3));
		// Muzzle and Flash get zero size and so no collider, which lets ray casts pass through
		// them.
		data.muzzleFlash1 = Part ("Muzzle", data.barrel, new Vector3 (0, 2.5f, 3), Vector3.zero);
		Part ("Flash", data.muzzleFlash1, new Vector3 (0, 2.5f, 3), Vector3.zero).AddComponent<ParticleSystem> ();
		data.aimingSound = Sound (data.turret);
		data.drivingSound = Sound (tank.vehicle);
		data.projectile = "Shell";
		data.sound = "Tank";
		data.rof = 0.5f;
		// Target has no parent, so it keeps layer 0; its box spans x -3 to 3, y 2 to 8 and z 39 to
		// 41, straight ahead along z.
		Part ("Target", null, new Vector3 (0, 5, 40), new Vector3 (6, 6, 2));
		tank.EnterVehicle ();
	}

	// A part at a position, on the vehicle layer when it belongs to another, with a box collider of that size.
	static GameObject Part (string name, GameObject parent, Vector3 position, Vector3 size)
	{
		GameObject part = new GameObject (name);
		part.transform.position = position;
		if (parent != null)
		{
			part.transform.parent = parent.transform;
			part.layer = VehicleManager.vehicleLayer;
		}
		if (size != Vector3.zero)
			part.AddComponent<MeshCollider> ().bounds = new Bounds (position, size);
		return part;
	}

	// A looping sound that plays while it is enabled.
	static AudioSource Sound (GameObject owner)
	{
		AudioSource sound = owner.AddComponent<AudioSource> ();
		sound.loop = true;
		sound.Play ();
		// Playing first and disabling after leaves the source marked as played, so isPlaying turns
		// true as soon as a script sets enabled, with no second Play.
		sound.enabled = false;
		return sound;
	}

	static bool Run (string[] a)
	{
		switch (a[0])
		{
			case "frame":
				// frame alone runs one frame, frame N runs N, and a count of 0 or less runs none.
				for (int i = a.Length > 1 ? int.Parse (a[1]) : 1; i > 0; i--)
					Host.Frame ();
				return true;
			case "touch":
				// touch FINGER PHASE X Y [DX DY], phase in any case, e.g. touch 0 began 150 140;
				// the deltas default to 0.
				Host.Touch (int.Parse (a[1]), Enum.Parse<TouchPhase> (a[2], true), float.Parse (a[3]), float.Parse (a[4]), a.Length > 5 ? float.Parse (a[5]) : 0, a.Length > 6 ? float.Parse (a[6]) : 0);
				return true;
			case "click":
				Host.Click (float.Parse (a[1]), float.Parse (a[2]));
				return true;
			case "platform":
				Application.platform = Enum.Parse<RuntimePlatform> (a[1], true);
				return true;
			case "axis":
				Host.Axis (a[1], float.Parse (a[2]));
				return true;
			case "button":
				Host.Button (a[1], int.Parse (a[2]) != 0);
				return true;
			case "press":
				Host.Press (a[1]);
				return true;
			case "pref":
				// A quoted value is a string pref (as DB keeps them), else a whole number.
				if (a[2].StartsWith ("\""))
					PlayerPrefs.SetString (a[1], a[2].Trim ('"'));
				else
					PlayerPrefs.SetInt (a[1], int.Parse (a[2]));
				return true;
			case "get":
				Wait (db.GET (a[1]));
				return true;
			case "post":
				// Split with a limit of 2 keeps any later '=' in the value, so a=b=c posts a as
				// b=c; a word without '=' or a repeated key throws, and Main reports it.
				Wait (db.POST (a[1], a.Skip (2).Select (p => p.Split ('=', 2)).ToDictionary (p => p[0], p => p[1])));
				return true;
			case "show":
				Show ();
				return true;
		}
		return false;
	}

	// Unity keeps running frames while a request is out; so does this, until the reply is handled.
	public static void Wait (WWW www)
	{
		while (!www.isDone)
		{
			Host.Frame ();
			Thread.Sleep (10);
		}
		// One more frame after isDone, because Frame resumes a coroutine waiting on a WWW only
		// once that request is done.
		Host.Frame ();
	}

	static void Show ()
	{
		// PlayerPrefs cannot list its keys, so Show checks these names one by one.
		string[] keys = { "Pause", "GameOver", "LevelClear", "Reward Video", "Hide", "onLoad", "onPause", "onGameOver", "onLevelClear", "onRewardVideo", "Joystick", "AdmobInter", "AdmobBanner", "LeadboltAPIKey", "EnterVehicle" };
		// An int pref is not a string, so GetString falls back to its default, the int as text;
		// EnterVehicle stored by SetInt as 1 prints as EnterVehicle=1.
		Console.WriteLine ("prefs: " + string.Join (", ", keys.Where (PlayerPrefs.HasKey).Select (k => k + "=" + PlayerPrefs.GetString (k, PlayerPrefs.GetInt (k).ToString ()))));
		if (joystick != null)
		{
			Console.WriteLine ("joystick: " + (joystick.activeSelf ? "shown" : "hidden"));
			Console.WriteLine ("heyzap: " + (HeyzapAds.publisherId ?? "not started") + "; unity ads: " + (Advertisement.isInitialized ? Advertisement.gameId + ", test mode " + Advertisement.testMode : "not started"));
			return;
		}
		MonoBehaviour vehicle = car != null ? car : tank;
		VehicleInputController input = vehicle.GetComponent<VehicleInputController> ();
		Console.WriteLine (input == null ? "controller: gone from the vehicle" : string.Format ("controller: motorInput {0:F2}, steerInput {1:F2}, drift {2}, primaryFire {3}", input.motorInput, input.steerInput, input.drift, input.primaryFire));
		if (tank != null)
		{
			MammothTankData data = tank.tankData;
			// Projectiles are counted as scene objects named after data.projectile, the name
			// AddProjectile gives each shot.
			Console.WriteLine (string.Format ("turret {0:F1}, barrel pitch {1:F1} yaw {2:F1}, projectiles {3}, muzzle particles {4}, camera shake {5}", data.turret.transform.eulerAngles.y, data.barrel.transform.eulerAngles.x, data.barrel.transform.eulerAngles.y,
				Host.objects.Count (g => g.name == data.projectile), data.muzzleFlash1.GetComponentsInChildren<ParticleSystem> ()[0].isPlaying ? "playing" : "still", CameraManager.activeCameraData.shakeIntensity));
		}
		// Only the first AudioSource of each object is read; isPlaying needs Play, enabled and an
		// active hierarchy.
		string sounds = string.Join (", ", Host.objects.Where (g => g.GetComponent<AudioSource> () != null && g.GetComponent<AudioSource> ().isPlaying).Select (g => g.name + " at volume " + g.GetComponent<AudioSource> ().volume));
		Console.WriteLine ("sounds playing: " + (sounds.Length > 0 ? sounds : "none"));
	}
}
