/*
 * Drives a scripted animal that, when the player enters its sphere trigger, plays one chosen
 * animation and moves forward, then hides itself after a delay. OnTriggerEnter picks the action
 * through PlayAnim, which sets an Animator trigger and the walking or running flags that Update
 * turns into forward movement each frame. PlayAnim also starts a timer that Update advances; once
 * it passes disableInSec the object is deactivated. A tiger turns to face the player on entry and
 * can poll distance in FollowPlayer to jump when close, and RestartGame restores position, flags,
 * timer and trigger.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Animals : MonoBehaviour
{

    /// <summary>
    /// PlayAnim maps each value to one of the five action methods; the Inspector choice decides
    /// what the animal does on trigger.
    /// </summary>
    public enum PlayAnimation
    {
        idleAnim, walkAnim, runAnim, roarAnim, jumpAnim
    }
    public bool elephant;
    public bool tiger;
    /// <summary>
    /// Read only in the tiger branch of OnTriggerEnter.
    /// </summary>
    public bool takeJumpWenCloseToPlayer;
    public GameObject player;
    /// <summary>
    /// Degrees added to the yaw computed toward the player.
    /// </summary>
    public float angleOffSet;
    /// <summary>
    /// World-space distance to player below which FollowPlayer jumps.
    /// </summary>
    public float jumpDistance = 20;
    public float distanceOffSet;
    /// <summary>
    /// Seconds after PlayAnim before the object hides; with 0 it hides on the first frame after the
    /// timer starts.
    /// </summary>
    public float disableInSec;
    /// <summary>
    /// Units per second when walking; running and jumping move at twice this.
    /// </summary>
    public float speed;
    float miniDist = 2.8f;
    Animator anim;
    bool startTimer;
    bool StartRunning;
    bool StartWalking;
    float time;
    public PlayAnimation playAnimation;
    Vector3 lookPos;
    Vector3 playerPos;
    Quaternion rotation;
    Vector3 finalRotation;
    Transform tempTrans;
    Vector3 myPos;
    /// <summary>
    /// Keeps FollowPlayer polling; cleared after the jump and set again in RestartGame.
    /// </summary>
    bool waitingToJump = true;
    // Use this for initialization
    void Awake()
    {
        anim = GetComponent<Animator>();
        // World start position, put back by RestartGame.
        myPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (StartRunning)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * 2 * speed);
        }
        else if (StartWalking)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
        }
        if (startTimer)
        {
            time += Time.deltaTime;
        }
        // Example: disableInSec 4 and 60 fps, so time passes 4 after about 241 frames and the
        // object turns off.
        if (time > disableInSec)
        {
            gameObject.SetActive(false);
        }



    }

    public void Idle()
    {

        anim.SetTrigger("Idle");
        StartWalking = false;
        StartRunning = false;
    }

    public void Roar()
    {
        StartWalking = false;
        StartRunning = false;
        anim.SetTrigger("Roar");
    }

    public void Run()
    {
        StartWalking = false;
        StartRunning = true;
        anim.SetTrigger("Run");
    }
    /// <summary>
    /// Jump keeps the running movement so the animal carries on forward during the jump animation.
    /// </summary>
    public void Jump()
    {
        StartWalking = false;
        StartRunning = true;
        anim.SetTrigger("Jump");
    }
    public void Walk()
    {

        StartWalking = true;
        StartRunning = false;
        anim.SetTrigger("Walk");
    }

    public void PlayAnim()
    {
        // The hide timer starts for every action, idle included.
        startTimer = true;
        print("sta");
        switch (playAnimation)
        {
            case PlayAnimation.idleAnim:
                Idle();
                break;
            case PlayAnimation.walkAnim:
                Walk();
                break;
            case PlayAnimation.runAnim:
                Run();
                break;
            case PlayAnimation.roarAnim:
                Roar();
                break;
            case PlayAnimation.jumpAnim:
                Jump();
                break;
            default:
                break;
        }
    }

    void OnTriggerEnter(Collider other)
    {

        if (tiger)
        {
            
            // The facing target comes from the entering collider's parent with a Speed component,
            // using its local position shifted by distanceOffSet on z.
            tempTrans = other.GetComponentInParent<Speed>().gameObject.transform;
            playerPos = new Vector3(tempTrans.localPosition.x, tempTrans.localPosition.y, tempTrans.localPosition.z + distanceOffSet);

            lookPos = playerPos - transform.localPosition;
            // Zeroing y keeps the rotation to yaw only, so the tiger does not tilt up or down.
            lookPos.y = 0;
            rotation = Quaternion.LookRotation(lookPos);
            finalRotation = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y + angleOffSet, rotation.eulerAngles.z);
            transform.localRotation = Quaternion.Euler(finalRotation);
            if (other.tag == "Player")
            {
                PlayAnim();
                if (takeJumpWenCloseToPlayer)
                {
                    // Started by name; it runs until the jump fires or the object is disabled.
                    StartCoroutine("FollowPlayer");
                }
            }
        }
        else if (elephant)
        {
            if (other.tag == "Player")
            {

                PlayAnim();

            }
        }
        // The sphere trigger fires once, for the player. RestartGame turns it back on.
        if (other.tag == "Player")
            GetComponent<SphereCollider>().enabled = false;
    }

    IEnumerator FollowPlayer()
    {
        print("Follow");
        while (waitingToJump)
        {
            // Checked every 0.02 s of scaled time rather than every frame.
            if(Vector3.Distance(transform.position,player.transform.position)< jumpDistance)
            {
                Jump();
                waitingToJump = false;
            }
            yield return new WaitForSeconds(0.02f);
        }
    }

    public void RestartGame()
    {
        // Order does not matter here; reactivating also lets a hidden animal trigger again.
        transform.position = myPos;
        startTimer = false;
        gameObject.SetActive(true);
        StartWalking = false;
        StartRunning = false;
        time = 0;
        waitingToJump = true;
        GetComponent<SphereCollider>().enabled = true;
    }
}
