using UnityEngine;

/// <summary>
/// Turns stars into revive keys and tops up each level's lives from the stored key pool. Lives per
/// level are capped by maxSlotForLife (2). refillsLeft counts the refills left until OnRestart,
/// and UseReviveKey spends it too.
/// </summary>
public class KeyManager : MonoBehaviour
{
	public static KeyManager insta;
	
	int emptySlotForLife = 0;
	int valueOfOneKey = 1000;
	int refillsLeft = 3;
	int maxSlotForLife = 2;
	
	void Awake()
	{
		insta = this;
	}
	
	void Start ()
	{
        // Saved values are loaded only in the final build, with defaults of 5 keys and 2 lives.
        // Otherwise lives are set to 500, which also stops the refill below from running.
        // SoundManager.insta must already exist here.
        if (SoundManager.insta.finalBuild)
        {
            ReadVariables.insta.gameVar.health.allReviveKeys = PlayerPrefs.GetInt("allReviveKeys", 5);
            ReadVariables.insta.gameVar.health.currentStars = PlayerPrefs.GetInt("currentStars", 0);
            ReadVariables.insta.gameVar.health.allStarsTillNow = PlayerPrefs.GetInt("allStarsTillNow", 0);
            ReadVariables.insta.gameVar.health.reviveKeysForLevel = PlayerPrefs.GetInt("reviveKeysForLevel", 2);
        }
        else
        {
            ReadVariables.insta.gameVar.health.reviveKeysForLevel = 500;
        }
		GetReviveKeyForLevel();
	}
	
	public void StarToKeyConverter()
	{
		
		ReadVariables.insta.gameVar.health.currentStars++;
		ReadVariables.insta.gameVar.health.allStarsTillNow++;	
		SaveCurrentStars();
		
		// Every 1000 stars make one key. The 1000th star resets currentStars to 0, adds a key and
		// tries a refill.
		if(ReadVariables.insta.gameVar.health.currentStars >=valueOfOneKey)
		{
		ReadVariables.insta.gameVar.health.currentStars = 0;
		PlayerPrefs.SetInt("currentStars", ReadVariables.insta.gameVar.health.currentStars);
		ReadVariables.insta.gameVar.health.allReviveKeys++;
		SaveMyAllReviveKeys(ReadVariables.insta.gameVar.health.allReviveKeys);
		GetReviveKeyForLevel();
		}
		
		
	}
	
	void SaveCurrentStars()
	{
		PlayerPrefs.SetInt("currentStars", ReadVariables.insta.gameVar.health.currentStars);
		PlayerPrefs.SetInt("allStarsTillNow", ReadVariables.insta.gameVar.health.allStarsTillNow);
	}
	
	void GetReviveKeyForLevel()
	{
		// A refill happens only when lives are below 2. Example: 0 lives and 5 keys fill both
		// slots and leave 3 keys. With 0 lives and 1 key, the rider gets 1 life and 0 keys. With
		// no keys, the second branch adds nothing but still spends a refill.
		if(refillsLeft>0 && ReadVariables.insta.gameVar.health.reviveKeysForLevel < maxSlotForLife)
		{	
			emptySlotForLife = maxSlotForLife - ReadVariables.insta.gameVar.health.reviveKeysForLevel;
			if(ReadVariables.insta.gameVar.health.allReviveKeys >= emptySlotForLife)
			{	
				ReadVariables.insta.gameVar.health.reviveKeysForLevel = ReadVariables.insta.gameVar.health.reviveKeysForLevel + emptySlotForLife;
				ReadVariables.insta.gameVar.health.allReviveKeys = ReadVariables.insta.gameVar.health.allReviveKeys - emptySlotForLife;
				SaveMyReviveKeysForLevel(ReadVariables.insta.gameVar.health.reviveKeysForLevel);
				SaveMyAllReviveKeys(ReadVariables.insta.gameVar.health.allReviveKeys);
				refillsLeft--;
			}
			else if(ReadVariables.insta.gameVar.health.allReviveKeys < emptySlotForLife)
			{    			
				ReadVariables.insta.gameVar.health.reviveKeysForLevel = ReadVariables.insta.gameVar.health.reviveKeysForLevel + ReadVariables.insta.gameVar.health.allReviveKeys;
				ReadVariables.insta.gameVar.health.allReviveKeys = ReadVariables.insta.gameVar.health.allReviveKeys - ReadVariables.insta.gameVar.health.allReviveKeys;
				
				SaveMyReviveKeysForLevel(ReadVariables.insta.gameVar.health.reviveKeysForLevel);
				SaveMyAllReviveKeys(ReadVariables.insta.gameVar.health.allReviveKeys);
				refillsLeft--;
			}
			
		}
		// The HUD is refreshed even when no refill happened, so UIManager.insta must exist.
		UIManager.insta.RefreshHUD();
	}
	
	void UsekForKey()
	{
	}
	
		
	void SaveAllStarsCollectedTillNow()
	{	
	}
	
	void SaveMyAllReviveKeys(int allReviveKeys)
	{
		PlayerPrefs.SetInt("allReviveKeys", allReviveKeys);
		PlayerPrefs.Save();
	}
	
	public void SaveMyReviveKeysForLevel(int reviveKeysForLevel)
	{
		PlayerPrefs.SetInt("reviveKeysForLevel", reviveKeysForLevel);
		PlayerPrefs.Save();
	}
	
	
	
	public void UseReviveKey()
	{
		// Each use also spends one of the refill chances left.
		refillsLeft--;
		ReadVariables.insta.gameVar.health.reviveKeysForLevel--;
		SaveMyReviveKeysForLevel(ReadVariables.insta.gameVar.health.reviveKeysForLevel);
		UIManager.insta.RefreshHUD();
	}
	
	public void OnRestart()
	{
		// Restores three refill chances before refilling for the new run.
		refillsLeft = 3;
		maxSlotForLife = 2;
		GetReviveKeyForLevel();
	}
}
