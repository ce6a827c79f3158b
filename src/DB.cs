/*
 * Keeps five ad placements in PlayerPrefs, each stored as a string holding an index into
 * AdNetworks. Start seeds any missing placement with its inspector default. GET or POST starts a
 * request and hands it to WaitForRequest, which waits for the reply. A valid comma-separated reply
 * overwrites all five keys, while a failed request only fills keys still missing. Both paths then
 * log the network name for each placement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DB : MonoBehaviour {
	/// <summary>
	/// These are field positions in the server reply; onLoadPlace keeps its default of 0.
	/// </summary>
	private int onLoadPlace;
	private int onPausePlace = 1;
	private int onGameOverPlace = 2;
	private int onLevelClearPlace = 3;
	private int onRewardVideoPlace = 4;
	private bool noConn;
	
	/// <summary>
	/// Stored placement values index this array, so a valid value runs from 0 to 8.
	/// </summary>
	private string[] AdNetworks = {"", "Admob", "Heyzap Interstitial", "Chartboost Interstitial", "Heyzap Video", "Unity Ads", "Chartboost Reward", "Heyzap Reward", "Leadbolt"};
	
	/// <summary>
	/// Set in the inspector and written only for keys that do not exist yet.
	/// </summary>
	public int DefaultLoad, DefaultPause, DefaultGameOver, DefaultLevelClear, DefaultReward;

	void Start () {
		if(!keyExists("onLoad"))
			PlayerPrefs.SetString("onLoad", DefaultLoad.ToString());
		if(!keyExists("onPause"))
			PlayerPrefs.SetString("onPause", DefaultPause.ToString());
		if(!keyExists("onGameOver"))
			PlayerPrefs.SetString("onGameOver", DefaultGameOver.ToString());
		if(!keyExists("onLevelClear"))
			PlayerPrefs.SetString("onLevelClear", DefaultLevelClear.ToString());
		if(!keyExists("onRewardVideo"))
			PlayerPrefs.SetString("onRewardVideo", DefaultReward.ToString());
	}

	void Update () {

	}

	/// <summary>
	/// Returns the request at once; the stored values change only after the coroutine sees it
	/// finish.
	/// </summary>
	public WWW GET(string url)
	{
		WWW www = new WWW(url);
		StartCoroutine(WaitForRequest(www));
		return www;
	}
	
	/// <summary>
	/// Each dictionary entry becomes one form field of the request.
	/// </summary>
	public WWW POST(string url, Dictionary<string,string> post)
	{
		WWWForm form = new WWWForm();
		foreach(KeyValuePair<string,string> post_arg in post)
		{
			form.AddField(post_arg.Key, post_arg.Value);
		}
		WWW www = new WWW(url, form);
		
		StartCoroutine(WaitForRequest(www));
		return www;
	}
	
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www; // Wait until stream exists
		


		if (www.error == null)
		{
			
			// A reply without five known network indexes stores nothing, so the values kept stay
			// readable.
			string[] splitDataString = www.text.Split(',');
			int index;
			// Length is tested before indexing, so a short reply stops without reading past the
			// array. For example, "1,2,3,4,5" passes, "1,2,x,4,5" stops at i=2, and "1,9,3,4,5"
			// stops at i=1 because 9 is past the last index. Fields after the fifth are ignored.
			for (int i = 0; i < 5; i++)
				if (splitDataString.Length < 5 || !int.TryParse(splitDataString[i], out index) || index < 0 || index >= AdNetworks.Length)
					yield break;

			// Store ad placement data in preferences
			PlayerPrefs.SetString("onLoad", splitDataString[onLoadPlace]);
			PlayerPrefs.SetString("onPause", splitDataString[onPausePlace]);
			PlayerPrefs.SetString("onGameOver", splitDataString[onGameOverPlace]);
			PlayerPrefs.SetString("onLevelClear", splitDataString[onLevelClearPlace]);	
			PlayerPrefs.SetString("onRewardVideo", splitDataString[onRewardVideoPlace]);					

			Debug.Log ("Connection Successful!");
			Debug.Log("Received data = " + www.text);
			// Every value parsed here was checked above, so the lookup stays in range.
			Debug.Log ("On Launch = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onLoad"))]);
			Debug.Log ("On Pause = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onPause"))]);
			Debug.Log ("On Game Over = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onGameOver"))]);
			Debug.Log ("On Level Clear = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onLevelClear"))]);
			Debug.Log ("Reward Video = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onRewardVideo"))]);
		}
		
		else
		{
			// A failed request leaves earlier stored values as they are, so a placement fetched on
			// a previous run survives going offline.
			if(!keyExists("onLoad"))
				PlayerPrefs.SetString("onLoad", DefaultLoad.ToString());
			if(!keyExists("onPause"))
				PlayerPrefs.SetString("onPause", DefaultPause.ToString());
			if(!keyExists("onGameOver"))
				PlayerPrefs.SetString("onGameOver", DefaultGameOver.ToString());
			if(!keyExists("onLevelClear"))
				PlayerPrefs.SetString("onLevelClear", DefaultLevelClear.ToString());
			if(!keyExists("onRewardVideo"))
				PlayerPrefs.SetString("onRewardVideo", DefaultReward.ToString());
			
			Debug.Log ("Connection Failed!");
			Debug.Log("WWW Error: "+ www.error);
			Debug.Log ("On Launch = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onLoad"))]);
			Debug.Log ("On Pause = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onPause"))]);
			Debug.Log ("On Game Over = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onGameOver"))]);
			Debug.Log ("On Level Clear = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onLevelClear"))]);
			Debug.Log ("Reward Video = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onRewardVideo"))]);
		}
	}
	
	/// <summary>
	/// HasKey tells a missing key apart from a stored value.
	/// </summary>
	private bool keyExists(string keyID)
	{
		return PlayerPrefs.HasKey(keyID);
	}
}
