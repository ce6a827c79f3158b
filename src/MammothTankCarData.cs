/*
 * Serializable plain container of vehicle tuning values and live speed state; it holds no logic,
 * so code elsewhere reads and writes every field.
 */
using UnityEngine;
 
[System.Serializable]
public class MammothTankCarData
{	
	//Public
	public float strength = 80.0f;
	public float hoverOffset = .08f;
	public float maxWheelTurn = 45;
	public float maxSpeed;
	public float maxSpeedInverse;
	public float accelerationGain;
	public float decelerationGain;
	public float turnGain;
	public float drag;
	public float grip;
	public float damping;
	public float mass;
	/// <summary>
	/// The live speed values sit beside the tuning values, so they are serialized with them.
	/// </summary>
	public float currentSpeed;
	public float currentSpeedPerc;
	public string soundSet;
	public CarSound sound;
}
