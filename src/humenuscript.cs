/*
 * Awake publishes the newest instance in a static field so that other scripts can reach it. Start
 * finds six rival markers by tag and disables some of them according to the PlayerPrefs Mode and
 * Constants.currentlevel. Pause hands the menus to GameManager, sets Constants.gamepaused, stops
 * the run and jump sounds, freezes time and calls the ad script. Activetutorial reshows the
 * tutorial object that Pause hid, so it depends on an earlier Pause in Mode 1 with tutorial 0
 * having stored that object.
 */
using UnityEngine;

/// <summary>
/// In-race HUD script. It hides rivals' course-bar markers by mode and level and handles pause.
/// </summary>
public class humenuscript : MonoBehaviour {
    GameObject horse1point;
    GameObject horse2point;
    GameObject horse3point;
    GameObject horse4point;
    GameObject horse5point;
    GameObject horse6point;

    GameObject tutorial;

    public static humenuscript instance;

    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
        // Tags are looked up once, and only active objects are found, so all six markers must be
        // active when Start runs or the SetActive calls below meet null.
        horse1point = GameObject.FindGameObjectWithTag("horse1point");
        horse2point = GameObject.FindGameObjectWithTag("horse2point");
        horse3point = GameObject.FindGameObjectWithTag("horse3point");
        horse4point = GameObject.FindGameObjectWithTag("horse4point");
        horse5point = GameObject.FindGameObjectWithTag("horse5point");
        horse6point = GameObject.FindGameObjectWithTag("horse6point");

        // In mode 2, level 1 keeps only markers 5 and 6. Levels 2 to 10 hide 3 and 4, and levels 11
        // to 21 hide only 4. Level 1 also matches the second test, which just hides 3 and 4 again.
        if (PlayerPrefs.GetInt("Mode") == 2)
        {
            if (Constants.currentlevel == 1)
            {
                horse1point.SetActive(false);
                horse2point.SetActive(false);
                horse3point.SetActive(false);
                horse4point.SetActive(false);
            }

            if (Constants.currentlevel <= 10)
            {
                horse3point.SetActive(false);
                horse4point.SetActive(false);
            }

            if ((Constants.currentlevel >= 11)&& (Constants.currentlevel <= 21))
            {
                horse4point.SetActive(false);
            }

        }

        // In mode 3, each level from 2 to 6 hides more of the markers; other levels keep all six.
        if (PlayerPrefs.GetInt("Mode") == 3)
        {
            if (Constants.currentlevel == 2)
            {
                horse6point.SetActive(false);
                
            }

            if (Constants.currentlevel == 3)
            {
                horse5point.SetActive(false);
                horse6point.SetActive(false);

            }

            if (Constants.currentlevel == 4)
            {
                horse4point.SetActive(false);
                horse5point.SetActive(false);
                horse6point.SetActive(false);

            }

            // Level 5 leaves only markers 1 and 2, and level 6 leaves only marker 1.
            if (Constants.currentlevel == 5)
            {
                horse3point.SetActive(false);
                horse5point.SetActive(false);
                horse6point.SetActive(false);
                horse4point.SetActive(false);

            }

            if (Constants.currentlevel == 6)
            {
                horse2point.SetActive(false);
                horse3point.SetActive(false);
                horse5point.SetActive(false);
                horse6point.SetActive(false);
                horse4point.SetActive(false);

            }

        }

    }

    public void Pause()
    {
        Debug.Log("click");
        GameManager.Instance.HideHudMenu();
        GameManager.Instance.ActivePauseMenu();

        Constants.gamepaused = true;

        GameObject.FindGameObjectWithTag("run").GetComponent<AudioSource>().Stop();
        GameObject.FindGameObjectWithTag("jump").GetComponent<AudioSource>().Stop();


        if ( (PlayerPrefs.GetInt("tutorial") == 0) && (PlayerPrefs.GetInt("Mode") == 1) )
        {
            // The object is found while it is still active and kept in the field, because once it
            // is hidden FindGameObjectWithTag can no longer return it.
            tutorial = GameObject.FindGameObjectWithTag("tutorial");
            tutorial.SetActive(false);
        }
        // A time scale of 0 stops all time-based movement until something sets the scale back.
        Time.timeScale = 0;

        AdsScript.RemoveTopLeftBanner();
        AdsScript.ShowAdOnLevelCompleteOrPause();
    }

    public void Activetutorial()
    {
        tutorial.SetActive(true);
    }
}
