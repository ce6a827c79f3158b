/*
 * Tests the tank scene: Enter builds it, stores its MammothTankData in the static data field and
 * runs one frame, and the turret and shot helpers read from that stored data. The tests cover the
 * touch pads, turret turning by an upper-half drag or by the mouse in the editor, barrel aiming
 * along the camera's ray with an upward limit, firing at the rate of fire, pause, and leaving the
 * vehicle.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The tank scene of the start: camera at (0, 5, -10) looking ahead, a target at (0, 5, 40), the
// barrel at (0, 2.5, 1.5), rof 0.5 s. Pads and exit button as in CarTests.
public class TankTests : SceneTest
{
	/// <summary>
	/// Set by Enter, so every test must call Enter before it uses Turret or reads data.
	/// </summary>
	static MammothTankData data;

	static VehicleInputController Enter ()
	{
		Program.TankScene ();
		data = Program.tank.tankData;
		Host.Frame ();
		return Program.tank.controller;
	}

	static int Shots ()
	{
		// Counts every object named "Shell" the Host holds, so the number adds up over all shots
		// fired so far.
		return Host.objects.Count (g => g.name == "Shell");
	}

	static float Turret ()
	{
		// Euler y lies in 0 to 360, so a turn to the left would read near 360 rather than as a
		// negative value.
		return data.turret.transform.eulerAngles.y;
	}

	[Fact]
	public void PadsDriveAndSteer ()
	{
		VehicleInputController input = Enter ();
		// Touch 0 lies on the drive pad and touch 1 on the steering pad; once touch 0 ends, the
		// motor input falls back to 0.
		Host.Touch (0, TouchPhase.Began, 150, 140);
		Host.Touch (1, TouchPhase.Began, 60, 85);
		Frames (2);
		Assert.True (input.motorInput > 0.8f);
		Assert.True (input.steerInput < -0.8f);
		Host.Touch (0, TouchPhase.Ended, 500, 140);
		Host.Frame ();
		Assert.Equal (0, input.motorInput);
	}

	[Fact]
	public void DragInTheUpperHalfTurnsTheTurret ()
	{
		Enter ();
		// y 400 is in the upper half of the 500-pixel screen; a 20-pixel drag turns the turret 10
		// degrees, and the aiming sound plays only on frames when the turret turns.
		Host.Touch (0, TouchPhase.Began, 600, 400);
		Host.Frame ();
		Host.Touch (0, TouchPhase.Moved, 620, 400, 20, 0);
		Host.Frame ();
		Assert.Equal (10, Turret (), 3);
		Assert.True (data.aimingSound.isPlaying);
		Host.Frame ();
		Assert.False (data.aimingSound.isPlaying);
		Host.Touch (0, TouchPhase.Moved, 640, 400, 20, 0);
		Host.Frame ();
		// This move ends in the lower half and leaves the yaw at 20.
		Host.Touch (0, TouchPhase.Moved, 660, 100, 20, -300);
		Frames (3);
		Assert.Equal (20, Turret (), 3);
	}

	[Fact]
	public void OnlyTheFirstTouchBegunInTheUpperHalfTurnsTheTurret ()
	{
		Enter ();
		// Touch 0 begins in the lower half and touch 2 begins after touch 1, so neither turns the
		// turret; only touch 1's 40-pixel move does, which gives 20 degrees.
		Host.Touch (0, TouchPhase.Began, 600, 100);
		Host.Touch (1, TouchPhase.Began, 600, 400);
		Host.Frame ();
		Host.Touch (2, TouchPhase.Began, 300, 400);
		Host.Touch (0, TouchPhase.Moved, 600, 300, 0, 200);
		Host.Frame ();
		Host.Touch (2, TouchPhase.Moved, 320, 400, 20, 0);
		Host.Frame ();
		Assert.Equal (0, Turret ());
		Host.Touch (1, TouchPhase.Moved, 640, 400, 40, 0);
		Host.Frame ();
		Assert.Equal (20, Turret (), 3);
	}

	[Fact]
	public void MouseTurnsTheTurretAndAxesRunTheEngineInTheEditor ()
	{
		Application.platform = RuntimePlatform.WindowsEditor;
		Enter ();
		// A Mouse X value of 2 turns the turret 20 degrees in one frame, and Vertical 1 starts the
		// driving sound; both sounds stop once the axes return to 0.
		Host.Axis ("Mouse X", 2);
		Host.Axis ("Vertical", 1);
		Host.Frame ();
		Assert.Equal (20, Turret (), 3);
		Assert.True (data.aimingSound.isPlaying);
		Assert.True (data.drivingSound.isPlaying);
		Host.Axis ("Mouse X", 0);
		Host.Axis ("Vertical", 0);
		Host.Frame ();
		Assert.False (data.aimingSound.isPlaying);
		Assert.False (data.drivingSound.isPlaying);
	}

	[Fact]
	public void BarrelAimsAtTheTargetAndFire1FiresEveryRof ()
	{
		Application.platform = RuntimePlatform.WindowsEditor;
		Enter ();
		Transform barrel = data.barrel.transform;
		Assert.Equal (0, barrel.eulerAngles.y, 3);
		// 360 − 3.81 is an upward pitch of about 3.81 degrees, which is atan(2.5 / 37.5): the rise
		// from the barrel's height of 2.5 to a height of 5 over a run from z 1.5 to z 39.
		Assert.Equal (360 - 3.81f, barrel.eulerAngles.x, 2);
		Host.Button ("Fire1", true);
		Host.Frame ();
		Assert.Equal (1, Shots ());
		GameObject shot = Host.objects.Last ();
		Assert.Equal (data.muzzleFlash1.transform.position, shot.transform.position);
		Assert.Equal (barrel.eulerAngles.x, shot.transform.eulerAngles.x, 3);
		Assert.True (data.barrel.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (1, data.barrel.GetComponent<AudioSource> ().spatialBlend);
		Assert.True (data.muzzleFlash1.GetComponentsInChildren<ParticleSystem> ()[0].isPlaying);
		Assert.Equal (5, CameraManager.activeCameraData.shakeIntensity);
		// With a rof of 0.5 s, the next 29 frames bring no second shell, but one appears within
		// two more frames.
		Frames (29);
		Assert.Equal (1, Shots ());
		Frames (2);
		Assert.Equal (2, Shots ());
	}

	[Fact]
	public void ShootPadFiresOnTheFrameAfterTheTouchAndEveryRofWhileHeld ()
	{
		Enter ();
		// (940, 40) is the shoot pad; the shell appears on the second frame, and holding the pad
		// for 70 more frames brings the count to 3.
		Host.Touch (0, TouchPhase.Began, 940, 40);
		Host.Frame ();
		Assert.Equal (0, Shots ());
		Host.Frame ();
		Assert.Equal (1, Shots ());
		Frames (70);
		Assert.Equal (3, Shots ());
	}

	[Fact]
	public void AimGoesFarAheadWhenTheRayMissesOrHitsTheTankItself ()
	{
		Enter ();
		// With the target gone the ray hits nothing, so the barrel aims at a point far ahead and
		// pitches up only about 0.14 degrees.
		GameObject.Find ("Target").SetActive (false);
		Host.Frame ();
		Assert.Equal (0, data.barrel.transform.eulerAngles.y, 3);
		Assert.Equal (360 - 0.14f, data.barrel.transform.eulerAngles.x, 2);
		// From here, looking 45 degrees down, the ray hits the tank itself, so the aim again goes
		// far along the ray and the barrel pitches 45 degrees down.
		CameraManager.activeCamera.transform.position = new Vector3 (0, 5, -2);
		CameraManager.activeCamera.transform.eulerAngles = new Vector3 (45, 0, 0);
		Host.Frame ();
		Assert.Equal (0, data.barrel.transform.eulerAngles.y, 3);
		Assert.Equal (45, data.barrel.transform.eulerAngles.x, 1);
	}

	[Fact]
	public void UpwardAimIsHeldAtTwentyDegrees ()
	{
		Enter ();
		// The camera looks 60 degrees up, but the barrel stops at 340, which is 20 degrees up.
		CameraManager.activeCamera.transform.eulerAngles = new Vector3 (-60, 0, 0);
		Host.Frame ();
		Assert.Equal (340, data.barrel.transform.eulerAngles.x, 3);
	}

	[Fact]
	public void PauseStopsTheCarAndTheTanksAimAndFire ()
	{
		Program.CarScene ();
		Host.Frame ();
		Data.pause = true;
		Host.Touch (0, TouchPhase.Began, 150, 140);
		Host.Touch (1, TouchPhase.Began, 940, 40);
		Frames (2);
		Assert.Equal (0, Program.car.controller.motorInput);
		Assert.False (Program.car.controller.drift);
		Host.Reset ();
		Application.platform = RuntimePlatform.WindowsEditor;
		Enter ();
		// Data.pause is still true from the car part, so neither the camera tilt nor Fire1 may
		// change the pitch or fire a shell.
		float pitch = data.barrel.transform.eulerAngles.x;
		CameraManager.activeCamera.transform.eulerAngles = new Vector3 (-60, 0, 0);
		Host.Button ("Fire1", true);
		Frames (2);
		Assert.Equal (0, Shots ());
		Assert.Equal (pitch, data.barrel.transform.eulerAngles.x);
	}

	[Fact]
	public void ExitButtonAndUseLeaveTheTank ()
	{
		Enter ();
		// The exit button removes TankUserController and sets EnterVehicle to 0; in the editor,
		// after the tank is entered again, pressing Use leaves it as well.
		Host.Click (940, 380);
		Host.Frame ();
		Assert.Null (Program.tank.GetComponent<TankUserController> ());
		Assert.Equal (0, PlayerPrefs.GetInt ("EnterVehicle"));
		Application.platform = RuntimePlatform.WindowsEditor;
		Program.tank.EnterVehicle ();
		Host.Frame ();
		Host.Press ("Use");
		Host.Frame ();
		Assert.Null (Program.tank.GetComponent<TankUserController> ());
	}
}
