/*
 * Keeps this component enabled only while its renderer is visible to some camera.
 */
using UnityEngine;

public class VisibilityTest : MonoBehaviour
{
	void OnBecameVisible()
	{
		enabled = true;
	}
	void OnBecameInvisible()
	{
		enabled = false;
	}
}
