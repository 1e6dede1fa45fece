/*
 * Records its start position in Awake; RestartGame puts it back there.
 */
using UnityEngine;

public class Asteroid : MonoBehaviour
{
	Vector3 myPos;

	void Awake()
	{
		myPos = transform.position;
	}

	public void RestartGame()
	{
		transform.position = myPos;
	}
}
