/*
 * Moves a character through a death motion and puts it back on reset or revive. Death starts a
 * coroutine that, after two short waits, moves the transform under the object holding Speed. Each
 * frame it then eases the character toward a point that follows the lane controller's x and a jump
 * curve's height. OnReset and OnRevive stop the coroutine and restore the parent, rotation and
 * position.
 */
using System.Collections;
using UnityEngine;


public class ZoroDeath : MonoBehaviour
{

    public JumpCurve jc;
    public Transform parentTrans;
    public Vector3 startPos;
    private Quaternion startQut;
    private float waitT1 = 0.49f;
    private float waitT2 = 0.06f;
    private Vector3 positionAfterDeath;
    private float speed = 2.06f;
    
    private Transform deathParent;
    /// <summary>
    /// Holds the instance whose Awake ran last, so other scripts can reach it without a reference.
    /// </summary>
    public static ZoroDeath insta;

    float deathTime = 5f;
    float takeUp;

    public Vector3 NewPos;
   
    

    private void Awake()
    {
        insta = this;
    }
    void Start()
    {
        
        startPos = transform.localPosition; // set start position as character position 
        startQut = transform.localRotation;
        positionAfterDeath = new Vector3(0, -0.703f, -1.61f);
        
           // Needs a Speed component on this object or one of its parents; Death moves the
           // transform under it, so the motion is no longer relative to parentTrans.
           deathParent = gameObject.GetComponentInParent<Speed>().gameObject.transform;

        



    }   
    public void Death()
    {      
        
        StartCoroutine("IZoroDeath");        
    }

    void Alive()
    {
       
    }

    IEnumerator IZoroDeath()
    {
        yield return new WaitForSeconds(waitT1);
        transform.parent = deathParent;
        float curveValue = 0;
        float curveTime = 0;
        yield return new WaitForSeconds(waitT2);
        
        // deathTime starts at 5, so the first run loops for about 4 seconds; afterwards it is left
        // at 2, so later runs loop for about 1 second.
        while (deathTime > 1f)
        {
            deathTime -= Time.deltaTime;

            curveTime += Time.deltaTime;
            curveValue = jc.jumpCurve.Evaluate(curveTime);
            
            

            // The lerp factor is 2 × 2.06 × frame time, about 0.07 at 60 fps, so each frame closes
            // that fraction of the remaining gap while the target's x follows the lane controller.
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(LaneAndJumpController.insta.gameObject.transform.localPosition.x, positionAfterDeath.y + curveValue, positionAfterDeath.z), 2*speed * Time.deltaTime);
            yield return 0;
        }
        deathTime = 2f;
        
    }
    
    public void OnReset()
    {
            
        StopCoroutine("IZoroDeath");
        transform.parent = parentTrans;
        // Multiplying y by 0 puts the character at height 0 under parentTrans, not at its recorded
        // start height.
        NewPos = new Vector3(startPos.x, startPos.y * 0, startPos.z);
        transform.localRotation = startQut;
        transform.localPosition = NewPos;
           

    }
    public void OnRevive()
    {
        

            StopCoroutine("IZoroDeath");
        transform.parent = parentTrans;

        NewPos = new Vector3(startPos.x, startPos.y * 0, startPos.z);
        transform.localRotation = startQut;

        transform.localPosition = NewPos;
        

    }


}
