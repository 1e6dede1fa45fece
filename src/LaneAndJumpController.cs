/*
 * Moves the player between three lanes and drives its jumps along a curve. While the game has
 * started, the path is in use and the player is alive, not reviving and not at the target, Update
 * reads swipes and, off Android, keyboard input too. Each input moves positionStand by one lane
 * and triggers a turn animation, and every frame eases the local position toward that lane. Jumps
 * run as the JalravoJump coroutine, and a jump asked for in the air can be queued to start on
 * landing.
 */
using UnityEngine;
using System.Collections;

public class LaneAndJumpController : MonoBehaviour
{
	public static LaneAndJumpController insta;
	
	public enum Position{ Middle = 0, Left = 1, Right = 2 };
	
	/// <summary>
	/// Used as a per-frame Lerp factor: at 6 and 60 fps each frame covers 10% of the remaining gap,
	/// so the player eases in rather than snapping.
	/// </summary>
	public float laneSwitchSpeed = 6f;
	private Vector3 playerPos;
	private Vector3 playersSpeedPos;
	[HideInInspector]
	public bool isJumping = false;
	private bool canDJump = false;
	private bool toDJump = false;
	private bool canSlide = false;
	[HideInInspector]
	public Position positionStand;
	private float defaultPos;
	
	private float acceleration = 0.1f;
	
	private bool onGround = true;
	
	private float startXPos;
	private float startYPos;
	private float startZPos;
	private float tempTime;
	private float jumpValue;
	private float initialPos;
	private float acValue;
	private float jumpMaxHeight;
	private float jumpTargetHeight;
	
	private float tempLaneDistance;
	
	private bool fallInPit;
	
    private InputManager swipeLogic;
	
	void Awake()
	{
		insta = this;
		// These captured values mark the middle lane; Left and Right are startXPos minus and plus
		// the lane distance.
		defaultPos = transform.localPosition.y;
		startXPos = transform.localPosition.x;
		startYPos = transform.localPosition.y;
		startZPos = transform.localPosition.z;
	}
	
	// Use this for initialization
	void Start ()
	{
		initialPos = transform.localPosition.y;
		jumpValue = transform.localPosition.y+ReadVariables.insta.gameVar.jumpValue;
		playerPos = transform.localPosition;
		// Lane distance is read once, so later changes to gameVar.laneDistance do not move the
		// lanes.
		tempLaneDistance = ReadVariables.insta.gameVar.laneDistance;
		swipeLogic = GetComponent<InputManager>();  
	}

	void Update()
	{
		if(GameManager.insta.startGame && !Health.insta.isInReviveMode && !TargetManager.insta.targetFinished && ReadVariables.insta.gameVar.useDefinedPath && !ReadVariables.insta.gameVar.health.dead)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				SwipeMovementControl();
			}
			else
			if(!ReadVariables.insta.gameVar.health.dead && !Health.insta.isInReviveMode)
			{
				SwipeMovementControl();
				InputManager.insta.KeyInput();
				KeyControll();
			}	
		}
	}
	
	/// <summary>
	/// One swipe moves one lane: from Left, a Right swipe reaches Middle, and a second swipe is
	/// needed for Right.
	/// </summary>
	void SwipeMovementControl()
	{
		InputManager.SwipeDirection direction = swipeLogic.getSwipeDirection();
		if(positionStand == Position.Middle)
		{
			if(direction == InputManager.SwipeDirection.Right)
			{
				positionStand = Position.Right;
				AnimationManager.insta.TurnRight();
			}
			else
			if(direction == InputManager.SwipeDirection.Left)
			{
				positionStand = Position.Left;
				AnimationManager.insta.TurnLeft();
			}
			// The Lerp also pulls y toward startYPos; while jumping, the coroutine resumes after
			// Update and overwrites y each frame.
			transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(startXPos, startYPos, startZPos), laneSwitchSpeed * Time.deltaTime);
		}
		else
		if(positionStand == Position.Left)
		{
			if(direction == InputManager.SwipeDirection.Right)
			{
				positionStand = Position.Middle;
				AnimationManager.insta.TurnRight();
			}
			transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(startXPos-tempLaneDistance, startYPos, startZPos), laneSwitchSpeed * Time.deltaTime);
		}
		else
		if(positionStand == Position.Right)
		{
			if(direction == InputManager.SwipeDirection.Left)
			{
				positionStand = Position.Middle;
				AnimationManager.insta.TurnLeft();
			}
			transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(startXPos+tempLaneDistance, startYPos, startZPos), laneSwitchSpeed * Time.deltaTime);
		}
		
		if(direction == InputManager.SwipeDirection.Duck)
		{
			// Slide fires only when the current state is not already the slide state, so repeated
			// swipes do not restart it.
			if(AnimationManager.insta.stateInfo.nameHash != AnimationManager.insta.slideStateHash)
				AnimationManager.insta.Slide();
		}

    if(direction == InputManager.SwipeDirection.Jump)
		{
			if(isJumping == false)
			{
				// Started by name so that StopCoroutine("JalravoJump") and StopAllCoroutines can
				// end it.
				StartCoroutine("JalravoJump");
			}
			else
			if(canDJump == true)
				toDJump = true;
		}
	}
	
	public void KeyControll()
	{	
        		if(positionStand == Position.Middle)
		{
			if(InputManager.insta.directInput == InputManager.DirectionInput.Right)
			{
				positionStand = Position.Right;
				AnimationManager.insta.TurnRight();
			}
			else
			if(InputManager.insta.directInput == InputManager.DirectionInput.Left)
			{
				positionStand = Position.Left;
				AnimationManager.insta.TurnLeft();
			}
			transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(startXPos, startYPos, startZPos), laneSwitchSpeed * Time.deltaTime);
		}
		else
		if(positionStand == Position.Left)
		{
			if(InputManager.insta.directInput == InputManager.DirectionInput.Right)
			{
				positionStand = Position.Middle;
				AnimationManager.insta.TurnRight();
			}
			transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(startXPos-tempLaneDistance, startYPos, startZPos), laneSwitchSpeed * Time.deltaTime);
		}
		else
		if(positionStand == Position.Right)
		{
			if(InputManager.insta.directInput == InputManager.DirectionInput.Left)
			{
				positionStand = Position.Middle;
				AnimationManager.insta.TurnLeft();
			}
			transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(startXPos+tempLaneDistance, startYPos, startZPos), laneSwitchSpeed * Time.deltaTime);
		}
		if(InputManager.insta.directInput == InputManager.DirectionInput.Up)
		{
			if(isJumping == false)
			{
				StartCoroutine("JalravoJump");
			}
			else
			if(canDJump == true)
				toDJump = true;			
		}

		if(InputManager.insta.directInput == InputManager.DirectionInput.Down)
		{
			if(AnimationManager.insta.stateInfo.nameHash != AnimationManager.insta.slideStateHash)
				AnimationManager.insta.Slide();
		}


	}
	IEnumerator JalravoJump()
	{
	  if(SoundManager.insta !=null)
	  {
		SoundManager.insta.PlayingSound("Jump", 1);
	  }
	  int tMod = 1;
		AnimationManager.insta.Jump();
		isJumping = true;
		canSlide = false;
		canDJump = false;
		toDJump = false;


		tempTime = 0;
		jumpMaxHeight = ReadVariables.insta.gameVar.jumpMax;
		jumpTargetHeight = ReadVariables.insta.gameVar.jumpTarget;
		// Each frame y = initialPos + jumpMax × curve(t); with jumpMax 2 and a curve value of 0.5,
		// y sits 1 above the start. The loop ends once y falls below jumpTarget.
		while(transform.localPosition.y >= jumpTargetHeight)
		{	
			tempTime+=Time.deltaTime*tMod;
			if(tempTime > ReadVariables.insta.jumpTimeOfJumpCurve-0.1f)
			{
				canSlide = true;
			}
			// 0.1 s before the curve's end time, isJumping is cleared and the coroutine is stopped
			// by name.
			if(tempTime > ReadVariables.insta.endTimeOfJumpCurve - 0.1f)
			{
				isJumping = false;
				StopCoroutine("JalravoJump");
			}
			acValue = jumpMaxHeight * ReadVariables.insta.gameVar.jumpCurve.jumpCurve.Evaluate(tempTime);
			transform.localPosition = new Vector3(transform.localPosition.x, initialPos + acValue, transform.localPosition.z); 
			yield return 0;
		}
		canDJump = false;
		isJumping = false;
		// A queued second jump restarts via PseudoJump after 0.01 s; isJumping is set true first
		// so input in that gap does not start another coroutine.
		if(toDJump == true)
		{
			isJumping = true;
			toDJump = false;
			Invoke("PseudoJump", 0.01f);
		}
	}
	
	void PseudoJump()
	{
		print("Sudp");
		StartCoroutine("JalravoJump");
	}

	
	public IEnumerator SetOnGroundDown(float ypos)
	{	
		while(onGround == true)
		{
			// acceleration grows by 1 per frame, so the step acceleration × 1.2 × deltaTime keeps
			// increasing: starting from 0.1, the first frame moves 1.32 × deltaTime.
			acceleration++;
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, ypos ,transform.position.z), acceleration * 1.2f * Time.deltaTime);
			// The fall ends once y is at most 0.05 above ypos; onGround is then reset to true and
			// acceleration to 0.01 for the next call.
			if(transform.position.y <= ypos +0.05f || transform.position.y <= ypos-0.05f)
			{
				onGround = false;
			}
			
			yield return 0;
			
		}
		onGround = true;
		acceleration = 0.01f;
	}
	
	public void OnRestart()
	{
		isJumping = false;
		positionStand = Position.Middle;
		// One movement step runs with the lane set to Middle before localPosition snaps back to
		// the position captured in Start and every coroutine, jump or fall, is stopped.
		SwipeMovementControl();
		transform.localPosition = playerPos;
		StopAllCoroutines();
	}
}
