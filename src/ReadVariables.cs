/*
 * Shares one GameVarObject through insta, creating it and its JumpCurve when unassigned. Awake
 * takes the curve's highest key and its last key: with the default curve, jumpTimeOfJumpCurve is
 * 0.35 and endTimeOfJumpCurve is 0.7. It saves the scene's turn and jump values, so OnRestart can
 * restore them and clear the death flags.
 */
using UnityEngine;

public class ReadVariables : MonoBehaviour
{
	public static ReadVariables insta;
	public GameVarObject gameVar;
	[HideInInspector]
	public float jumpTimeOfJumpCurve;
	[HideInInspector]
	public float endTimeOfJumpCurve;

	int sceneTurnState;
	float sceneExpFactor;
	float sceneJumpMax;
	float sceneJumpTarget;

	void Awake()
	{
		insta = this;
		if (gameVar == null)
		{
			gameVar = ScriptableObject.CreateInstance<GameVarObject>();
		}
		if (gameVar.jumpCurve == null)
		{
			gameVar.jumpCurve = ScriptableObject.CreateInstance<JumpCurve>();
		}

		Keyframe[] keys = gameVar.jumpCurve.jumpCurve.keys;
		// On equal values the earliest key stays the peak, since only a strictly higher value
		// replaces it.
		Keyframe peak = keys[0];
		foreach (Keyframe key in keys)
		{
			if (key.value > peak.value)
			{
				peak = key;
			}
		}
		jumpTimeOfJumpCurve = peak.time;
		endTimeOfJumpCurve = keys[keys.Length - 1].time;

		sceneTurnState = gameVar.turnState;
		sceneExpFactor = gameVar.expFactor;
		sceneJumpMax = gameVar.jumpMax;
		sceneJumpTarget = gameVar.jumpTarget;
	}

	public void OnRestart()
	{
		gameVar.health.dead = false;
		gameVar.health.ifRevived = false;
		gameVar.turnState = sceneTurnState;
		gameVar.expFactor = sceneExpFactor;
		gameVar.jumpMax = sceneJumpMax;
		gameVar.jumpTarget = sceneJumpTarget;
	}
}
