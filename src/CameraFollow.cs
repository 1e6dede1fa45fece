/*
 * Owns the tap button: ReadyToRun shows it, and a tap hides it, sets startGame, starts the run
 * animation and calls UIManager.OnRestart.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraFollow : MonoBehaviour
{
	public static CameraFollow insta;
	public Button tapButton;

	void Awake()
	{
		insta = this;
	}

	void Start()
	{
		tapButton.onClick.AddListener(StartRun);
	}

	public void ReadyToRun()
	{
		tapButton.gameObject.SetActive(true);
	}

	void StartRun()
	{
		tapButton.gameObject.SetActive(false);
		GameManager.insta.startGame = true;
		AnimationManager.insta.Run();
		UIManager.insta.OnRestart();
	}
}
