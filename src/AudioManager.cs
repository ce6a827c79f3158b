using UnityEngine;

public class AudioManager
{
	/// <summary>
	/// Plays the clip of the sound set as a 3D sound from the target.
	/// </summary>
	public void PlaySFX3D (string soundSet, GameObject target, string clip)
	{
		AudioSource source = target.GetComponent<AudioSource> ();
		if (source == null)
			source = target.AddComponent<AudioSource> ();
		source.clip = Resources.Load (soundSet + "/" + clip) as AudioClip;
		source.spatialBlend = 1;
		source.Play ();
	}
}
