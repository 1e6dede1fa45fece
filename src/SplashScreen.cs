/*
 * Shows an Image over the engine's own splash: it fades in, waits, and fades out, then sets
 * Splacdone and hides the image. Music is turned off meanwhile when a SoundManager exists. Enable
 * and Disable chain a second fade, driven by Invoke, that ends by deactivating the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class SplashScreen : MonoBehaviour {
    bool showSplash = false;
	[HideInInspector]
	public bool Splacdone = false;
	int i=0;
	Image img;
	float waitTimer = 2.6f;
	bool tempMusic = false;
	// Use this for initialization
	void Awake () {
		img = GetComponent<Image>();
		if(Application.isShowingSplashScreen)
		{
			showSplash = true;
			img.enabled = true;
		}
		else
		{
			img.enabled = false;
		}
	}
	void Start()
	{
		if(showSplash)
	    {	
			img.enabled = true;
			StartCoroutine("Splash");
			if(SoundManager.insta!=null)
				SoundManager.insta.TurnOffMusic();
		}
	}

	void Enable()
	{
		i +=1;
		img.color = Color.Lerp(img.color, new Color(1,1,1,1), Time.deltaTime * 1f);
		if(i > 200)
		{
			i = 0;
			CancelInvoke("Enable");
			// Disable then runs every 0.01 s after a 1 s delay, for 121 calls.
			InvokeRepeating("Disable", 1f, 0.01f);
		}
	}

	void Disable()
	{
		i +=1;
		img.color = Color.Lerp(img.color, new Color(0,0,0,0), Time.deltaTime * 1f);
		if(i> 120)
		{
			CancelInvoke("Disable");
			gameObject.SetActive(false);
			if(SoundManager.insta!=null)
				SoundManager.insta.TurnOnMusic();
		}
	}

	IEnumerator Splash()
	{
		float fadeInTime = 0.9f;
		float fadeOutTime = 0.9f;
		while(fadeInTime > 0.05f)
		{
			fadeInTime -= Time.deltaTime;
			img.color = Color.Lerp(img.color, new Color(1f, 1f, 1f, 1f), Time.deltaTime * 2f);
			yield return 0;
		}
		// Holds for waitTimer seconds, 2.6 by default, between the fade-in and the fade-out.
		yield return new WaitForSeconds(waitTimer);
		while(fadeOutTime > 0f)
		{
			waitTimer = 0f;
			fadeOutTime -= Time.deltaTime;
			// Fades toward black at 0.2 alpha rather than full transparency; disabling img
			// afterwards hides what is left.
			img.color = Color.Lerp(img.color, new Color(0f, 0f, 0f, 0.2f), Time.deltaTime * 1f);
			yield return 0;
		}
		Splacdone = true;
		img.enabled = false;
		if(SoundManager.insta!=null)
			SoundManager.insta.TurnOnMusic();
		yield return 0;	
	} 
}
