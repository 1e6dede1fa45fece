/*
 * Handles the player's collisions and acts as the singleton for death, revive and pickups.
 * OnTriggerEnter checks the tag of each collider entered: hazards (Obstacle, Bullet, Rolling, Pit)
 * count only while doNotKillPlayer is false, while modifiers, pickups, archers and time-scale
 * triggers are handled regardless. ReviveOption enters revive mode, stops the player unless horse
 * is set, and then shows a rewarded-ad panel, runs a five-second revive countdown when keys
 * remain, or ends the level through DeadMeth. PlayerRevived restarts the player and grants
 * immunity through Immune and the CancelImmune coroutine, which share immuneTime and the
 * doNotKillPlayer flag.
 */
using UnityEngine;
using System.Collections;

public class Health : MonoBehaviour
{

    public bool horse;
    public bool enableRewardedAD;
    public bool useParticle;
    [HideInInspector]
    public bool isInReviveMode;
    public static Health insta;
    public AudioClip starClip;

    [HideInInspector]
    public int deathCount;
    Vector3 tempHeroPosition;
    float immuneTime;
    float coinTime;
    AudioSource myAud;
    /// <summary>
    /// Caps rewarded-ad revives at one per run; OnRestart zeroes it.
    /// </summary>
    public int numberOfTimesRewardedAdShown;

    public ParticleManager pm;

    bool particleEnabled = true;

    void Awake()
    {
        insta = this;
    }

    void Start()
    {
        // Stored so PlayerRevived can put the hero back where it was hit.
        tempHeroPosition = AnimationManager.insta.gameObject.transform.localPosition;
        myAud = GetComponent<AudioSource>();

    }

    void OnTriggerEnter(Collider other)
    {
        if (!ReadVariables.insta.gameVar.health.doNotKillPlayer)
        {
            if (other.tag == "Obstacle" || other.tag == "Bullet")
            {
                if (!isInReviveMode)
                {

                    if (horse)
                    {
                        HorseShot();
                        ReviveOption(false);
                    }
                    else
                    {
                        ReviveOption(false);
                    }

                    // The bullet is hidden on any hit outside revive mode, horse or not.
                    if (other.tag == "Bullet")
                    {
                        other.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Speed.insta.CallPullBack(1f, false);
                }
            }
            if (other.tag == "Pit")
            {
                // A pit does not call ReviveOption; it sets revive mode itself, lowers the player,
                // hides the shadow and pulls back 6 with the fall flag.
                if (!isInReviveMode)
                {
                    isInReviveMode = true;
                    StartCoroutine(LaneAndJumpController.insta.SetOnGroundDown(other.transform.position.y));
                    if (Shadow.insta != null)
                    {
                        Shadow.insta.gameObject.SetActive(false);
                    }

                    Speed.insta.CallPullBack(6, true);
                }
            }
            if (other.tag == "Rolling")
            {
                if (!isInReviveMode)
                {
                    ReviveOption(false);
                }
                else
                {
                    Speed.insta.CallPullBack(1f, false);
                }

            }

        }


        // Everything from here on acts even while the player is immune.
        if (other.tag == "TurnMod")
        {
            
            ReadVariables.insta.gameVar.turnState = (int)other.GetComponent<SetTurnMod>().turnState;
            ReadVariables.insta.gameVar.expFactor = other.GetComponent<SetTurnMod>().exponentialFactor;
          
        }
        if (other.CompareTag("JumpMod"))
        {
            
            ReadVariables.insta.gameVar.jumpMax = other.GetComponent<JumpMod>().jumpMaxHeight;
            ReadVariables.insta.gameVar.jumpTarget = other.GetComponent<JumpMod>().jumpTargetHeight;
        }
        if (other.tag == "SetOnGround")
        {
            Speed.insta.SetOnGround(other.gameObject.transform.position.y);
        }

        if (other.tag == "FallObject")
        {
            other.GetComponent<FallObject>().Fall();
        }
        if (other.tag == "Immune")
        {

            Immune(ReadVariables.insta.gameVar.health.immuneTime);
        }
        if (other.tag == "Fly")
        {
            Speed.insta.Fly(ReadVariables.insta.gameVar.health.flyTime);
        }
        if (other.tag == "Star")
        {
            other.gameObject.SetActive(false);

            GameManager.insta.AddScore(1);
            UIManager.insta.RefreshHUD();
            if (SoundManager.insta != null)
            {
                SoundManager.insta.PlayingSound("Star", 0.1f);
            }

        }
        if (other.tag == "Clue")
        {
            other.gameObject.SetActive(false);
            UIManager.insta.numberOfClues--;
            UIManager.insta.RefreshHUD();
        }
        if (other.tag == "Archer")
        {
            // SendMessage calls TriggerShoot on the parent object's components, since the trigger
            // collider sits on a child.
            other.transform.parent.gameObject.SendMessage("TriggerShoot");
        }

        if (other.tag == "TimeScale")
        {
            // Stays in effect until a TimeNormalize trigger, a revive decision or a restart sets
            // it back to 1.
            Time.timeScale = ReadVariables.insta.gameVar.health.timeScale;
        }
        if (other.tag == "TimeNormalize")
        {

            Time.timeScale = 1;
        }



    }



    /// <summary>
    /// Waits 0.2 s of scaled time, then runs the fall variant; its parameter is not used.
    /// </summary>
    public IEnumerator InvokeReviveOption(bool fall)
    {
        yield return new WaitForSeconds(0.2f);
        ReviveOption(true);
    }

    public IEnumerator AdCompleted()
    {
        yield return new WaitForSeconds(0.3f);
        UIManager.insta.AdPanelEnabler(false);
        // Halts the revive countdown and any immunity timer; PlayerRevived then starts a fresh
        // immunity.
        StopAllCoroutines();
        PlayerRevived(true);
    }

    public void SkipAd()
    {
        UIManager.insta.reviveKeyText.text = ReadVariables.insta.gameVar.health.reviveKeysForLevel.ToString();
        DeadMeth();
    }
    public void ReviveOption(bool fall)
    {
        isInReviveMode = true;


        if (!horse)
        {
            PlayerShot(fall);
        }
        Time.timeScale = 1;
        UIManager.insta.pauseBtn.gameObject.SetActive(false);

        if (MyAdManager.insta != null)
        {
            MyAdManager.insta.deathCount++;
        }

        // With no keys left the ad panel opens only if an ad is ready, none was shown this run and
        // allReviveKeys is zero; otherwise the level ends at once.
        if (ReadVariables.insta.gameVar.health.reviveKeysForLevel == 0)
        {
            if (MyAdManager.insta != null && MyAdManager.insta.CheckIfRewardedAdReady() && numberOfTimesRewardedAdShown < 1 &&ReadVariables.insta.gameVar.health.allReviveKeys==0)
            {
                enableRewardedAD = true;
                UIManager.insta.AdPanelEnabler(true);
            }
            else
            {
                enableRewardedAD = false;

                UIManager.insta.reviveKeyText.text = ReadVariables.insta.gameVar.health.reviveKeysForLevel.ToString();
                DeadMeth();
            }
        }
        else
        {
            // Started by name so the matching StopCoroutine call can stop it.
            StartCoroutine("IReviveOption");
        }

    }

    public IEnumerator IReviveOption()
    {
        float tempTimeForRevive = 5;
        UIManager.insta.ReviveButtonEnabler(true);
        // Starting at 5, the int cast keeps the loop running while the value is 1 or more, so the
        // window lasts about four seconds.
        while ((int)tempTimeForRevive > 0)
        {
            tempTimeForRevive -= Time.deltaTime;

            UIManager.insta.reviveKeyText.text = ReadVariables.insta.gameVar.health.reviveKeysForLevel.ToString();
            UIManager.insta.reviveTimerText.text = tempTimeForRevive.ToString("#");


            // ifRevived is set outside this class and polled each frame; on true the player
            // revives with a key.
            if (ReadVariables.insta.gameVar.health.ifRevived)//Checks if the play Revived from revivepanel
            {
                StopAllCoroutines();
                PlayerRevived(false);
            }

            // Yielding 0 resumes on the next frame.
            yield return 0;
        }


        // Only an expired timer reaches game over; a revive has already reset the flag.
        if (!ReadVariables.insta.gameVar.health.ifRevived)
        {
            DeadMeth();
            StopCoroutine("IReviveOption");
        }


    }

    public void PlayerShot(bool fall)
    {
        tempHeroPosition = AnimationManager.insta.gameObject.transform.localPosition;

        AnimationManager.insta.Dead();

        if (fall)
        {
            AnimationManager.insta.Fall();
        }
        else
        {
            Speed.insta.CallPullBack(1, fall);
        }

        Speed.insta.StopPlayer();
    }

    public void HorseShot()
    {
        tempHeroPosition = AnimationManager.insta.gameObject.transform.localPosition;

        AnimationManager.insta.Dead();
        if (horse)
        {
            Speed.insta.CallPullBack(1, false);
        }


        Speed.insta.StopPlayer();
    }

    public void PlayerRevived(bool isRewardedLife)
    {
        if (Shadow.insta != null)
        {
            Shadow.insta.gameObject.SetActive(true);
        }

        UIManager.insta.pauseBtn.gameObject.SetActive(true);
        isInReviveMode = false;
        if (SoundManager.insta != null)
        {
            SoundManager.insta.PlayingSound("Revive", 1f);
        }

        Immune(ReadVariables.insta.gameVar.health.immuneTime);

        Speed.insta.StartPlayer();
        UIManager.insta.ReviveButtonEnabler(false);
        if (isRewardedLife)
        {
            print("you revived by watching ad");
            numberOfTimesRewardedAdShown++;
            UIManager.insta.AdPanelEnabler(false);
        }
        else
        {
            KeyManager.insta.UseReviveKey();
        }
        ReadVariables.insta.gameVar.health.ifRevived = false;
        AnimationManager.insta.PlayerRevived();
        // y is forced to 0 so the hero comes back at ground level even if hit mid-jump or
        // mid-fall.
        AnimationManager.insta.gameObject.transform.localPosition = new Vector3(tempHeroPosition.x, 0, tempHeroPosition.z);

        if (HorseAnimationManager.insta != null)
        {

            HorseAnimationManager.insta.Run();
        }


    }

    public void Immune(float time)
    {
        // Stopping first means a second immunity restarts the full duration instead of running two
        // timers that both clear the flag.
        StopCoroutine("CancelImmune");
        pm.ParticleImmune(true);
        immuneTime = time;
        ReadVariables.insta.gameVar.health.doNotKillPlayer = true;
        StartCoroutine("CancelImmune");
    }

    public void DeadMeth()
    {
        ReadVariables.insta.gameVar.health.dead = true;
        UIManager.insta.GameOverScreen("Level Not Completed");
    }

    IEnumerator CancelImmune()
    {
        bool disbleparticles = true;
        while (immuneTime >= 0)
        {
            immuneTime -= 1 * Time.deltaTime;
            // Example: immuneTime 3 turns particles off after about 2.3 s, 0.7 s before protection
            // ends as a warning.
            if (immuneTime < 0.7f && disbleparticles)
            {
                pm.ParticleImmune(false);
                disbleparticles = false;
            }

            yield return 0;
        }
        // Reached only when time runs out; StopAllCoroutines elsewhere skips this line, so the
        // callers that do so reset the flag themselves.
        ReadVariables.insta.gameVar.health.doNotKillPlayer = false;

    }

    public void OnRestart()
    {

        isInReviveMode = false;
        pm.ParticleImmune(false);
        numberOfTimesRewardedAdShown = 0;
        ReadVariables.insta.gameVar.health.doNotKillPlayer = false;
        // Also ends any revive countdown or immunity timer still running from the previous
        // attempt.
        StopAllCoroutines();
    }

}
