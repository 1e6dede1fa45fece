/*
 * Animates an animal that reacts once when the player enters its sphere trigger. A tiger turns to
 * face the player's position plus offsets and plays the action chosen in the inspector, and can
 * jump when the player comes near. An elephant only plays the action. Each action sets an Animator
 * trigger plus the flags that Update uses to move the object forward. RestartGame puts it back at
 * its Awake position and re-enables the trigger.
 */
using UnityEngine;
using System.Collections;

public class TigerGameScript : MonoBehaviour {

	public bool elephant;
	public bool tiger;
	public bool takeJumpWenCloseToPlayer;
	public GameObject player;
	public float angleOffSet;
	public float distanceOffSet;
	public float disableInSec;
	public float speed;
	public float jumpDistance = 20f;
	Animator anim;
	bool startTimer;
	bool StartRunning;
	bool StartWalking;
	bool jump;
	float time;
	Vector3 myPos;
	public enum PlayAnimation 
	{
		idleAnim, walkAnim, runAnim, roarAnim, jumpAnim
	};
	public PlayAnimation playAnimation;
	
	Vector3 lookPos;
	Vector3 playerPos;
	Quaternion rotation;
	Vector3 finalRotation;
	
	Transform tempTrans;

	float miniDist = 2.8f;
	bool waitingToJump = true;
	void Awake()
	{
		anim = GetComponent<Animator>();
		// Spawn position that RestartGame moves the object back to.
		myPos = gameObject.transform.position;
	}

	// Update is called once per frame
	void Update () 
	{
		if(StartRunning)
		{
			// Flags are checked in the order run, walk, jump, so only one speed applies per frame.
			// Running and jumping move at twice speed, walking at speed, in local forward units
			// per second.
			transform.Translate(Vector3.forward * Time.deltaTime * 2f * speed);
		}
		else if (StartWalking)
		{
			transform.Translate(Vector3.forward *  Time.deltaTime * speed);
		}
		else if (jump)
		{
			transform.Translate( Vector3.forward *  Time.deltaTime * 2f * speed);
		}
	} // fun

	public void Idle()
	{
		anim.SetTrigger("Idle");
		StartWalking = false;
		StartRunning = false;

	} // fun

	public void Roar()
	{
		
		StartWalking = false;
		StartRunning = false;
		anim.SetTrigger("Roar");
	} // fun
	
	public void Run()
	{

		StartWalking = false;
		StartRunning = true;
		jump = false;
		anim.SetTrigger("Run");

	} // fun

	public void Jump()
	{
		
		StartWalking = false;
		StartRunning = false;
		jump = true;
		anim.SetTrigger("Jump");
	} // fun

	public void Walk()
	{
		StartWalking = true;
		StartRunning = false;
		anim.SetTrigger("Walk");
	}

	public void PlayAnim()
	{
		startTimer = true;
	    switch(playAnimation)
		{
			case PlayAnimation.idleAnim: Idle();
			break;
			case PlayAnimation.walkAnim: Walk();
			break;
			case PlayAnimation.runAnim: Run();
			break;
			case PlayAnimation.roarAnim: Roar();
			break;
			case PlayAnimation.jumpAnim: Jump();
			break;
			default: break;
		}
	} // fun

	void OnTriggerEnter(Collider other)
	{
		if(tiger)
		{
			// The look-at uses the Speed object found above the entering collider, and runs before
			// the Player tag check.
			tempTrans = other.GetComponentInParent<Speed>().gameObject.transform;

			// The aim point is shifted along world z by distanceOffSet, and y is dropped so the
			// turn is only around the vertical axis. angleOffSet then adds to the yaw: 30 turns it
			// 30 degrees further.
			playerPos = new Vector3( tempTrans.position.x, tempTrans.position.y, tempTrans.position.z + distanceOffSet);
			lookPos = playerPos - transform.position;
			lookPos.y = 0;
			rotation = Quaternion.LookRotation(lookPos);
			finalRotation = new Vector3(rotation.eulerAngles.x,rotation.eulerAngles.y + angleOffSet,rotation.eulerAngles.z);
			
            transform.localRotation = Quaternion.Euler(finalRotation);
			if(other.tag == "Player")
			{
				PlayAnim();
				if(takeJumpWenCloseToPlayer)
					StartCoroutine("FollowPlayer");
			}
				
			
		}

		else if(elephant)
		{
			if(other.tag == "Player")
			   PlayAnim();
		}
		// The trigger fires only once per run, for the player. RestartGame re-enables it.
		if(other.tag == "Player")
			GetComponent<SphereCollider>().enabled = false;
	}
	/// <summary>
	/// Checks about every frame until the player is within jumpDistance, then jumps. After 0.8 s it
	/// switches to running. waitingToJump ends the loop and is reset by RestartGame.
	/// </summary>
	IEnumerator FollowPlayer()
	{

		while(waitingToJump)
		{
			if(	Vector3.Distance(transform.position,  player.transform.position) < jumpDistance)
				{
					Jump();
					waitingToJump = false;
				}
			// Waits at least 0.01 s, so at 60 fps the check runs about once per frame.
			yield return new WaitForSeconds(0.01f);
		}
		yield return new WaitForSeconds(0.8f);
		Run();
	}

	public void  RestartGame()
	{
		transform.position = myPos;
		startTimer = false;
		StartWalking = false;
		StartRunning = false;
		jump = false;
		time = 0;
		// Stops FollowPlayer, and waitingToJump is reset so that the next FollowPlayer waits for
		// the player again.
		StopAllCoroutines();
		waitingToJump = true;
		GetComponent<SphereCollider>().enabled = true;
	}
}
