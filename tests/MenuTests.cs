/*
 * Tests the menu scene through the shared Host: each test builds the scene with Program.MenuScene,
 * advances frames or runs a request, then checks PlayerPrefs, console output or SDK state. The
 * button taps set one-time PlayerPrefs flags, the five placement keys are seeded with defaults or
 * filled from an HTTP fetch through Program.db, the ad SDKs are started, and a joystick follows
 * its pref.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : SceneTest
{
	static readonly string[] flags = { "Pause", "GameOver", "LevelClear", "Reward Video", "Hide" };
	/// <summary>
	/// Five click points, one per entry in flags, in the coordinates of the 1000x500 screen that
	/// SceneTest sets up.
	/// </summary>
	static readonly Vector2[] buttons = { new Vector2 (450, 150), new Vector2 (450, 250), new Vector2 (450, 350), new Vector2 (450, 450), new Vector2 (100, 450) };

	static void PressAll ()
	{
		foreach (Vector2 button in buttons)
		{
			Host.Click (button.x, button.y);
			Frames (2);
		}
	}

	[Fact]
	public void ButtonsRaiseEachFlagOnce ()
	{
		Program.MenuScene ();
		PressAll ();
		Assert.All (flags, flag => Assert.Equal (1, PlayerPrefs.GetInt (flag)));
		foreach (string flag in flags)
			PlayerPrefs.SetInt (flag, 0);
		// After the flags are cleared, a second round of clicks must leave them all at 0, so each
		// button raises its flag only the first time in a scene.
		PressAll ();
		Assert.All (flags, flag => Assert.Equal (0, PlayerPrefs.GetInt (flag)));
	}

	[Fact]
	public void DefaultsSeedOnlyMissingPlacements ()
	{
		// Only onPause is preset; after one frame the other four keys hold their defaults 1, 3, 4
		// and 5, while the stored "7" survives.
		PlayerPrefs.SetString ("onPause", "7");
		Program.MenuScene ();
		Host.Frame ();
		Assert.Equal (new[] { "1", "7", "3", "4", "5" }, new[] { "onLoad", "onPause", "onGameOver", "onLevelClear", "onRewardVideo" }.Select (key => PlayerPrefs.GetString (key)));
	}

	// A server on this machine that answers one request with the status and body given, and hands
	// back what it was sent.
	static Task<string> Serve (int status, string reply, out string url)
	{
		// Port 0 makes the system pick a free port; the probe listener is stopped so that
		// HttpListener can bind that port.
		TcpListener free = new TcpListener (IPAddress.Loopback, 0);
		free.Start ();
		url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/placements/";
		free.Stop ();
		HttpListener server = new HttpListener ();
		server.Prefixes.Add (url);
		server.Start ();
		return Task.Run (() =>
		{
			// GetContext blocks until the one request arrives; the task's result is that request's
			// body, and the server stops after replying.
			HttpListenerContext context = server.GetContext ();
			string body = new StreamReader (context.Request.InputStream).ReadToEnd ();
			context.Response.StatusCode = status;
			using (StreamWriter writer = new StreamWriter (context.Response.OutputStream))
				writer.Write (reply);
			server.Stop ();
			return body;
		});
	}

	[Fact]
	public void FetchStoresPlacementsAndLogsTheirNetworks ()
	{
		string url;
		// The reply maps in order onto onLoad through onRewardVideo, so onLoad gets 5 and
		// onRewardVideo gets 1, and the log names 5 as Unity Ads and 1 as Admob.
		Serve (200, "5,4,3,2,1", out url);
		Program.MenuScene ();
		Host.Frame ();
		string log = Log (() => Program.Wait (Program.db.GET (url)));
		Assert.Equal ("5", PlayerPrefs.GetString ("onLoad"));
		Assert.Equal ("1", PlayerPrefs.GetString ("onRewardVideo"));
		Assert.Contains ("On Launch = Unity Ads", log);
		Assert.Contains ("Reward Video = Admob", log);
	}

	[Fact]
	public async Task FailedFetchKeepsStoredValuesAndFillsMissingOnes ()
	{
		string url;
		// The 500 reply must not overwrite stored values: the preset "8" for onPause stays, the
		// missing onLoad still gets its default 1, and 8 is logged as Leadbolt.
		Task<string> sent = Serve (500, "down", out url);
		Program.MenuScene ();
		PlayerPrefs.SetString ("onPause", "8");
		string log = Log (() => Program.Wait (Program.db.POST (url, new Dictionary<string, string> { { "game", "tank" } })));
		// The POST sends its dictionary form-encoded, so { game: tank } arrives as "game=tank".
		Assert.Equal ("game=tank", await sent);
		Assert.Equal ("8", PlayerPrefs.GetString ("onPause"));
		Assert.Equal ("1", PlayerPrefs.GetString ("onLoad"));
		Assert.Contains ("WWW Error: 500", log);
		Assert.Contains ("On Pause = Leadbolt", log);
	}

	[Fact]
	public void SdkStartsHeyzapCopiesIdsAndStartsUnityAds ()
	{
		Program.MenuScene ();
		Host.Frame ();
		Assert.Equal ("sample-heyzap-id", HeyzapAds.publisherId);
		Assert.Equal ("sample-admob-banner", PlayerPrefs.GetString ("AdmobBanner"));
		Assert.Equal ("sample-leadbolt-key", PlayerPrefs.GetString ("LeadboltAPIKey"));
		Assert.True (Advertisement.isInitialized);
		Assert.Equal ("sample-unity-id", Advertisement.gameId);
		Assert.False (Advertisement.testMode);
	}

	[Fact]
	public void SdkLeavesUnityAdsOffWhereUnsupported ()
	{
		// Cleared first so that only this scene's start can set it; on LinuxPlayer it must stay
		// false.
		Advertisement.isInitialized = false;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Program.MenuScene ();
		Assert.Contains ("Platform not supported for Unity ADs", Log (Host.Frame));
		Assert.False (Advertisement.isInitialized);
	}

	[Fact]
	public void JoystickShownFromStartAndHiddenByPref ()
	{
		// The joystick is shown after the first frame even with the pref at 1; in later frames it
		// follows the pref, with 1 hiding it and 0 showing it again.
		PlayerPrefs.SetInt ("Joystick", 1);
		Program.MenuScene ();
		Host.Frame ();
		Assert.True (Program.joystick.activeSelf);
		PlayerPrefs.SetInt ("Joystick", 1);
		Host.Frame ();
		Assert.False (Program.joystick.activeSelf);
		PlayerPrefs.SetInt ("Joystick", 0);
		Host.Frame ();
		Assert.True (Program.joystick.activeSelf);
	}
}
