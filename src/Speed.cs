/*
 * Drives the player forward every frame at the shared speed in ReadVariables.insta.gameVar,
 * steering toward waypoints handed out by TargetManager and raising that speed once per second.
 * Other scripts reach it through the static insta to start a flight, follow ground height changes,
 * push the player back, stop or restart it. Vertical moves run as coroutines that write
 * transform.position alongside Move. StopPlayer and StartPlayer park the shared speed and restore
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
public class Speed : MonoBehaviour
{
	/// <summary>
	/// Starting speed, copied into the shared gameVar.speed in Start and again on every restart.
	/// </summary>
	public float TempSpeed;
	float tempCurrentPlayerSpeed;
	float tempPlayersStartingSpeed;
	private float height;
	private float miniDist;
	private float flyTime;
	private float flyStartY;
	private Vector3 playersSpeedPos; 
	private Quaternion playersSpeedRot;
	[HideInInspector]
	public Quaternion rotation;
	public static Speed insta;
	private float increaseTime = 1f;
	private float tempTime = 1f;
	int setTurnState;
	/// <summary>
	/// Per-frame growth ratio for turnSpeedMod. Start turns 10 into 1.01, and SmoothRotation
	/// recomputes it from gameVar.expFactor on every frame.
	/// </summary>
	private float exponentialFactor = 10f;
	private Vector3 currentTarget, nextTarget;
	private OnAxis onAxis;
	private float DistanceBetweenUpcomingPoints;
	private float AngleBtwUpcomingPoints;
	private float timeToTravel;
	/// <summary>
	/// Multiplier on the Slerp turn rate. It is reset to 1 or 3 at each waypoint, then grown or
	/// shrunk on every frame by exponentialFactor.
	/// </summary>
	private float turnSpeedMod = 1;
	[HideInInspector]
	public bool onGround = true;
	float t = 10f;
	float newPos,acceleration=0.01f;
	bool pit;
	void Awake()
	{
		insta = this;
		miniDist = 0.8f;
		height = transform.position.y;
	}
	// Use this for initialization
	void Start()
	{
		ReadVariables.insta.gameVar.speed = TempSpeed;
		tempPlayersStartingSpeed = ReadVariables.insta.gameVar.speed;
		playersSpeedPos = transform.position;
		playersSpeedRot = transform.rotation;
		if (TargetManager.insta == null)
		{
			Debug.LogError("Target Manager Missing");
		}
		// Fetches the first waypoint pair after 0.5 s rather than now; until then currentTarget is
		// the zero vector.
		Invoke("CalculateDifference", 0.5f);
		exponentialFactor = exponentialFactor / 1000f;
		if(setTurnState == 1)
		{
			turnSpeedMod = 3;
		}

		exponentialFactor = exponentialFactor + 1;
	} // fun

	// Update is called once per frame
	void Update()
	{
		if (!TargetManager.insta.targetFinished && ReadVariables.insta.gameVar.useDefinedPath && !ReadVariables.insta.gameVar.health.dead && GameManager.insta.startGame )
		{
			CheckDistance();
			Move();
		}
		// tempTime keeps counting while the increase is blocked, so the first allowed frame after
		// a stop or a death applies an increase at once.
		tempTime+= Time.deltaTime;
		if(tempTime > increaseTime)
		{
			if(GameManager.insta.startGame && !ReadVariables.insta.gameVar.health.dead && ReadVariables.insta.gameVar.speed !=0f)
			{
				tempTime = 0f;
			    // With increaseSpeedPerSec 0.5 and speed 10, speed is 10.5 after one second and 11
			    // after two. A speed of 0, as left by StopPlayer, is never raised.
			    ReadVariables.insta.gameVar.speed += ReadVariables.insta.gameVar.increaseSpeedPerSec;
			}
		}
	} // fun

	private void Move()
	{
		if(ReadVariables.insta.gameVar.useDefinedPath)
		{
			SmoothRotation();
			// The step per frame is speed × deltaTime along the facing, e.g. speed 12 at 60 fps
			// moves 0.2 units.
			transform.position += transform.forward * Time.deltaTime * ReadVariables.insta.gameVar.speed;
		}
		else
		{
			transform.position += transform.forward * Time.deltaTime * ReadVariables.insta.gameVar.speed;
		}
	}// fun

	void CheckDistance()
	{
		// Arrival means coming within 0.8 units of TargetManager's currentTarget; the next
		// waypoint is then taken and the turn multiplier is reset.
		if (miniDist > Vector3.Distance(transform.position, TargetManager.insta.currentTarget))
		{
			CalculateDifference();
			if (setTurnState == 1)
			{
				turnSpeedMod = 3;
			} else
			{
				turnSpeedMod = 1f;
			}

		} // if 
	} // fun

	private void SmoothRotation()
	{
		Vector3 relativePos = currentTarget - transform.position;
		rotation = Quaternion.LookRotation(relativePos);
		// Example: expFactor 10 gives 1.01, so in turnState 0 turnSpeedMod grows about 1.01^60 ≈
		// 1.82 times per second at 60 fps; turnState 1 shrinks it by the same ratio.
		exponentialFactor = 1 + ReadVariables.insta.gameVar.expFactor / 1000f;

		setTurnState = ReadVariables.insta.gameVar.turnState;
		if (setTurnState == 0)
		{
			turnSpeedMod = turnSpeedMod * exponentialFactor;
		}
		else if (setTurnState == 1)
		{
			turnSpeedMod = turnSpeedMod / exponentialFactor;
		}

		// turnState 3 snaps straight to the target. Other states turn by Slerp, whose step
		// deltaTime × turnSpeed × turnSpeedMod lands fully on the target once it reaches 1.
		if (setTurnState == 3)
		{
			transform.rotation = rotation;
		}
		else
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * ReadVariables.insta.gameVar.turnSpeed * turnSpeedMod);
		}
	} // fun

	public void CalculateDifference()
	{
		// Each call advances TargetManager's current and next indices by one, so every call moves
		// on by one waypoint.
		currentTarget = TargetManager.insta.SetCurrentTarget();
		nextTarget = TargetManager.insta.SetNextTarget();
	} // fun

	public void Fly(float time)
	{
		// A new flight stops any running one and starts the rise, hold and descent again with the
		// new time.
		StopCoroutine("CancelFly");
		flyTime = time;
		StartCoroutine("CancelFly");
	}

    /// <summary>
    /// Rises for 1.5 s toward the start height plus flyHeight, holds for flyTime seconds, then
    /// sinks for 1.5 s back to the start height. isJumping stays true the whole time. A flight
    /// picked up while already flying keeps the first one's start height.
    /// </summary>
    IEnumerator CancelFly()
	{
		if(!AnimationManager.insta.anim.GetBool("Fly"))
			flyStartY = transform.position.y;
		AnimationManager.insta.anim.SetBool("Fly", true);
		LaneAndJumpController.insta.isJumping = true;
		float goToSky = 1.5f;
		float backTOGround = 1.5f;
		while(goToSky >= 0)
		{
			goToSky -= 1f * Time.deltaTime;
			transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, flyStartY + ReadVariables.insta.gameVar.flyHeight, transform.position.z), 6f * Time.deltaTime);
			yield return 0;
		}
		while(flyTime > 0)
		{
			flyTime -= 1f * Time.deltaTime;
			yield return 0;
		}
		while(backTOGround >= 0)
		{
			backTOGround -= 1f * Time.deltaTime;
			transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, flyStartY, transform.position.z), 3f * Time.deltaTime);
			yield return 0;
		}
		AnimationManager.insta.anim.SetBool("Fly", false);
		LaneAndJumpController.insta.isJumping = false;
	}

	public void SetOnGround(float ypos)
	{
		// newPos is shared with the two ground coroutines. onGround doubles as their loop flag:
		// they end when it is set false, then set it back to true.
		newPos = ypos;
		onGround = true;
		// Ground above the player raises it and, unless it is jumping or doNotKillPlayer is set,
		// opens the revive option. Ground below lowers it; equal height does nothing.
		if (transform.position.y < newPos)
		{
			StartCoroutine("SetOnGroundUP");
			if(!LaneAndJumpController.insta.isJumping)
				if (!ReadVariables.insta.gameVar.health.doNotKillPlayer)
					Health.insta.ReviveOption(false);
		}
		else if(transform.position.y > newPos)
			StartCoroutine("SetOnGroundDown");
		
	}

	public IEnumerator SetOnGroundDown()
	{
		LaneAndJumpController.insta.StartCoroutine("JalravoJump");
		while(onGround)
		{
			// acceleration grows by 1 per frame, so the step speeds up: on frame 10 it is about 10
			// × 0.4 × deltaTime.
			acceleration +=1;
		    transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, newPos, transform.position.z), acceleration * 0.4f * Time.deltaTime);
			// Ends once the player is no more than 0.05 above newPos.
			if (transform.position.y <= newPos + 0.05f || transform.position.y <= newPos - 0.05f)
				onGround = false;
			yield return 0;
		}
		onGround = true;
		acceleration = 0.01f;
	}

	public IEnumerator SetOnGroundUP()
	{
		while(onGround)
		{
			acceleration +=1;
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, newPos, transform.position.z), acceleration * 3f * Time.deltaTime);
			// Ends once the player is no lower than 0.05 below newPos. Rising moves 3 per unit of
			// acceleration, against 0.4 when descending.
			if (transform.position.y >= newPos + 0.05f || transform.position.y >= newPos - 0.05f)
				onGround = false;
				
			yield return 0;
		}
		onGround = true;
		acceleration = 0.01f;
	}


	public void CallPullBack(float pullBackValue, bool fromPit)
	{
		pit = fromPit;
		StartCoroutine("PullBack", pullBackValue);
	}

	IEnumerator PullBack(float pullBackValue)
	{
		float t = 0f;
		AnimationManager.insta.Dead();
		while(t < 0.5f)
		{
			t += Time.deltaTime;
			// Moves back 2.8 × pullBackValue units per second for 0.5 s, about 1.4 units when
			// pullBackValue is 1.
			transform.position-= transform.forward * Time.deltaTime * 2.8f * pullBackValue;
			yield return 0;
		}
		// pit is a field, so a newer CallPullBack made before this finishes decides whether the
		// revive option opens.
		if(pit)
		Health.insta.ReviveOption(false);
    }

	public void StopPlayer()
	{
		// StartPlayer restores the value saved by the latest call here.
		tempCurrentPlayerSpeed = ReadVariables.insta.gameVar.speed;
		ReadVariables.insta.gameVar.speed =  0f;
	}

	public void StartPlayer()
	{
		ReadVariables.insta.gameVar.speed = tempCurrentPlayerSpeed;
	}

	void OnRestartPlayersSpeed()
	{
		ReadVariables.insta.gameVar.speed = TempSpeed;
	}

	public void OnRestart()
	{
		transform.rotation = playersSpeedRot;
		transform.position = playersSpeedPos;
		// Needs TargetManager's counters already reset, because this call advances them to pick
		// the first waypoint.
		CalculateDifference();
		OnRestartPlayersSpeed();
	}

	enum OnAxis
	{
		x, y, z
	}
}
