/*
 * Shows a swipe hint when the player enters this trigger, then waits for the matching input. On
 * entry it sets the first child's sprite, fires the child's "Blink" trigger and arms one direction
 * flag chosen by selectGesture. Each frame Update reads keys or pointer into directInput. When the
 * armed direction arrives, it clears the flag, sets Time.timeScale to 1 and fires "OffBlink".
 * Input is read only while ReadVariables reports the player alive, and off Android only while
 * Health is not in revive mode.
 */
using UnityEngine;


public class Tutorial : MonoBehaviour
{
    public Sprite SwipeDown;
    public Sprite SwipeUp;
    public Sprite SwipeLeft;
    public Sprite SwipeRight;

    public GestureType selectGesture;
    public enum GestureType
    {
        SwipeDown, SwipeUp, SwipeLeft, SwipeRight
    }
    [HideInInspector]
    public Position positionStand;
    public enum Position
    {
        Middle, Left, Right
    }

    /// <summary>
    /// Both come from the first child in Start, so this object needs a child carrying a
    /// SpriteRenderer and an Animator.
    /// </summary>
    private SpriteRenderer childSp;
    private Animator childAnim;

    /// <summary>
    /// Armed by OnTriggerEnter, cleared by the matching Swipe method or OnReset. Update checks them
    /// in the order up, down, left, right and serves only the first one set.
    /// </summary>
    private bool up;
    private bool down;
    private bool left;
    private bool right;

    /// <summary>
    /// True while a press has started but no direction has been taken from it yet. KeyInput and
    /// TouchInput share this flag, so on desktop a key press can arm the pointer check and the
    /// reverse.
    /// </summary>
    private bool activeInput;
    public enum DirectionInput
    {
        Null,Left,Right,Up,Down
    }
    private Vector2 currentPos;
    /// <summary>
    /// Holds the last direction read, or Null. Each direction lasts about one frame, because both
    /// readers reset it to Null on later frames.
    /// </summary>
    Tutorial.DirectionInput directInput;
    /// <summary>
    /// Compared with Input.mousePosition, so it is in screen pixels.
    /// </summary>
    private float minSwipeDistance = 40;

    void Start()
    {
        childSp = transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
        childAnim = transform.GetChild(0).gameObject.GetComponent<Animator>();
    }

    void Update()
    {
        // On Android only the pointer is read, and revive mode is not checked.
        if (Application.platform == RuntimePlatform.Android && ReadVariables.insta.gameVar.health.dead == false)
        {
            TouchInput();
        }
        else if (ReadVariables.insta.gameVar.health.dead == false)
        {
            if (Health.insta.isInReviveMode == false)
            {
                KeyInput();
                TouchInput();
            }
        }

        // The input is read earlier in this same frame, so a direction detected now is seen before
        // it resets to Null.
        if (up == true)
        {
            SwipeUpToJump();
        }
        else if (down == true)
        {
            SwipeDownToSlide();
        }
        else if (left == true)
        {
            SwipeLeftToTakeLeft();
        }
        else if (right == true)
        {
            SwipeRightToTakeRight();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            childAnim.SetTrigger("Blink");
            switch (selectGesture)
            {
                case GestureType.SwipeUp:
                    childSp.sprite = SwipeUp;
                    up = true;
                break;

                case GestureType.SwipeDown:
                    childSp.sprite = SwipeDown;
                    down = true;
                break;

                case GestureType.SwipeLeft:
                    // If the player is already in the left lane, no hint is shown and the flag
                    // stays clear, so nothing waits for a left swipe.
                    if (LaneAndJumpController.insta.positionStand != LaneAndJumpController.Position.Left)
                    {
                        childSp.sprite = SwipeLeft;
                        left = true;
                    }
                    else
                    {
                        childSp.sprite = null;
                        left = false;
                        Time.timeScale = 1;
                    }
                break;

                case GestureType.SwipeRight:
                    if (LaneAndJumpController.insta.positionStand != LaneAndJumpController.Position.Right)
                    {
                        childSp.sprite = SwipeRight;
                        right = true;
                    }
                    else
                    {
                        childSp.sprite = null;
                        right = false;
                        Time.timeScale = 1;
                    }
                break;
            }
        }
    }

    private void SwipeDownToSlide()
    {
        // Any other direction leaves the flag set, so the hint stays until the right swipe comes.
        if (directInput == DirectionInput.Down)
        {
            down = false;
            Time.timeScale = 1;
            childAnim.SetTrigger("OffBlink");
        }
    }

    private void SwipeUpToJump()
    {
        if (directInput == DirectionInput.Up)
        {
            up = false;
            Time.timeScale = 1;
            childAnim.SetTrigger("OffBlink");
        }
    }

    private void SwipeRightToTakeRight()
    {
        if (directInput == DirectionInput.Right)
        {
            right = false;
            Time.timeScale = 1;
            childAnim.SetTrigger("OffBlink");
        }
    }
    private void SwipeLeftToTakeLeft()
    {
        if (directInput == DirectionInput.Left)
        {
            left = false;
            Time.timeScale = 1;
            childAnim.SetTrigger("OffBlink");
        }
    }

    /// <summary>
    /// Clears the flags but not directInput or the child's sprite.
    /// </summary>
    public void OnReset()
    {
        up = false;
        down = false;
        left = false;
        right = false;
        childAnim.SetTrigger("Reset");
    }
    public void TouchInput()
    {
        // Uses the mouse-button API, which Unity also feeds from the first touch by default.
        if (Input.GetMouseButtonDown(0))
        {
            currentPos = Input.mousePosition;
            activeInput = true;
        }
        if(Input.GetMouseButton(0) == true)
        {
            if(activeInput == true)
            {
                // Horizontal movement is tested first. A drag of (50, 60) pixels gives Right,
                // while (10, 60) gives Up.
                if(Input.mousePosition.x - currentPos.x > minSwipeDistance)
                {
                    directInput = Tutorial.DirectionInput.Right;
                    activeInput = false;
                }
                else if(Input.mousePosition.x - currentPos.x < -minSwipeDistance)
                {
                    directInput = Tutorial.DirectionInput.Left;
                    activeInput = false;
                }
                else if(Input.mousePosition.y - currentPos.y > minSwipeDistance)
                {
                    directInput = Tutorial.DirectionInput.Up;
                    activeInput = false;
                }
                else if(Input.mousePosition.y - currentPos.y < -minSwipeDistance)
                {
                    directInput = Tutorial.DirectionInput.Down;
                    activeInput = false;
                }
            }
            else
            {
                // Once a direction is taken, it resets to Null on the next frame the button is
                // still held. A new swipe needs a fresh press.
                directInput = Tutorial.DirectionInput.Null;
            }
        }
        // Releasing clears any direction. A press with less than 40 pixels of movement stays armed
        // until the next press.
        if(Input.GetMouseButtonUp(0))
        {
            directInput = Tutorial.DirectionInput.Null;
        }
        // The pointer is stored only while no swipe is armed, so an armed swipe is measured from
        // the press: it counts once the pointer is more than 40 pixels from there.
        if (activeInput == false)
            currentPos = Input.mousePosition;
    }
    public void KeyInput()
    {
        // Any key press arms this, and a held WASD key then gives one direction. A press of any
        // other key stays armed until W, A, S or D is held.
        if(Input.anyKeyDown)
        {
            activeInput = true;
        }
        if(activeInput == true)
        {
            if (Input.GetKey(KeyCode.A) == true)
            {
                directInput = Tutorial.DirectionInput.Left;
                activeInput = false;
            }
            else if (Input.GetKey(KeyCode.D) == true)
            {
                directInput = Tutorial.DirectionInput.Right;
                activeInput = false;
            }
            else if (Input.GetKey(KeyCode.W) == true)
            {
                directInput = Tutorial.DirectionInput.Up;
                activeInput = false;
            }
            else if (Input.GetKey(KeyCode.S) == true)
            {
                directInput = Tutorial.DirectionInput.Down;
                activeInput = false;
            }
        }
        else
        {
            // While unarmed, this sets Null every frame, so a key direction lasts only the frame
            // it is detected.
            directInput = Tutorial.DirectionInput.Null;
        }
    }
}
