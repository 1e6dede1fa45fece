/*
 * Sets and clears the fall bool on the parent Animator; Start must run before Fall.
 */
using UnityEngine;

public class FallObject : MonoBehaviour
{

    Animator anim;
    void Awake()
    {

    }

    void Start()
    {
        anim = GetComponentInParent<Animator>();
    }
    

    public void Fall()
    {
        anim.SetBool("fall", true);
    }

    public void ResetAnimation()
    {
        anim.SetBool("fall", false);
    }
}
