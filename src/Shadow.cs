/*
 * Makes this Shadow reachable through insta; it has no other behaviour.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
	public static Shadow insta;

	void Awake()
	{
		insta = this;
	}
}
