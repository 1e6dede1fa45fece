/*
 * Keeps one persistent ad controller that shows an interstitial ad after enough counted deaths and
 * a rewarded video whose completion calls Health.insta.AdCompleted, pausing game time while either
 * plays.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using DigitalRuby.SoundManagerNamespace;

public class MyAdManager : MonoBehaviour {
	
	public int deathCount;
	ShowOptions options = new ShowOptions();
	int showAdOnDeathNo = 2;
	public static MyAdManager insta;
	public bool IsConnectedToInternet;

	void Awake(){
		if(insta==null){
			insta=this;	
		}else if(insta!=this){
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}
	
	public void CheckIfInternetConnected(){
		IsConnectedToInternet = Application.internetReachability != NetworkReachability.NotReachable;
	}
	void InitialiseOneConnected() {
	}
	public void ShowAd() {
		// deathCount must exceed 2, so the third counted death shows an ad; the counter resets
		// only when one is shown.
		if(deathCount > showAdOnDeathNo && Advertisement.IsReady()){
			Advertisement.Show();
			StartCoroutine(WaitForAd());
			deathCount=0;
		}
	}

	public bool CheckIfRewardedAdReady(){
		return Advertisement.IsReady("rewardedVideo");
	}


	public void ShowRewardedAd(){
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
			StartCoroutine(WaitForAd());
		}
	}
	
	private void HandleShowResult(ShowResult result) 
	{
		switch (result) 
		{
		case ShowResult.Finished:
			StartCoroutine(Health.insta.AdCompleted());
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}
	
	/// <summary>
	/// Saves and zeroes Time.timeScale, waits one frame so the ad can start, then polls
	/// Advertisement.isShowing before restoring the saved scale.
	/// </summary>
	IEnumerator WaitForAd(){
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0;
		yield return null;
		while(Advertisement.isShowing){
			yield return null;
		}
		Time.timeScale = currentTimeScale;
		yield return new WaitForSecondsRealtime(.3f);
	}
}
