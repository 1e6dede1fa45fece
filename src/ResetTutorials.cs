/*
 * OnReset calls OnReset on every Tutorial that FindObjectsOfType finds.
 */
using UnityEngine;

public class ResetTutorials : MonoBehaviour
{
	public static ResetTutorials insta;

	void Awake()
	{
		insta = this;
	}

	public void OnReset()
	{
		foreach (Tutorial tutorial in FindObjectsOfType<Tutorial>())
		{
			tutorial.OnReset();
		}
	}
}
