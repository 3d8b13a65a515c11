/*
 * Drives the end-of-level and pause menu buttons. Start hides the Next button at a per-mode level
 * cap and advances that mode's saved unlock counter. The handlers reset time scale, set flags in
 * Constants and load scene index Mode, or 0 for the menu. startgame reads Constants.next and
 * Constants.upgrade in the loaded scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SubMenuScript : MonoBehaviour {

	Slider slider;
	// Use this for initialization
	void Start () {
		slider = GetComponent<Slider> ();
		// The Next button is hidden at level 30 in mode 2, level 6 in mode 3 and level 10 in mode
		// 4.
		if (PlayerPrefs.GetInt ("Mode") == 2 && Constants.currentlevel == 30 && gameObject.name.Contains ("Next")) {
			GameObject.Find ("Next").SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Mode") ==  3 && Constants.currentlevel == 6 && gameObject.name.Contains ("Next")) {
			GameObject.Find ("Next").SetActive (false);
		}
		if(PlayerPrefs.GetInt ("Mode") == 4 && Constants.currentlevel == 10 && gameObject.name.Contains("Next")){
			GameObject.Find ("Next").SetActive (false);
		}

		if (gameObject.name.Contains ("Next")) {
			// Each mode has its own unlock key, and it only rises when it equals currentlevel - 1.
			// With currentlevel 5, a stored 4 becomes 5, and running Start again leaves it at 5.
			if (PlayerPrefs.GetInt ("Mode") == 2 && PlayerPrefs.GetInt ("unlocklevels") == Constants.currentlevel - 1) {
				PlayerPrefs.SetInt ("unlocklevels", PlayerPrefs.GetInt ("unlocklevels") + 1);
			}
			if (PlayerPrefs.GetInt ("Mode") == 3 && PlayerPrefs.GetInt ("unlocklevels1") == Constants.currentlevel - 1) {
				PlayerPrefs.SetInt ("unlocklevels1", PlayerPrefs.GetInt ("unlocklevels1") + 1);
			}
			if (PlayerPrefs.GetInt ("Mode") == 4 && PlayerPrefs.GetInt ("unlocklevels2") == Constants.currentlevel - 1) {
				PlayerPrefs.SetInt ("unlocklevels2", PlayerPrefs.GetInt ("unlocklevels2") + 1);
			}
		}
	}
	public void Next(){

		Time.timeScale = 1f;
		Constants.scenetoload = PlayerPrefs.GetInt ("Mode");
		GameObject.Instantiate(Resources.Load ("Menu/Loading"));
		Invoke ("Destroyloading", 4f);
		Constants.next = true;
		// Incremented before loading, so the reloaded scene starts on the following level.
		Constants.currentlevel++;
		SceneManager.LoadScene (Constants.scenetoload);
	}
	public void Resume(){
		Time.timeScale = 1f;
		Constants.gamepaused = false;
		GameManager.Instance.DisablePauseMenu ();
		GameManager.Instance.ShowHudMenu ();
		// In mode 1 while the tutorial flag is 0, resuming shows the tutorial and pauses time
		// again.
		if (PlayerPrefs.GetInt ("Mode") == 1 && PlayerPrefs.GetInt ("tutorial") == 0) {
			humenuscript.instance.Activetutorial ();
			Time.timeScale = 0;
		}

	}
	public void Restart(){
		Time.timeScale = 1f;
		Constants.scenetoload = PlayerPrefs.GetInt ("Mode");

		GameObject.Instantiate(Resources.Load ("Menu/Loading"));
		Invoke ("Destroyloading", 4f);
		SceneManager.LoadScene (Constants.scenetoload);
		AdsScript.RemoveTopLeftBanner ();
		AdsScript.onlystartapp ();

	}
	public void Menu(){
		Time.timeScale = 1f;
		Constants.scenetoload = 0;

		GameObject.Instantiate(Resources.Load ("Menu/Loading"));
		Invoke ("Destroyloading", 4f);
		SceneManager.LoadScene (Constants.scenetoload);
		GameObject.Instantiate (Resources.Load ("Menu/MainMenu"));
		AdsScript.RemoveTopLeftBanner ();
		AdsScript.unitywithstartapp ();
	}
	public void UpGrade(){
		Time.timeScale = 1f;
		Constants.scenetoload = 0;

		GameObject.Instantiate(Resources.Load ("Menu/Loading"));
		Invoke ("Destroyloading", 4f);
		// Read by startgame in scene 0 to swap the main menu for horse selection.
		Constants.upgrade = true;
		SceneManager.LoadScene (Constants.scenetoload);
	}
	public void Destroyloading(){
		Destroy (GameObject.FindGameObjectWithTag ("Loading").gameObject);
	}
	public void InvokeHorseSelection(){
		Destroy (GameObject.FindGameObjectWithTag ("MainMenu").gameObject);
		GameObject.Instantiate (Resources.Load ("Menu/HorseSelection"));
	}

	public void sliderChange(){
		// slider is fetched in Start, so this needs a Slider on the same object.
		PlayerPrefs.SetFloat ("slider", slider.value);

	}
}
