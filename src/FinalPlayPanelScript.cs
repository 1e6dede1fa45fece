/*
 * Gates a level button on the player's total stars. Start and every click run LevelUnlock for the
 * LevelButton on the same object; for levels 10, 8, 11, 5 and 13 it compares allStarsTillNow with
 * 2000, 4000, 8000, 16000 or 32000 times starsNeededMultiplier. On success it shows the level
 * number, makes the button interactable and hides the lock; otherwise it records stars held and
 * still needed. A click then hands name, number, interactable state and those counts to
 * LevelManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FinalPlayPanelScript : MonoBehaviour , IPointerClickHandler
{
    LevelButton lb;

    /// <summary>
    /// Both stay zero when the level unlocks or its number is not listed, so the click passes
    /// zeros.
    /// </summary>
    int starsYouhave;
    int starsYouNeed;

    [HideInInspector]
    int starsNeededMultiplier = 1;

    void Start()
    {
        lb = GetComponent<LevelButton>();
        LevelUnlock(lb.levelNumber);
    }

    void LevelUnlock(int levelNumber)
    {

        // Example: with 1500 stars at level 10, starsYouhave becomes 1500 and starsYouNeed 500; at
        // 2000 or more the level opens.
        if (levelNumber == 10)
        {
            if (ReadVariables.insta.gameVar.health.allStarsTillNow >= 2000 * starsNeededMultiplier)
            {
                lb.srText.text = lb.levelNumber.ToString();
                lb.isInteractable = true;
                lb.lockObje.SetActive(false);

            }
            else
            {
                starsYouhave = ReadVariables.insta.gameVar.health.allStarsTillNow;
                starsYouNeed = 2000 - ReadVariables.insta.gameVar.health.allStarsTillNow;
            }
        }
        
        if (levelNumber == 8)
        {
            if (ReadVariables.insta.gameVar.health.allStarsTillNow >= 4000 * starsNeededMultiplier)
            {
                lb.srText.text = lb.levelNumber.ToString();
                lb.isInteractable = true;
                lb.lockObje.SetActive(false);
            }
            else
            {
                starsYouhave = ReadVariables.insta.gameVar.health.allStarsTillNow;
                starsYouNeed = 4000 - ReadVariables.insta.gameVar.health.allStarsTillNow;
            }
        }
        if (levelNumber == 11)
        {
            if (ReadVariables.insta.gameVar.health.allStarsTillNow >= 8000 * starsNeededMultiplier)
            {
                lb.srText.text = lb.levelNumber.ToString();
                lb.isInteractable = true;
                lb.lockObje.SetActive(false);
            }
            else
            {
                starsYouhave = ReadVariables.insta.gameVar.health.allStarsTillNow;
                starsYouNeed = 8000 - ReadVariables.insta.gameVar.health.allStarsTillNow;
            }
        }
        if (levelNumber == 5)
        {
            if (ReadVariables.insta.gameVar.health.allStarsTillNow >= 16000 * starsNeededMultiplier)
            {
                lb.srText.text = lb.levelNumber.ToString();
                lb.isInteractable = true;
                lb.lockObje.SetActive(false);
            }
            else
            {
                starsYouhave = ReadVariables.insta.gameVar.health.allStarsTillNow;
                starsYouNeed = 16000 - ReadVariables.insta.gameVar.health.allStarsTillNow;
            }
        }
        if (levelNumber == 13)
        {
            if (ReadVariables.insta.gameVar.health.allStarsTillNow >= 32000 * starsNeededMultiplier)
            {
                lb.srText.text = lb.levelNumber.ToString();
                lb.isInteractable = true;
                lb.lockObje.SetActive(false);
            }
            else
            {
                starsYouhave = ReadVariables.insta.gameVar.health.allStarsTillNow;
                starsYouNeed = 32000 - ReadVariables.insta.gameVar.health.allStarsTillNow;
            }
        }
    }
   
    public void OnPointerClick(PointerEventData eventData)
    {
        // Re-checked so stars earned after Start are counted before the data is passed on.
        LevelUnlock(lb.levelNumber);
        LevelManager.insta.PassLevelNameString(lb.levelName, lb.levelNumber, lb.isInteractable, starsYouhave, starsYouNeed);
    }
}
