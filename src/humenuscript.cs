using UnityEngine;

/// <summary>
/// In-race HUD script. It hides rival horses by mode and level and handles pause.
/// </summary>
public class humenuscript : MonoBehaviour {
    GameObject otherhorse1;
    GameObject otherhorse2;
    GameObject otherhorse3;
    GameObject otherhorse4;
    GameObject otherhorse5;
    GameObject otherhorse6;

    GameObject tutorial;

    /// <summary>
    /// Set in Awake so other scripts can reach it before any Start runs.
    /// </summary>
    public static humenuscript instance;

    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
        otherhorse1 = GameObject.FindGameObjectWithTag("horse1point");
        otherhorse2 = GameObject.FindGameObjectWithTag("horse2point");
        otherhorse3 = GameObject.FindGameObjectWithTag("horse3point");
        otherhorse4 = GameObject.FindGameObjectWithTag("horse4point");
        otherhorse5 = GameObject.FindGameObjectWithTag("horse5point");
        otherhorse6 = GameObject.FindGameObjectWithTag("horse6point");

        // In mode 2, level 1 keeps only rivals 5 and 6. Levels 2 to 10 hide 3 and 4, and levels 11
        // to 21 hide only 4. Level 1 also matches the second test, which just hides 3 and 4 again.
        if (PlayerPrefs.GetInt("Mode") == 2)
        {
            if (Constants.currentlevel == 1)
            {
                otherhorse1.SetActive(false);
                otherhorse2.SetActive(false);
                otherhorse3.SetActive(false);
                otherhorse4.SetActive(false);
            }

            if (Constants.currentlevel <= 10)
            {
                otherhorse3.SetActive(false);
                otherhorse4.SetActive(false);
            }

            if ((Constants.currentlevel >= 11)&& (Constants.currentlevel <= 21))
            {
                otherhorse4.SetActive(false);
            }

        }

        // In mode 3, each level from 2 to 6 hides more of the rivals; other levels keep all six.
        if (PlayerPrefs.GetInt("Mode") == 3)
        {
            if (Constants.currentlevel == 2)
            {
                otherhorse6.SetActive(false);
                
            }

            if (Constants.currentlevel == 3)
            {
                otherhorse5.SetActive(false);
                otherhorse6.SetActive(false);

            }

            if (Constants.currentlevel == 4)
            {
                otherhorse4.SetActive(false);
                otherhorse5.SetActive(false);
                otherhorse6.SetActive(false);

            }

            if (Constants.currentlevel == 5)
            {
                otherhorse3.SetActive(false);
                otherhorse5.SetActive(false);
                otherhorse6.SetActive(false);
                otherhorse4.SetActive(false);

            }

            if (Constants.currentlevel == 6)
            {
                otherhorse2.SetActive(false);
                otherhorse3.SetActive(false);
                otherhorse5.SetActive(false);
                otherhorse6.SetActive(false);
                otherhorse4.SetActive(false);

            }

        }

    }

    public void Pause()
    {
        Debug.Log("click");
        GameManager.Instance.HideHudMenu();
        GameManager.Instance.ActivePauseMenu();

        // Time scale is set to 0 so the race stops, and the run and jump sounds are stopped on
        // their own.
        Constants.gamepaused = true;

        GameObject.FindGameObjectWithTag("run").GetComponent<AudioSource>().Stop();
        GameObject.FindGameObjectWithTag("jump").GetComponent<AudioSource>().Stop();


        if ( (PlayerPrefs.GetInt("tutorial") == 0) && (PlayerPrefs.GetInt("Mode") == 1) )
        {
            // The tutorial is hidden only during mode 1 while the tutorial is unfinished.
            // Activetutorial needs this reference, so it must run after a pause that stored it.
            tutorial = GameObject.FindGameObjectWithTag("tutorial");
            tutorial.SetActive(false);
        }
        Time.timeScale = 0;

        AdsScript.RemoveTopLeftBanner();
        AdsScript.ShowAdOnLevelCompleteOrPause();
    }

    public void Activetutorial()
    {
        tutorial.SetActive(true);
    }
}
