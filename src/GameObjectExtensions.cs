/*
 * Extension that starts every particle system on the object and on all its descendants.
 */
using UnityEngine;

public static class GameObjectExtensions
{
	public static void PlayInChildren (this GameObject gameObject)
	{
		foreach (ParticleSystem particles in gameObject.GetComponentsInChildren<ParticleSystem> ())
			particles.Play ();
	}
}
