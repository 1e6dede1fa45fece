/*
 * Drives the horse's Animator through trigger and bool parameters for idle, run, jump, turn and
 * death. Awake publishes the instance through the static insta, and Start fetches the Animator, so
 * no method may be called before Start. HorseRevived and OnRestart clear every pending trigger,
 * force the Run state, notify ZoroDeath and then fire the revive trigger.
 */
using UnityEngine;
public class HorseAnimationManager : MonoBehaviour
{
	[HideInInspector]
	public Animator anim;
	private float speed_Run = 0;
	private float default_Speed_Run;
	
	[HideInInspector]
	public AnimatorStateInfo stateInfo;
	
	public delegate void AnimationHandle();
	
	
	[HideInInspector]
	public int reviveHash = Animator.StringToHash("HRevived");
	
	//Trigger
	[HideInInspector]
	public int idleHash = Animator.StringToHash("HIdle");
	[HideInInspector]
	public int runHash = Animator.StringToHash("HRun");
	[HideInInspector]
	public int jumpHash = Animator.StringToHash("HJump");
	[HideInInspector]
	public int deathHash = Animator.StringToHash("HDeath");
	[HideInInspector]
	public int turnLeftHash = Animator.StringToHash("HTurnLeft");
	[HideInInspector]
	public int turnRightHash = Animator.StringToHash("HTurnRight");
	
	//State
	[HideInInspector]
	public int runStateHash = Animator.StringToHash("Base Layer.Run");
	[HideInInspector]
	public int idleStateHash = Animator.StringToHash("Base Layer.Idle");
	[HideInInspector]
	public int jumpStateHash = Animator.StringToHash("Base Layer.Jump");
	[HideInInspector]
	public int deathStateHash = Animator.StringToHash("Base Layer.Death");
	[HideInInspector]
	public int turnLeftStateHash = Animator.StringToHash("Base Layer.TurnLeft");
	[HideInInspector]
	public int turnRightStateHash = Animator.StringToHash("Base Layer.TurnRight");
	[HideInInspector]
	public int shootStateHash = Animator.StringToHash("Base Layer.Shoot");
	private Vector3 boxCollider = new Vector3();
	private float t;
	private BoxCollider bc;
	public static HorseAnimationManager insta;
	private Animator horseManAnim;
	
	void Awake () 
	{
        insta = this;
    }
    
	void Start ()
    {		
		// Until this runs anim is null, and every method below would throw.
		anim = GetComponent<Animator>();
	}  
    	
	public AnimationHandle horseAnimationState;
	
	public void Idle() 
	{
        // Idle fires HLevelC by name rather than idleHash, then clears the same HRun bool that Run
        // sets.
        anim.SetTrigger("HLevelC");	
		anim.SetBool("HRun", false);
	}
	
	public void Run()
	{
		anim.SetBool("HRun", true);
	}

	public void Jump()
	{
	
		anim.SetTrigger(jumpHash);
	}
	
	public void Dead()
	{
		// The neigh plays 0.6 seconds after the death trigger; Invoke finds DelayInHorseSound by
		// name, so renaming that method silently drops the sound.
		Invoke("DelayInHorseSound", 0.6f);

		anim.SetTrigger(deathHash);
	}
	
	void DelayInHorseSound()
	{
		if(SoundManager.insta != null)
		{
			SoundManager.insta.PlayingSound("HorseN", 0.1f);
		}
	}
	
	public void TurnLeft()
	{
		
		anim.SetTrigger(turnLeftHash);
	}
	
	public void TurnRight()
	{
		anim.SetTrigger(turnRightHash);
	}
	
	public void HorseRevived()
	{
		// Pending triggers from before death are cleared so none fires once the Run state is
		// forced.
		anim.ResetTrigger(idleHash);
		anim.ResetTrigger(turnLeftHash);
		anim.ResetTrigger(turnRightHash);
		anim.ResetTrigger(deathHash);
		anim.ResetTrigger(jumpHash);
		anim.ResetTrigger(reviveHash);
				
		anim.SetBool(runHash,false);
		// runHash hashes HRun, the same bool Run sets; Play jumps straight to Base Layer.Run
		// without waiting on transitions.
		anim.Play(runStateHash);
		
		if(ZoroDeath.insta!=null)
		{
			ZoroDeath.insta.OnRevive();
		}
		anim.SetTrigger("HRevived");	
	}
	
	public void OnRestart()
	{
		anim.ResetTrigger(idleHash);
		anim.ResetTrigger(turnLeftHash);
		anim.ResetTrigger(turnRightHash);
		anim.ResetTrigger(deathHash);
		anim.ResetTrigger(jumpHash);
		anim.ResetTrigger(reviveHash);
				
		anim.SetBool(runHash, false);
		// Unlike HorseRevived, restart sets HRun back to true right after clearing it, and it
		// calls ZoroDeath.OnReset instead of OnRevive.
		Run();
		anim.Play(runStateHash);
		
		if(ZoroDeath.insta!=null)
		{
			ZoroDeath.insta.OnReset();
		}
		anim.SetTrigger("HRevived");	
	}

}
