/*
 * Sorts its child objects into groups by component type, keeps them hidden, and shows them only
 * while the player is inside its trigger. On entry, tigers, animals, snakes and asteroids are
 * reset through RestartGame before they are reactivated, and plain stars are simply reactivated.
 * On exit every group is deactivated again.
 */
using UnityEngine;
using System.Collections.Generic;
public class StarDisplay : MonoBehaviour {

	public List<GameObject> allStars;
	public List<GameObject> allTigers;
	public List<GameObject> allAnimals;
	public List<GameObject> allSnakes;
	public List<GameObject> allAsteroid;
	void Awake () {
	   	
	}

	void Start() {
		// The 0.1 s delay leaves the children active for their first frames before they are
		// disabled and sorted.
		Invoke ("DisableAll", 0.1f);
	}

	void DisableAll () {
		foreach (Transform child in this.transform) {
			child.gameObject.SetActive (false);
			// The first matching component decides the group, and a child with none of them counts
			// as a star. The lists are added to without being cleared.
			if (child.gameObject.GetComponent<TigerGameScript> () != null) {
				allTigers.Add (child.gameObject);
			} else if (child.gameObject.GetComponent<Animals> () != null) {
				allAnimals.Add (child.gameObject);
			} else if (child.gameObject.GetComponent<Snake> () != null) {
				allSnakes.Add (child.gameObject);
			} else if (child.gameObject.GetComponent<Asteroid> () != null) {
				allAsteroid.Add (child.gameObject);
			} else {
				allStars.Add (child.gameObject);
			}
		}
	}
	void OnTriggerEnter(Collider other) {
		// Only a collider tagged Player counts; any other collider changes nothing.
		if (other.tag == "Player") {
			foreach (GameObject elem in allTigers) {
				elem.GetComponent<TigerGameScript>().RestartGame();
				elem.SetActive (true);
			}
			foreach (GameObject elem in allAnimals) {
				elem.GetComponent<Animals>().RestartGame();
				elem.SetActive (true);
			}
			foreach (GameObject elem in allSnakes) {
				elem.GetComponent<Snake>().RestartGame();
				elem.SetActive (true);
			}
			foreach (GameObject elem in allStars) {
				elem.SetActive (true);
			}
			foreach (GameObject elem in allAsteroid) {
				elem.GetComponent<Asteroid>().RestartGame();
				elem.SetActive (true);
			}
		}
 	}
	void OnTriggerExit(Collider other) {
		if (other.tag == "Player") {
			foreach (GameObject elem in allStars) {
				if (elem.activeInHierarchy) {
					elem.SetActive (false);
				}
			}
			foreach (GameObject elem in allAnimals) {
				if(elem.activeInHierarchy) {
					elem.SetActive (false);
				}
			}
			foreach (GameObject elem in allSnakes) {
				if(elem.activeInHierarchy) {
					elem.SetActive (false);
				}
			}
			foreach (GameObject elem in allTigers) {
				if(elem.activeInHierarchy) {
					elem.SetActive (false);
				}
			}
			foreach (GameObject elem in allAsteroid) {
				if(elem.activeInHierarchy) {
					elem.SetActive (false);
				}
			}
		}
	}
}
