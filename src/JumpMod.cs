/*
 * Holds two jump height values, set per instance in the Inspector.
 */
using UnityEngine;
public class JumpMod : MonoBehaviour
{
	public float jumpTargetHeight;
	public float jumpMaxHeight = 1.62f;
}
