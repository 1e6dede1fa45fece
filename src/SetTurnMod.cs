/*
 * Data only: a turn mode, Grow 0, Shrink 1 or Snap 3, and a factor.
 */
using UnityEngine;

public class SetTurnMod : MonoBehaviour
{
	public enum TurnState
	{
		Grow = 0, Shrink = 1, Snap = 3
	}
	public TurnState turnState;
	public float exponentialFactor = 10f;
}
