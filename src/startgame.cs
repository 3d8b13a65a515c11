/*
 * Runs when a scene starts and acts on flags set by SubMenuScript. After Next in mode 2 or 3 it
 * opens that mode's level selection, and after UpGrade it replaces the main menu with horse
 * selection, clearing each flag once handled.
 */
using UnityEngine;
using UnityEngine.UI;

public class startgame : MonoBehaviour {

		// Use this for initialization
	void Start () {
		if (Constants.next) {

			if (PlayerPrefs.GetInt ("Mode") == 2) {
				
				GameObject.Instantiate(Resources.Load ("Menu/LevelSelection"));
				Constants.next = false;
			}
			if (PlayerPrefs.GetInt ("Mode") == 3) {
				GameObject.Instantiate (Resources.Load ("Menu/LevelSelection1"));
				Constants.next = false;
			}
		}
		if (GameObject.Find ("MainMenu") && Constants.upgrade) {
			Debug.LogError ("itsmainmenu");
			Destroy (GameObject.FindGameObjectWithTag ("MainMenu").gameObject);
			GameObject.Instantiate (Resources.Load ("Menu/HorseSelection"));
			Constants.upgrade = false;

		}
	}

	// Update is called once per frame
	void Update () {

	}

}
