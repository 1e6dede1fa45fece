/*
 * Plays the CameThreeSixty state on this object's Animator through PlayAnim, reachable through
 * insta.
 */
using UnityEngine;

public class CameThreeSixty : MonoBehaviour
{
	public static CameThreeSixty insta;
	Animator anim;

	void Awake()
	{
		insta = this;
		anim = GetComponent<Animator>();
	}

	public void PlayAnim()
	{
		anim.Play("CameThreeSixty");
	}
}
