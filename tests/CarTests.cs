/*
 * Drives the car scene through Host with touches, keys and clicks, then checks the controller's
 * inputs, the engine sound and the EnterVehicle pref.
 */
using UnityEngine;
using Xunit;

// Pads at 1000x500, in pixels from the bottom left: up (150, 140), down (150, 30), left (60, 85),
// right (240, 85), shoot (940, 40). The exit button is GUI (940, 380).
public class CarTests : SceneTest
{
	static VehicleInputController Enter ()
	{
		Program.CarScene ();
		Host.Frame ();
		return Program.car.controller;
	}

	static void Tap (float x, float y, int frames = 1)
	{
		Host.Touch (0, TouchPhase.Began, x, y);
		Frames (frames);
		// The ended touch stays for one more frame, since Host.Frame drops Ended touches only at
		// its end, so the next frame's scripts see the release.
		Host.Touch (0, TouchPhase.Ended, x, y);
	}

	[Fact]
	public void PadsDriveSteerAndDrift ()
	{
		VehicleInputController input = Enter ();
		Tap (150, 140, 2);
		Assert.True (input.motorInput > 0.8f);
		Host.Frame ();
		Assert.Equal (0, input.motorInput);
		Host.Touch (0, TouchPhase.Began, 150, 140);
		Host.Frame ();
		Host.Touch (0, TouchPhase.Ended, 500, 140);
		Host.Frame ();
		Assert.Equal (0, input.motorInput);
		Tap (150, 30);
		Assert.True (input.motorInput < -0.8f);
		Tap (240, 85);
		Assert.True (input.steerInput > 0.8f);
		Frames (2);
		Assert.True (input.steerInput < 0.05f);
		Tap (60, 85);
		Assert.True (input.steerInput < -0.8f);
		Tap (940, 40);
		// At 1/60 second a frame, 15 frames advance Time.time by 0.25 seconds and the 5 after by
		// about 0.083.
		Frames (15);
		Assert.True (input.drift);
		Frames (5);
		Assert.False (input.drift);
		Host.Touch (0, TouchPhase.Began, 940, 40);
		Frames (30);
		Assert.True (input.drift);
	}

	[Fact]
	public void KeyboardInTheEditorDrivesAndUseLeaves ()
	{
		Application.platform = RuntimePlatform.WindowsEditor;
		VehicleInputController input = Enter ();
		Host.Axis ("Horizontal", -0.5f);
		Host.Axis ("Vertical", 1);
		Host.Button ("Jump", true);
		Host.Frame ();
		Assert.Equal (-0.5f, input.horAxis);
		Assert.Equal (1, input.verAxis);
		Assert.True (input.drift);
		Host.Press ("Use");
		Host.Frame ();
		Assert.Null (Program.car.controller);
		Assert.Null (Program.car.GetComponent<CarUserController> ());
	}

	[Fact]
	public void EngineFollowsThrottleAndExitButtonRemovesControllerAndSound ()
	{
		VehicleInputController input = Enter ();
		Host.Touch (0, TouchPhase.Began, 150, 140);
		Frames (2);
		AudioSource engine = Program.car.GetComponent<AudioSource> ();
		Assert.True (engine.isPlaying);
		Assert.Equal (input.motorInput, engine.volume);
		Host.Click (940, 380);
		// OnGUI sees the click, and the deferred Destroys run at that frame's end, so one frame
		// removes the controller and the sound.
		Host.Frame ();
		Assert.Null (Program.car.GetComponent<CarUserController> ());
		Assert.Null (Program.car.GetComponent<CarSound> ());
		Assert.Null (Program.car.GetComponent<AudioSource> ());
		// GetInt also gives 0 for a missing key, so this holds whether the pref was set to 0 or
		// deleted.
		Assert.Equal (0, PlayerPrefs.GetInt ("EnterVehicle"));
	}
}
