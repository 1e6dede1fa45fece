/*
 * In a final build where the PlayerPrefs Tutorial key is not 1, the play button also loads the
 * Tutorial level; the key is read once in Start.
 */
using UnityEngine;
using UnityEngine.UI;



public class FirstTime : MonoBehaviour
{

    public Button playBtn;   

    static UnityEngine.Events.UnityAction ba;
    void Start()
    {
        if (SoundManager.insta.finalBuild)
        {

            if (PlayerPrefs.GetInt("Tutorial", 0) != 1)
            {

                playBtn.onClick.AddListener(() =>
                {
                    UIManager.insta.LoadLevel("Tutorial");                   

                });
            }
        }
    }

}
