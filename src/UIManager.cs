/*
 * Keeps the scene's HUD texts and panels behind a static instance, wires the revive, watch-ad and
 * skip-ad buttons in Start, and offers calls that show or hide panels, load scenes and rewrite the
 * star, key and clue counters. RefreshHUD reads stars from GameManager and revive keys from
 * ReadVariables' game variables. OnRestart hides the game-over, revive and ad panels, recounts the
 * objects tagged Clue, zeroes the stars and then refreshes the HUD. Because insta is set in Awake,
 * other scripts can reach it only after this behaviour has awoken.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so a later UIManager replaces an earlier one.
	/// </summary>
	public static UIManager insta;

	public Text starText;
	public Text keyText;
	public Text clueText;

	public GameObject revivePanel;
	public Button reviveBtn;
	public Text reviveKeyText;
	public Text reviveTimerText;
	public GameObject adPanel;
	public Button watchAdBtn;
	public Button skipAdBtn;
	public Button pauseBtn;
	public GameObject gameOverPanel;
	public Text gameOverText;

	public GameObject levelLoadButton;
	public Transform spacer;
	public Button playBtn;
	public Text ListToDisplay;
	public GameObject finalPlayPanel;

	[HideInInspector]
	public int numberOfClues;

	void Awake()
	{
		insta = this;
	}

	void Start()
	{
		// The button only sets the ifRevived flag; nothing here acts on it.
		reviveBtn.onClick.AddListener(() => { ReadVariables.insta.gameVar.health.ifRevived = true; });
		watchAdBtn.onClick.AddListener(() => {
			// With no ad manager in the scene the button does nothing.
			if (MyAdManager.insta != null)
			{
				MyAdManager.insta.ShowRewardedAd();
			}
		});
		skipAdBtn.onClick.AddListener(() => { Health.insta.SkipAd(); });
	}

	public void LoadLevel(int level)
	{
		SceneManager.LoadScene(level);
	}

	public void LoadLevel(string name)
	{
		SceneManager.LoadScene(name);
	}

	public void RefreshHUD()
	{
		starText.text = GameManager.insta.stars.ToString();
		keyText.text = ReadVariables.insta.gameVar.health.reviveKeysForLevel.ToString();
		clueText.text = numberOfClues.ToString();
	}

	public void ReviveButtonEnabler(bool b)
	{
		revivePanel.SetActive(b);
	}

	public void AdPanelEnabler(bool b)
	{
		adPanel.SetActive(b);
	}

	public void GameOverScreen(string text)
	{
		gameOverPanel.SetActive(true);
		gameOverText.text = text;
		if (MyAdManager.insta != null)
		{
			MyAdManager.insta.ShowAd();
		}
	}

	public void OnRestart()
	{
		gameOverPanel.SetActive(false);
		revivePanel.SetActive(false);
		adPanel.SetActive(false);
		// Only active objects tagged Clue are counted.
		numberOfClues = GameObject.FindGameObjectsWithTag("Clue").Length;
		// A new run has no stars yet; GameManager.Restart sets them back only after the HUD refreshes.
		GameManager.insta.stars = 0;
		RefreshHUD();
	}

	public void IFinalPlayState()
	{
		finalPlayPanel.SetActive(true);
	}

	public void DisableAllUI()
	{
		finalPlayPanel.SetActive(false);
		playBtn.transform.GetChild(0).gameObject.SetActive(false);
		gameOverPanel.SetActive(false);
		revivePanel.SetActive(false);
		adPanel.SetActive(false);
	}

	public int CalculatePercentageOfStarsCollected()
	{
		int total = StarCounter.insta != null ? StarCounter.insta.totalNumberOfStarsInSThis : 0;
		// Integer division truncates: 7 stars of 9 gives 700 / 9 = 77. With no StarCounter, or a
		// total of 0, the result is 0.
		return total > 0 ? GameManager.insta.stars * 100 / total : 0;
	}
}
