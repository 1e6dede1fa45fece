 /*
  * Per-level singleton that tracks stars collected this run and coordinates a restart. Awake
  * records every FallObject-tagged object and its position and sets insta; Start waits 0.2 s, then
  * collects all Star and Clue objects so they can be re-enabled later. Restart calls each
  * manager's OnRestart, reactivates picked-up coins and clues, resets fall animations, zeroes
  * stars and restores normal time. AddScore adds to stars, saves a new high score and lets
  * KeyManager convert stars to keys.
  */
 using UnityEngine;
 using UnityEngine.UI;


 public class GameManager : MonoBehaviour
 {

     [HideInInspector]
     public bool startGame;
     [HideInInspector]
     public int stars;
     [HideInInspector]
     public GameObject[] fallobjects;
     public static GameManager insta;
     [HideInInspector]
     public GameObject[] allCoins;
     [HideInInspector]
     public GameObject[] allClues;

     [HideInInspector]
     public Vector3[] pos;

     void Awake()
     {
         stars = 0;
         // FindGameObjectsWithTag finds only active objects, so fall objects inactive at Awake are
         // never reset.
         fallobjects = GameObject.FindGameObjectsWithTag("FallObject");

         if (fallobjects == null)
         {
             Debug.LogWarning("Fall object not found");

         }
         pos = new Vector3[fallobjects.Length];
         for (int i = 0; i < fallobjects.Length; i++)
         {
             pos[i] = fallobjects[i].transform.position;
         }

         insta = this;
     }

     void Start()
     {
         Invoke("FindAllStartingStars", 0.2f);
     }
     void FindAllStartingStars()
     {
         // Run while collectibles are still active; anything already hidden by then is not tracked
         // and will not return on restart.
         allCoins = GameObject.FindGameObjectsWithTag("Star");
         allClues = GameObject.FindGameObjectsWithTag("Clue");
     }

     public void Restart()
     {
         TargetManager.insta.OnRestart();
         ActivateCoinsAgain();
         LaneAndJumpController.insta.OnRestart();

         Health.insta.OnRestart();
         ReadVariables.insta.OnRestart();
         AnimationManager.insta.OnRestart();

         UIManager.insta.OnRestart();
         Speed.insta.OnRestart();
         KeyManager.insta.OnRestart();

         UIManager.insta.ReviveButtonEnabler(false);
         UIManager.insta.pauseBtn.gameObject.SetActive(true);

         if (Shadow.insta != null)
         {
             Shadow.insta.gameObject.SetActive(true);
         }

         if (ResetTutorials.insta != null)
         {
             ResetTutorials.insta.OnReset();
         }


         ResetPositions();
         stars = 0;//resettingstars

         // Undoes a slowed time scale left by a TimeScale trigger.
         Time.timeScale = 1;
     }

     void ActivateCoinsAgain()
     {
         for (int i = 0; i < allCoins.Length; i++)
         {
             if (!allCoins[i].activeSelf)
             {
                 allCoins[i].SetActive(true);
             }
         }
         for (int i = 0; i < allClues.Length; i++)
         {
             if (!allClues[i].activeSelf)
             {
                 allClues[i].SetActive(true);
             }
         }
     }
     void ResetPositions()
     {
         for (int i = 0; i < fallobjects.Length; i++)
         {
             fallobjects[i].GetComponent<FallObject>().ResetAnimation();
         }
     }

     public void AddScore(int scoreValue)
     {
         stars = stars + scoreValue;
         SaveHighScore(stars);
         KeyManager.insta.StarToKeyConverter();


     }

     void SaveHighScore(int currentScore)
     {
         // Example: stored 12 and current 15 writes 15; an equal or lower score leaves the record.
         int previousScore = PlayerPrefs.GetInt("highScore", 0);
         if (currentScore > previousScore)
         {
             PlayerPrefs.SetInt("highScore", currentScore);
             PlayerPrefs.Save();
         }
     }


 }
