using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, a 1000x500 Android screen, not paused.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest ()
	{
		Host.Reset ();
		Screen.width = 1000;
		Screen.height = 500;
		Application.platform = RuntimePlatform.Android;
		Data.pause = false;
	}

	protected static void Frames (int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame ();
	}

	protected static string Log (Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try
		{
			action ();
		}
		finally
		{
			Console.SetOut (console);
		}
		return log.ToString ();
	}
}
