/*
 * Tuning values for speed, turning, lanes, jumps and flying, plus a HealthVar; ReadVariables
 * creates one when none is assigned.
 */
using UnityEngine;

[CreateAssetMenu]
public class GameVarObject : ScriptableObject
{
	public float speed = 10f;
	public float increaseSpeedPerSec = 0.1f;
	public float turnSpeed = 5f;
	public int turnState = 0;
	public float expFactor = 10f;
	public float laneDistance = 1.5f;
	public float jumpValue = 1.62f;
	public float jumpMax = 1.62f;
	public float jumpTarget = 0f;
	public float flyHeight = 3f;
	public bool useDefinedPath = true;
	public JumpCurve jumpCurve;
	public HealthVar health = new HealthVar();
}
