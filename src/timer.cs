/*
 * Shows a clock in the attached Text once the game has started. Most modes count up from this
 * component's start time, while mode 4 counts down from a per-level limit and, on reaching zero,
 * freezes time and shows the fail menu instead of the HUD.
 */
using UnityEngine;
using UnityEngine.UI;
public class timer : MonoBehaviour
{

    public static float time;
    public float starttime;
    string hours;

    int mytime;
    public static float timeleft;

    // Start is called before the first frame update
    void Start()
    {
        starttime = Time.time;
        if (PlayerPrefs.GetInt("Mode") == 4)
        {
            // The current level number is 1-based, so level 1 reads index 0.
            timeleft = Constants.mode4level[Constants.currentlevel-1];
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (Constants.gamestart && PlayerPrefs.GetInt("Mode") != 4)
        {
            time = Time.time - starttime;
            string minutes = ((int)time / 60).ToString();
            // Seconds keep two decimals, e.g. 75.5 shows as 1:15.50.
            string seconds = (time % 60).ToString("f2");
            GetComponent<Text>().text = minutes  + ":" + seconds;
            mytime = (int)time /60;
        }
        if (Constants.gamestart && PlayerPrefs.GetInt("Mode") == 4)
        {
            timeleft -= Time.deltaTime;
            string minutes = ((int)timeleft / 60).ToString();
            string seconds = (timeleft % 60).ToString("f2");
            // The label is left as it was once the countdown goes negative, so no negative time is
            // shown.
            if (timeleft >= 0)
            {
                GetComponent<Text>().text = minutes + ":" + seconds;
            }
            if(timeleft <= 0)
            {
                Debug.Log("gamefail");
                Time.timeScale = 0;
                GameManager.Instance.HideHudMenu();
                GameManager.Instance.ActiveFailMenu();
            }
        }   

    }
}
