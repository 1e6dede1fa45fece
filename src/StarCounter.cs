/*
 * Counts the objects tagged Star at Start, times loopMultiply, and shares the total through the
 * static insta.
 */
using UnityEngine;

public class StarCounter : MonoBehaviour {

	public int totalNumberOfStarsInSThis;
	public static StarCounter insta;
	public int loopMultiply = 1;
	void Awake () {
		insta = this;
	}
	void Start () {
		totalNumberOfStarsInSThis = GameObject.FindGameObjectsWithTag ("Star").Length * loopMultiply;
	}
}
