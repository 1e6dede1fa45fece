/*
 * Holds one level button's data and scene references: level number, names, lock and interactable
 * flags, a text field, and star, crown, tick and lock objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelButton : MonoBehaviour
{
	public bool isInteractable = false;
	public int levelNumber = 0;
	public string levelComp;
	public string levelName;
	public Text srText;
	public GameObject crown;
	public GameObject levelTick;
	public GameObject lockObje;
	public bool locked = false;

    public  GameObject stars1;
    public GameObject stars2;
    public GameObject stars3;
}
