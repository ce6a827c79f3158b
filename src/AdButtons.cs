/*
 * A MonoBehaviour whose Start and Update hooks contain no code.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdButtons : MonoBehaviour {	
	
	void Start () {
	}

	void Update () {
	
	}
}
