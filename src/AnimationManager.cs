/*
 * Drives the rider's Animator through cached trigger and bool hashes. Most actions are forwarded
 * to the horse's HorseAnimationManager when one exists, and Dead also starts ZoroDeath. Update
 * caches the base layer's state each frame. PlayerRevived and OnRestart clear every pending
 * trigger before setting Run and Revived, so a trigger queued before death cannot fire after it.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour
{
	public static AnimationManager insta;
	[HideInInspector]
	public Animator anim;
	[HideInInspector]
	public AnimatorStateInfo stateInfo;

	[HideInInspector]
	public int runHash = Animator.StringToHash("Run");
	int idleHash = Animator.StringToHash("Idle");
	int jumpHash = Animator.StringToHash("Jump");
	int slideHash = Animator.StringToHash("Slide");
	int deathHash = Animator.StringToHash("Death");
	int fallHash = Animator.StringToHash("Fall");
	int turnLeftHash = Animator.StringToHash("TurnLeft");
	int turnRightHash = Animator.StringToHash("TurnRight");
	int reviveHash = Animator.StringToHash("Revived");

	[HideInInspector]
	public int slideStateHash = Animator.StringToHash("Base Layer.Slide");

	void Awake()
	{
		insta = this;
		anim = GetComponent<Animator>();
	}

	void Update()
	{
		// Refreshed every frame from layer 0, so stateInfo is at most one frame old.
		stateInfo = anim.GetCurrentAnimatorStateInfo(0);
	}

	public void Run()
	{
		anim.SetBool(runHash, true);
		if (HorseAnimationManager.insta != null)
		{
			HorseAnimationManager.insta.Run();
		}
	}

	public void Idle()
	{
		anim.SetTrigger(idleHash);
		if (HorseAnimationManager.insta != null)
		{
			HorseAnimationManager.insta.Idle();
		}
	}

	public void Jump()
	{
		anim.SetTrigger(jumpHash);
		if (HorseAnimationManager.insta != null)
		{
			HorseAnimationManager.insta.Jump();
		}
	}

	public void Slide()
	{
		// Slide and Fall change only the rider; the horse is not told.
		anim.SetTrigger(slideHash);
	}

	public void TurnLeft()
	{
		anim.SetTrigger(turnLeftHash);
		if (HorseAnimationManager.insta != null)
		{
			HorseAnimationManager.insta.TurnLeft();
		}
	}

	public void TurnRight()
	{
		anim.SetTrigger(turnRightHash);
		if (HorseAnimationManager.insta != null)
		{
			HorseAnimationManager.insta.TurnRight();
		}
	}

	public void Dead()
	{
		anim.SetTrigger(deathHash);
		if (HorseAnimationManager.insta != null)
		{
			HorseAnimationManager.insta.Dead();
		}
		if (ZoroDeath.insta != null)
		{
			ZoroDeath.insta.Death();
		}
	}

	public void Fall()
	{
		anim.SetTrigger(fallHash);
	}

	public void PlayerRevived()
	{
		ResetTriggers();
		anim.SetBool(runHash, true);
		anim.SetTrigger(reviveHash);
		if (HorseAnimationManager.insta != null)
		{
			HorseAnimationManager.insta.HorseRevived();
		}
	}

	public void OnRestart()
	{
		ResetTriggers();
		// Only OnRestart clears LevelC, by name since it has no cached hash.
		anim.SetBool("LevelC", false);
		anim.SetBool(runHash, true);
		anim.SetTrigger(reviveHash);
		if (HorseAnimationManager.insta != null)
		{
			HorseAnimationManager.insta.OnRestart();
		}
	}

	void ResetTriggers()
	{
		anim.ResetTrigger(idleHash);
		anim.ResetTrigger(jumpHash);
		anim.ResetTrigger(slideHash);
		anim.ResetTrigger(deathHash);
		anim.ResetTrigger(fallHash);
		anim.ResetTrigger(turnLeftHash);
		anim.ResetTrigger(turnRightHash);
		anim.ResetTrigger(reviveHash);
	}
}
