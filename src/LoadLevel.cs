/*
 * Rebuilds a level at runtime from an XML text asset, spawning one prefab copy for each element
 * whose tag equals that prefab's name. With Loader set, Start parses the XML, CountAssets totals
 * the matching elements into maxObjs, and after a short delay the StartLoading coroutine places
 * objects prefab by prefab from their position, rotation and scale attributes while advancing
 * loadingBarUI. When Loader is off, the loading bar is hidden at once instead.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;
using UnityEngine.UI;
using DigitalRuby.SoundManagerNamespace;
using System.Collections.Generic;

public class LoadLevel : MonoBehaviour {

	public bool debugMode;
	public bool Loader;
	/// <summary>
	/// if someone needs to change slider here just go to scene write text instead of slider
	/// and add text.
	/// </summary>
	public Slider loadingBarUI;
	private XmlDocument xmlDoc;
	private XmlNodeList objects;
	public int numberOfObjs;
	public TextAsset levelDataXmlFile;
	public GameObject[] prefabs;
	Object[] obt;
	int count;
	int maxObjs;
	void Start(){
		if(Loader)
		{
			count=0;
			xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(levelDataXmlFile.text);
			// maxObjs must be counted before loading starts, because it is the divisor for the
			// loading bar's progress.
			CountAssets();
			
			Invoke("InvokeStartLoading",0.2f);
		}else{
			loadingBarUI.transform.parent.gameObject.SetActive(false);
			if(Application.loadedLevel != 0){
			ActivateTapButton();
			}
		}
	}


	
	void InvokeStartLoading(){
		StartCoroutine("StartLoading");
	}
	/// <summary>
	/// Its heavily optimized to be error free and being handy through editor
	/// </summary>
	/// <returns>The loading.</returns>
	IEnumerator StartLoading()
	{
		foreach(GameObject pgo in prefabs)
		{
			// A missing attribute makes the indexer return null and .Value throw; invariant
			// culture expects a dot as the decimal separator.
			objects  = xmlDoc.GetElementsByTagName(pgo.name);
			foreach(XmlNode obj in objects){
				float xPos	= float.Parse (obj.Attributes["pos.x"].Value, CultureInfo.InvariantCulture);
				float yPos 	= float.Parse (obj.Attributes["pos.y"].Value, CultureInfo.InvariantCulture);
				float zPos 	= float.Parse (obj.Attributes["pos.z"].Value, CultureInfo.InvariantCulture);
				float xRot 	= float.Parse (obj.Attributes["rot.x"].Value, CultureInfo.InvariantCulture);
				float yRot	= float.Parse (obj.Attributes["rot.y"].Value, CultureInfo.InvariantCulture);
				float zRot 	= float.Parse (obj.Attributes["rot.z"].Value, CultureInfo.InvariantCulture);
				float xScal = float.Parse (obj.Attributes["sca.x"].Value, CultureInfo.InvariantCulture);
				float yScal = float.Parse (obj.Attributes["sca.y"].Value, CultureInfo.InvariantCulture);
				float zScal = float.Parse(obj.Attributes["sca.z"].Value, CultureInfo.InvariantCulture);
				Vector3 pos = new Vector3(xPos,yPos,zPos);
				Vector3 rot = new Vector3(xRot,yRot,zRot);
				Vector3 scal = new Vector3(xScal,yScal,zScal);
				// Spawned with identity rotation; the stored Euler angles are applied afterwards
				// through eulerAngles.
				GameObject g = Instantiate(pgo,pos,Quaternion.identity);
				if(g.GetComponent<CustomTagClass>() !=null && g.GetComponent<CustomTagClass>().enabled){
					Destroy(g.GetComponent<CustomTagClass>());
				}
				g.transform.localScale = scal;
				g.transform.eulerAngles = rot;
				g.name = pgo.name;
				numberOfObjs ++;
				if(debugMode && !SoundManager.insta.finalBuild)
				print(g.name);
				}
			// Progress updates once per prefab type, not per object: with 10, 20 and 10 matching
			// elements, maxObjs is 40 and the bar reads 0.25, 0.75, then 1.0.
			loadingBarUI.value = (float)numberOfObjs/maxObjs;
			yield return new WaitForSeconds(0.01f);	
			
		}
		loadingBarUI.transform.parent.gameObject.SetActive(false);
		loadingBarUI.value=0;
		if(Application.loadedLevelName!="UI"){
			ActivateTapButton();
		}
		if(SoundManager.insta!=null)
			SoundManager.insta.TurnOnMusic();
		// With prefabs emptied, a second StartLoading run would spawn nothing.
		prefabs = new GameObject[0];
	}

	void CountAssets() {
		foreach(GameObject pgo in prefabs)
		{
			objects  = xmlDoc.GetElementsByTagName(pgo.name);
			foreach(XmlNode obj in objects){
				maxObjs ++;
			}
		}
	}

	/// <summary>
	/// this void is experimental
	/// </summary>
	void GetAllPrefabsFromDrive() {
		// Every asset under Resources/Prefabs is cast to GameObject, so that folder must hold only
		// GameObjects or the cast throws.
		prefabs = new GameObject[Resources.LoadAll("Prefabs").Length];
		obt = Resources.LoadAll("Prefabs");
		for(int i=0; i<obt.Length;i++){
			prefabs[i] = (GameObject)obt[i];
		}
		obt = new Object[0];
	}
	void ActivateTapButton() {
		CameraFollow.insta.ReadyToRun();
		CameThreeSixty.insta.PlayAnim();
	}

}
[System.Serializable]
public class All{
	public string name;
	public List<GameObject> prefabsLoaded;
}
