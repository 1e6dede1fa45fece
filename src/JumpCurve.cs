/*
 * The jump's height curve: 0 at 0 s, a peak of 1 at 0.35 s, 0 at 0.7 s.
 */
using UnityEngine;

public class JumpCurve : ScriptableObject
{
	public AnimationCurve jumpCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.35f, 1f), new Keyframe(0.7f, 0f));
}
