/*
 * Turns keyboard and mouse input into one direction at a time. KeyInput runs once per call: a key
 * press arms it, and the first of A, D, W, S held sets directInput and disarms it. With nothing
 * armed, directInput is reset to Null, so a direction lasts one call. Another key leaves it armed,
 * so a later A, D, W or S held counts without a fresh press.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
	public static InputManager insta;

	public enum SwipeDirection
	{
		None, Left, Right, Jump, Duck
	}
	public enum DirectionInput
	{
		Null, Left, Right, Up, Down
	}
	[HideInInspector]
	public DirectionInput directInput;
	public float minSwipeDistance = 40f;

	bool activeInput;
	bool swipeArmed;
	Vector3 pressPos;

	void Awake()
	{
		insta = this;
	}

	public void KeyInput()
	{
		if (Input.anyKeyDown)
		{
			activeInput = true;
		}
		if (activeInput == true)
		{
			if (Input.GetKey(KeyCode.A) == true)
			{
				directInput = DirectionInput.Left;
				activeInput = false;
			}
			else if (Input.GetKey(KeyCode.D) == true)
			{
				directInput = DirectionInput.Right;
				activeInput = false;
			}
			else if (Input.GetKey(KeyCode.W) == true)
			{
				directInput = DirectionInput.Up;
				activeInput = false;
			}
			else if (Input.GetKey(KeyCode.S) == true)
			{
				directInput = DirectionInput.Down;
				activeInput = false;
			}
		}
		else
		{
			directInput = DirectionInput.Null;
		}
	}

	public SwipeDirection getSwipeDirection()
	{
		if (Input.GetMouseButtonDown(0))
		{
			pressPos = Input.mousePosition;
			swipeArmed = true;
		}
		if (Input.GetMouseButton(0) && swipeArmed)
		{
			Vector3 delta = Input.mousePosition - pressPos;
			// A drag of (30, -50) has magnitude about 58, over 40; |y| wins, so it is Duck.
			if (delta.magnitude > minSwipeDistance)
			{
				// Disarmed after one report, so a long drag yields a single swipe until the next
				// press.
				swipeArmed = false;
				if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
				{
					return delta.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
				}
				return delta.y > 0 ? SwipeDirection.Jump : SwipeDirection.Duck;
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			swipeArmed = false;
		}
		return SwipeDirection.None;
	}
}
