/*
 * Checks the Android store listing for a newer app version while the next scene loads in the
 * background. Awake starts an asynchronous load that stays unactivated until the splash reports
 * done and loadNow is set. Start either skips the lookup because the last check is recent, or
 * fetches the store page; the coroutine passes the parsed version to versionReady, and FixedUpdate
 * compares it with currentVersion. A newer store version shows the update panel; otherwise
 * goToGameScene sets loadNow, which lets the held load activate.
 */
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class checkUpdateScript : MonoBehaviour
{
    public SplashScreen splac;
    public string sceneToLoad;
    public bool needNextButtonBool;
    public bool editorGoToGame;
    public int hoursBetweenChecks;
    public int iOSAppId;
    bool checkNowBool;

    public static string currentVersion;
    string storeVersion;
    public static string appBundleId;

    bool someProblemGoAhead;
    GameObject needUpdatePanelGo;
    GameObject loadingPanelGo;
    public Text loadingTExt;
    bool loadNow;

    string iOSurl = "https://itunes.apple.com/lookup?bundleId=";
    string Androidurl = "https://play.google.com/store/apps/details?id=";
    string storeUrliOS = "itms-apps://itunes.apple.com/app/id";
    string storeUrlAndroid = "market://details?id=";

    private AsyncOperation ao;

    void Awake()
    {

        // The child objects must have exactly these names; Awake runs before Start, so
        // hideUpdatePopup can use both panels.
        needUpdatePanelGo = transform.Find("NeedUpdatePanel").gameObject;
        loadingPanelGo = transform.Find("LoadingPanel").gameObject;
        StartCoroutine("LoadingUI");
    }


    // Use this for initialization
    void Start()
    {


        // The stored text is parsed back from the DateTime.Now.ToString written in FixedUpdate;
        // with hoursBetweenChecks at 24 and a check saved at noon, the window lasts until the next
        // noon.
        if (System.DateTime.Parse(PlayerPrefs.GetString("lastUpdateCheckDateTime", "2016-10-10")).AddHours(hoursBetweenChecks) > System.DateTime.Now)
        {
            // Inside the waiting window the store is not asked again.
            goToGameScene();
        }
        someProblemGoAhead = false;
        checkNowBool = false;
        hideUpdatePopup();
        appBundleId = version.bundleid;
        currentVersion = version.bundleversion;
        // loadNow is already true when the waiting-window branch ran, and that is what skips the
        // fetch here.
        if (!loadNow)
            getStoreVersion();

    }

    void getStoreVersion()
    {


        StartCoroutine(getStoreVersionAndroid());

    }




    IEnumerator getStoreVersionAndroid()
    {
        string version = "1.0.0";

        WWW www = new WWW(Androidurl + appBundleId);
        yield return www;
        Regex regex = new Regex("softwareVersion\">(.*?)</div>");
        Match theVer = regex.Match(www.text);
        // A matched version has its spaces removed, so " 2.1.0 " becomes "2.1.0".
        if (theVer.Groups.Count > 1)
        {
            version = theVer.Groups[1].ToString().Replace(" ", string.Empty);
            
        }
        else
        {
            // On a failed match the game is allowed to load without a compare.
            someProblemGoAhead = true;
        }



        // Only a flag is set here; the comparison runs in the next FixedUpdate.
        versionReady(version);
    }
    IEnumerator getStoreVersioniOS()
    {
        string version = "1.0.0";
        Regex regex = new Regex("\"version\":\"(.*?)\",");
        WWW www = new WWW(iOSurl + appBundleId);
        yield return www;

        Match theVer = regex.Match(www.text);
        if (theVer.Groups.Count > 1)
        {
            version = theVer.Groups[1].ToString().Replace(" ", string.Empty);
        }
        else
        {
            someProblemGoAhead = true;
        }
        versionReady(version);
    }
    void versionReady(string version)
    {
        storeVersion = version;
        checkNowBool = true;
    }








    void FixedUpdate()
    {
        if (checkNowBool)
        {


            // The timestamp is saved even when the lookup failed, so that result also starts a new
            // waiting window.
            PlayerPrefs.SetString("lastUpdateCheckDateTime", System.DateTime.Now.ToString());
            if (someProblemGoAhead)
            {
                goToGameScene();
                checkNowBool = false;
                return;
            }
            // Only the first three dot-separated parts are compared.
            string[] currVer = currentVersion.Split('.');
            string[] storeVer = storeVersion.Split('.');
            int[] currVerInt = new int[3];
            int[] storeVerInt = new int[3];



            for (int i = 0; i < 3; i++)
            {
                // Missing parts count as 0, so "2.1" compares as 2.1.0; a non-numeric store part
                // counts as 0 too.
                currVerInt[i] = currVer.Length - 1 < i ? 0 : int.Parse(currVer[i]);
                if (storeVer.Length > i) int.TryParse(storeVer[i], out storeVerInt[i]);
            }



            bool needUpdate = false;
            bool noUpdate = false;
            // The loop stops at the first part that differs: current "1.2.3" against store "1.3"
            // gives [1,2,3] and [1,3,0], which are equal at 0 and lower at 1, so an update is
            // needed. Equal versions set neither flag and lead to the game.
            for (int i = 0; i < 3 && !needUpdate && !noUpdate; i++)
            {
                if (currVerInt[i] < storeVerInt[i])
                {
                    needUpdate = true;
                }
                else if (currVerInt[i] > storeVerInt[i])
                {
                    noUpdate = true;
                }
            }
            if (needUpdate)
            {
                showUpdatePopup();
            }
            else
            {
                goToGameScene();
            }
            checkNowBool = false;
        }

    }

    void showUpdatePopup()
    {
        needUpdatePanelGo.SetActive(true);
        loadingPanelGo.SetActive(false);
        if (needNextButtonBool)
        {
            needUpdatePanelGo.transform.Find("GoToGame").gameObject.SetActive(true);
        }
        else
        {
            needUpdatePanelGo.transform.Find("GoToGame").gameObject.SetActive(false);
            // Without the next button, the store button is moved to this anchored position on its
            // own.
            needUpdatePanelGo.transform.Find("GoToStore").gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -156);
        }

    }

    void hideUpdatePopup()
    {

        needUpdatePanelGo.SetActive(false);
        loadingPanelGo.SetActive(true);
    }

    /// <summary>
    /// This only sets the flag; LoadingUI activates the scene once the splash is done as well.
    /// </summary>
    public void goToGameScene()
    {
        loadNow = true;
    }

    IEnumerator Loader()
    {
        // Polls once per frame until the splash reports that it is done.
        while (!splac.Splacdone)
        {
            yield return 0;
        }
        print(splac.Splacdone);

        yield return 0;
    }

    void Load()
    {

        Application.LoadLevel(sceneToLoad);
    }


    /// <summary>
    /// Opens the Android market listing for the bundle id.
    /// </summary>
    public void goToStore()
    {
        Application.OpenURL(storeUrlAndroid + appBundleId);
    }

    IEnumerator LoadingUI()

    {
        yield return new WaitForSeconds(0.1f);
        // Loads build index 1, whatever sceneToLoad holds.
        ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);
        ao.allowSceneActivation = false;
        while (!ao.isDone)
        {
            // Check if progress has reached a certain point. 0.9f is recommended
            // since the progress caps at 0.9f until allowSceneActivation = true.
            if (ao.progress > 0.8f)
            {
                // Both conditions must hold; while the update popup is shown, loadNow stays false
                // until goToGameScene is called, so the loaded scene is held back.
                if (splac.Splacdone && loadNow)
                {
                    print("Loaded");
                    ao.allowSceneActivation = true;
                }
            }
            yield return null;
        }


    }
}
