using UnityEngine;
using DigitalRuby.SoundManagerNamespace;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {

	/// <summary>
	/// whenever we add new level in hierarchy in the same order we are going to see in the game
	/// also set their isLocked property if they are to be locked initially.
	/// </summary>
	public List<Level> levelList;
	List<GameObject> allButtons;
	public static LevelManager insta;
	int loadedLevel;
	string[] movie = new string[151];
	string levelNameForLoading;
	int levelNumber;
	int from;
	int til;
	bool isThisSpacial=true;
	Button finalPly;
	Text comingSoonText;
	[HideInInspector]
	public int unlockAllLevels = 1;
	GameObject childPly;
	GameObject specialListCopy;
	string levelNotCompleted = "Level Not Completed Need To Collect All Clues";
	string levelCompleted = "Level Completed";
	string GameState;
	/// <summary>
	/// Awake is called when the script instance is being loaded.-have to do this before all of UI calculations
	/// for placing button properly
	/// </summary>
	void Awake(){
		if(insta==null)
			insta = this;
		//List Of All Buttons
		allButtons = new List<GameObject>();
	}
	/// <summary>
	/// Start is called just before any of the Update methods is called the first time.
	/// </summary>
	void Start(){
		#if UNITY_EDITOR
			SoundManager.insta.TurnOnMusic();
		#endif
		if(SoundManager.insta.finalBuild){
			try{
				ReadVariables.insta.gameVar.health.doNotKillPlayer=false;
				}catch(System.Exception e){print(e.Message);}
		}
		try{
			ReadVariables.insta.gameVar.health.dead=false;
			ReadVariables.insta.gameVar.health.ifRevived = false;
			}catch(System.Exception e){print(e.Message);}
		AllMovies();
		Invoke("FillList",.01f);
	}
	void FillList(){
		int i=0;
		foreach(Level level in levelList){
			i++;
			GameObject levelButtonPrefab = Instantiate(UIManager.insta.levelLoadButton);
			LevelButton lbtn = levelButtonPrefab.GetComponentInChildren<LevelButton>();
			lbtn.name = "Button "+i.ToString();
			lbtn.levelNumber = i;
			lbtn.isInteractable = !level.isLocked;
			lbtn.levelName = level.levelName;
			lbtn.srText.text = i.ToString();
			lbtn.GetComponent<Animator>().enabled = false;
			if(level.isLocked){
				lbtn.srText.text = string.Empty;
				lbtn.lockObje.SetActive(true);
				lbtn.GetComponent<Animator>().enabled = false;
			}else{
				lbtn.lockObje.SetActive(false);
			}
			if(level.isHavingCrown){
				lbtn.crown.SetActive(true);
			}else{
				lbtn.crown.SetActive(false);
			}

			if(PlayerPrefs.GetInt(lbtn.levelName,0)==1){
				lbtn.GetComponent<Animator>().enabled = false;
				lbtn.levelTick.SetActive(true);
			}else{
				lbtn.levelTick.SetActive(false);
			}

			if(PlayerPrefs.GetInt (lbtn.levelName+"star1") == 1){
				lbtn.stars1.SetActive(true);
			}else{
				lbtn.stars1.SetActive(false);
			}

			if(PlayerPrefs.GetInt(lbtn.levelName+"star2") == 1){
				lbtn.stars1.SetActive(true);	
				lbtn.stars2.SetActive(true);
			}else{
				lbtn.stars2.SetActive(false);	
			}

			if(PlayerPrefs.GetInt(lbtn.levelName+"star3") == 1){
				lbtn.stars1.SetActive(true);	
				lbtn.stars2.SetActive(true);
				lbtn.stars3.SetActive(true);
			}else{
				lbtn.stars3.SetActive(false);
			}


			if((lbtn.GetComponent<Button>().interactable)){
				lbtn.GetComponent<Button>().onClick.AddListener(() => {UIManager.insta.IFinalPlayState();}); // using lambda passing parameters to void.
			}
			levelButtonPrefab.transform.parent = UIManager.insta.spacer;
			levelButtonPrefab.transform.localScale = new Vector3(1f,1f,1f);
			allButtons.Add(levelButtonPrefab);
		}
		UIManager.insta.DisableAllUI();
		FinalyPlayIniti();
	}
	public void RefreashLockIcons(){
		if(SoundManager.insta.DebugEnabled){
		foreach(GameObject levelButtonPrefab in allButtons){
			LevelButton lbtn = levelButtonPrefab.GetComponent<LevelButton>();
			if(!lbtn.isInteractable && lbtn.lockObje.activeSelf){
				lbtn.lockObje.SetActive(false);
				lbtn.srText.text = lbtn.levelNumber.ToString();
				lbtn.isInteractable = true;
			}
		}
		}
		RefreashButtonStars();
		
	}
	void RefreashButtonStars() {
		foreach(GameObject levelButtonPrefab in allButtons){
			LevelButton lbtn = levelButtonPrefab.GetComponent<LevelButton>();

			if(PlayerPrefs.GetInt(lbtn.levelName+"star1") == 1){
				lbtn.stars1.SetActive(true);
			}else{
				lbtn.stars1.SetActive(false);
			}

			if(PlayerPrefs.GetInt(lbtn.levelName+"star2") == 1){
				lbtn.stars1.SetActive(true);	
				lbtn.stars2.SetActive(true);
			}else{
				lbtn.stars2.SetActive(false);	
			}

			if(PlayerPrefs.GetInt(lbtn.levelName+"star3") == 1){
				lbtn.stars1.SetActive(true);	
				lbtn.stars2.SetActive(true);
				lbtn.stars3.SetActive(true);
			}else{
				lbtn.stars3.SetActive(false);
			}
			if(PlayerPrefs.GetInt(lbtn.levelName,0)==1){
				lbtn.GetComponent<Animator>().enabled = false;
				lbtn.levelTick.SetActive(true);
			}else{
				lbtn.levelTick.SetActive(false);
			}
		}
	}

	void LoadLevels(int level){
		UIManager.insta.LoadLevel(level);
	}
	void FinalyPlayIniti(){
		finalPly = UIManager.insta.playBtn;
		comingSoonText = UIManager.insta.playBtn.gameObject.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Text>();
		childPly = UIManager.insta.playBtn.gameObject.transform.GetChild(0).gameObject;

	}
	public void PassLevelNameString(string name,int lvlNmbr,bool isInteractable,int starsYouhave,int starsYouNeed){ // this void is going to get called  by level buttons on button press
		NewPlayLoadBtn(isInteractable,starsYouhave,starsYouNeed);
		levelNameForLoading = name;
		levelNumber = lvlNmbr;
		SetValueForFromTil(levelNumber);
			UIManager.insta.ListToDisplay.text = string.Empty;
			if(specialListCopy != null)
				Destroy(specialListCopy);
			while(from<til){
				int j = from + 1;
				if(isThisSpacial){
					UIManager.insta.ListToDisplay.alignment = TextAnchor.MiddleCenter;
					UIManager.insta.ListToDisplay.fontSize = 46;
					UIManager.insta.ListToDisplay.text += movie[from]+" No. "+j.ToString("00");
					UIManager.insta.ListToDisplay.gameObject.transform.GetChild(0).gameObject.SetActive(true);
					GameObject g = Instantiate(UIManager.insta.ListToDisplay.gameObject,UIManager.insta.ListToDisplay.gameObject.transform.position, Quaternion.identity);
					g.transform.localScale = UIManager.insta.ListToDisplay.gameObject.transform.localScale;
					g.transform.parent = UIManager.insta.ListToDisplay.gameObject.transform.parent.gameObject.transform;
					g.GetComponent<Text>().text = "hello";
					specialListCopy = g;
				}else{
					UIManager.insta.ListToDisplay.fontSize = 28;
					UIManager.insta.ListToDisplay.gameObject.transform.GetChild(0).gameObject.SetActive(false);
					UIManager.insta.ListToDisplay.alignment = TextAnchor.UpperLeft;
					UIManager.insta.ListToDisplay.text += movie[from]+" No. "+j.ToString("00")+"\n";
				}
				from += 1;		
			}
		til = 0;
		from = 0;
	}

	public void NewPlayLoadBtn(bool isInteractable,int starsYouhave,int starsYouNeed){
		if(isInteractable){
			finalPly.onClick.RemoveAllListeners();
			finalPly.onClick.AddListener(() => {
				LoadLevels(levelNumber);});
		}else{
			comingSoonText.text = "You have "+starsYouhave.ToString() +" Stars, \n Need "+starsYouNeed.ToString()+" stars more to unlock";
			finalPly.onClick.RemoveAllListeners();
			finalPly.onClick.AddListener(() => {
				childPly.SetActive(true);});
		}

	}

	/// <summary>
	/// We can be more optimized here, but for simplicity I have approached like this
	/// </summary>
	void AllMovies(){
		movie[0]="Pranam Khareedu";
		movie[1]="Mana Voori Pandavulu";
		movie[2]="Tayaramma Bangarayya";
		movie[3]="Kukka Katuku Cheppu Debba";
		movie[4]="Kotta Alludu";
		movie[5]="I Love You";
		movie[6]="Punadhirallu";
		movie[7]="Idi Katha Kaadu";
		movie[8]="Sri Rambantu";
		movie[9]="Kothala Raayudu";
		movie[10]="Agni Sanskaram";
		movie[11]="Kottapeta Rowdy";
		movie[12]="Chandipriya";
		movie[13]="Aarani Mantalu";
		movie[14]="Jathara";
		movie[15]="Mosagadu";
		movie[16]="Punnami Naagu";
		movie[17]="Nakili Manishi";
		movie[18]="Kaali";
		movie[19]="Thathayya Premaleelalu";
		movie[20]="Love In Singapore";
		movie[21]="Prema Tarangalu";
		movie[22]="Mogudu Kaavali";
		movie[23]="Rakta Bandham";
		movie[24]="Aadavaallu Meeku Joharlu";
		movie[25]="Prema Natakam";
		movie[26]="Parvathi Parameshwarulu";
		movie[27]="47 Natkal/47 Rojulu";
		movie[28]="Todu Dongalu";
		movie[29]="Tirugu Leni Manishi";
		movie[30]="Nyayam Kavali";
		movie[31]="Ooriki Ichina Maata";
		movie[32]="Rani Kasula Rangamma";
		movie[33]="Srirasthu Subhamasthu";
		movie[34]="Ranuva Veeran";
		movie[35]="Priya";
		movie[36]="Chattaniki Kallu Levu";
		movie[37]="Kirayi Rowdylu";
		movie[38]="Intlo Ramayya Veedilo Krishnayya";
		movie[39]="Subhalekha";
		movie[40]="Idi Pellantara";
		movie[41]="Sitadevi";
		movie[42]="Radha My Darling";
		movie[43]="Tingu Rangadu";
		movie[44]="Patnam Vachina Pativrathalu";
		movie[45]="Billa Ranga";
		movie[46]="Yamakinkarudu";
		movie[47]="Mondi Ghatam";
		movie[48]="Manchu Pallaki";
		movie[49]="Bandhalu Anubandhalu";
		movie[50]="Prema Pichollu";
		movie[51]="Palletoori Monagadu";
		movie[52]="Abhilasha";
		movie[53]="Aalaya Sikharam";
		movie[54]="Shivudu Shivudu Shivudu";
		movie[55]="Puli Bebbuli";
		movie[56]="Gudachari No.1";
		movie[57]="Maa Inti Premayanam";
		movie[58]="Maga Maharaju";
		movie[59]="Roshagadu";
		movie[60]="Simhapuri Simham";
		movie[61]="Khaidi";
		movie[62]="Manthri Gari Viyyankudu";
		movie[63]="Sangharshana";
		movie[64]="Allulu Vasthunnaru";
		movie[65]="Goonda";
		movie[66]="Hero";
		movie[67]="Devanthakudu";
		movie[68]="Mahanagaramlo Mayagadu";
		movie[69]="Challenge";
		movie[70]="Intiguttu";
		movie[71]="Naagu";
		movie[72]="Agni Gundam";
		movie[73]="Rustum";
		movie[74]="Chattamtho Poratam";
		movie[75]="Donga";
		movie[76]="Chiranjeevi";
		movie[77]="Jwala";
		movie[78]="Puli";
		movie[79]="Raktha Sindhuram";
		movie[80]="Adavi Donga";
		movie[81]="Vijetha";
		movie[82]="Kirathakudu";
		movie[83]="Kondaveeti Raja";
		movie[84]="Magadheerudu";
		movie[85]="Veta";
		movie[86]="Chantabbai";
		movie[87]="Rakshasudu";
		movie[88]="Dhairyavanthudu";
		movie[89]="Chanakya Shapadham";
		movie[90]="Donga Mogudu";
		movie[91]="Aradhana";
		movie[92]="Chakravarthy";
		movie[93]="Pasivadi Pranam";
		movie[94]="Swayam Krushi";
		movie[95]="Jebu Donga";
		movie[96]="Manchi Donga";
		movie[97]="Rudraveena";
		movie[98]="Yamudiki Mogudu";
		movie[99]="Khaidi No.786";
		movie[100]="Marana Mrudangam";
		movie[101]="Trinetrudu";
		movie[102]="Yudda Bhoomi";
		movie[103]="Athaku Yamudu Ammayiki Mogudu";
		movie[104]="State Rowdy";
		movie[105]="Rudranetra";
		movie[106]="Mappillai";
		movie[107]="Lankeshwarudu";
		movie[108]="Kondaveeti Donga";
		movie[109]="Jagadeka Veerudu Athiloka Sundari";
		movie[110]="Kodama Simham";
		movie[111]="Pratibandh";
		movie[112]="Raja Vikramarka";
		movie[113]="Stuartpuram Police Station";
		movie[114]="Gang Leader";
		movie[115]="Rowdy Alludu";
		movie[116]="Gharana Mogudu";
		movie[117]="Aaj Ka Goonda Raj";
		movie[118]="Aapathbandavudu";
		movie[119]="Muta Mesthri";
		movie[120]="Mechanic Alludu";
		movie[121]="Mugguru Monagallu";
		movie[122]="Madam";
		movie[123]="S.P.Parshuram";
		movie[124]="The Gentleman";
		movie[125]="Alluda Majaka";
		movie[126]="Big Boss";
		movie[127]="Rikshavodu";
		movie[128]="Sipayi";
		movie[129]="Hitler";
		movie[130]="Master";
		movie[131]="Bavagaru Bagunnara?";
		movie[132]="Choodalani Vundi";
		movie[133]="Sneham Kosam";
		movie[134]="Iddaru Mitrulu";
		movie[135]="Annayya";
		movie[136]="Hands Up!";
		movie[137]="Mrugaraju";
		movie[138]="Sri Manjunatha";
		movie[139]="Daddy";
		movie[140]="Indra";
		movie[141]="Tagore";
		movie[142]="Anji";
		movie[143]="Shankar Dada MBBS";
		movie[144]="Andarivaadu";
		movie[145]="Jai Chiranjeeva";
		movie[146]="Style";
		movie[147]="Stalin";
		movie[148]="Shankar Dada Zindabad";
		movie[149]="Magadheera";
		movie[150]="Khaidi No. 150";

	}


	void SetValueForFromTil(int lvlNmber) {
		if(lvlNmber == 1){
			isThisSpacial = false;
			from = 0;
			til = 16;
		}
		
		if(lvlNmber == 2){
			isThisSpacial = true;
			from = 16;
			til = 17;
		}
		
		if(lvlNmber == 3){
			isThisSpacial = false;
			from = 17;
			til = 38;
		}
		
		if(lvlNmber == 4){
			isThisSpacial = false;
			from = 38;
			til = 61;
		}

		if(lvlNmber == 5){
			isThisSpacial = true;
			from = 61;
			til = 62;
		}

		if(lvlNmber == 6){
			isThisSpacial = false;
			from = 62;
			til = 65;
		}

		if(lvlNmber == 7){
			isThisSpacial = true;
			from = 65;
			til = 66;
		}

		if(lvlNmber == 8){
			isThisSpacial = false;
			from = 66;
			til = 80;
		}

		if(lvlNmber == 9){
			isThisSpacial = true;
			from = 80;
			til = 81;
		}

		if(lvlNmber == 10){
			isThisSpacial = false;
			from = 81;
			til = 98;
		}
		
		if(lvlNmber == 11){
			isThisSpacial = true;
			from = 98;
			til = 99;
		}
		
		if(lvlNmber == 12){
			isThisSpacial = false;
			from = 99;
			til = 108;
		}
		
		if(lvlNmber == 13){
			isThisSpacial = true;
			from = 108;
			til = 109;
		}
		
		if(lvlNmber == 14){
			isThisSpacial = true;
			from = 109;
			til = 110;
		}
		
	}
	public void SavingUnlockedStars(){
		int i = UIManager.insta.CalculatePercentageOfStarsCollected();
		if(i>= 0 && i <20){
			PlayerPrefs.SetInt (Application.loadedLevelName+"star1",1);
			GameState = levelNotCompleted;
			AllClueCollected();
		}
		if(i>= 20 && i < 40){
			PlayerPrefs.SetInt (Application.loadedLevelName+"star1",1);
			GameState = levelNotCompleted;
			AllClueCollected();
		}
		if(i>= 40 && i <80){
			PlayerPrefs.SetInt (Application.loadedLevelName+"star1",1);
			PlayerPrefs.SetInt(Application.loadedLevelName+"star2",1);
			GameState = levelNotCompleted;
			AllClueCollected();
		}
		if(i>= 80 && i <=100 ){
			PlayerPrefs.SetInt (Application.loadedLevelName+"star1",1);
			PlayerPrefs.SetInt(Application.loadedLevelName+"star2",1);
			PlayerPrefs.SetInt(Application.loadedLevelName+"star3",1);
			GameState = levelNotCompleted;
			AllClueCollected();
		}
		if(Application.loadedLevel == 15){
			GameState="Tutorial Completed";
			PlayerPrefs.SetInt (Application.loadedLevelName,1);
		}
		RefreashButtonStars();
		Invoke("LevelCompleted",2.1f);
	}

	void AllClueCollected() {
		if(UIManager.insta.numberOfClues <= 0){
			PlayerPrefs.SetInt (Application.loadedLevelName,1);
			ReadVariables.insta.gameVar.health.reviveKeysForLevel ++;
			KeyManager.insta.SaveMyReviveKeysForLevel(ReadVariables.insta.gameVar.health.reviveKeysForLevel);
			GameState = levelCompleted;
		}
	}
	public bool IsLevelCompleted(){
		return GameState == levelCompleted;
	}
	void LevelCompleted(){
		UIManager.insta.GameOverScreen(GameState);
	}
}

[System.Serializable]
public class Level{
	public string levelName;
	public bool isHavingCrown;
	public bool isLocked;
}
