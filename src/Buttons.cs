/*
 * Draws five IMGUI buttons while isMenu is true, and each click only raises a flag. On a later
 * frame, Update sees the flag and writes 1 to a matching PlayerPrefs int key. A second per-event
 * bool then drops to false, so each key is written at most once for the life of the component,
 * however often its button is pressed.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {

	private bool onPause, onGameOver, onLevelClear, rewardVideo, DestroyBanner;
	private bool isMenu = true;
	private bool PauseAd = true;
	private bool GameOverAd = true;
	private bool LevelClearAd = true;
	private bool RewardVideoAd = true;
	private bool DestroyBannerAd = true;
	/// <summary>
	/// Screen size is read once, when the component is created, so the button layout does not
	/// follow later resolution changes.
	/// </summary>
	private float SW = Screen.width;
	private float SH = Screen.height;

	void Start () {
	
	}

	void Update () {
		// Each block needs both bools: the first is set by OnGUI, and the second stops the write
		// from repeating every frame afterwards.
		if (onPause == true)
		{
			if(PauseAd == true)
			{
				PlayerPrefs.SetInt("Pause", 1);
				PauseAd = false;
			}
		}

		if (onGameOver == true)
		{
			if(GameOverAd == true)
			{
				PlayerPrefs.SetInt("GameOver", 1);
				GameOverAd = false;
			}
		}

		if (onLevelClear == true)
		{
			if(LevelClearAd == true)
			{
				PlayerPrefs.SetInt("LevelClear", 1);
				LevelClearAd = false;
			}
		}

		if (rewardVideo == true)
		{
			if(RewardVideoAd == true)
			{
				PlayerPrefs.SetInt("Reward Video", 1);
				RewardVideoAd = false;
			}
		}

		if (DestroyBanner == true)
		{
			if(DestroyBannerAd == true)
			{
				// The DestroyBanner button maps to the "Hide" key rather than a key matching its
				// own name.
				PlayerPrefs.SetInt("Hide", 1);
				DestroyBannerAd = false;
			}
		}
	}

	void OnGUI()
	{
		if (isMenu == true) 
		{
						// Width and height both scale with SW, so at 1920x1080 this button sits at
						// x=768, y=216 and is 384 by 192 pixels.
						if (GUI.Button (new Rect (SW * 0.4f, SH * 0.2f, SW * 0.2f, SW * 0.1f), "onPause")) {
								onPause = true;
						}

						if (GUI.Button (new Rect (SW * 0.4f, SH * 0.4f, SW * 0.2f, SW * 0.1f), "onGameOver")) {
								onGameOver = true;
						}

						if (GUI.Button (new Rect (SW * 0.4f, SH * 0.6f, SW * 0.2f, SW * 0.1f), "onLevelClear")) {
								onLevelClear = true;
						}

						if (GUI.Button (new Rect (SW * 0.4f, SH * 0.8f, SW * 0.2f, SW * 0.1f), "rewardVideo")) {
								rewardVideo = true;
						}

						if (GUI.Button (new Rect (SW * 0.05f, SH * 0.8f, SW * 0.2f, SW * 0.1f), "DestroyBanner")) {
								DestroyBanner = true;
						}
		}
	}
}
