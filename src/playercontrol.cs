using UnityEngine;

/// <summary>
/// Mode 1's tutorial: tilt, push, easy and swipe in turn, one panel each. Each step saves its pref
/// as it is done, and the last saves "tutorial" as done.
/// </summary>
public class playercontrol : MonoBehaviour
{
    public static playercontrol Instance;

    // The step panels in the order tilt, push, easy, swipe. A scene without the tutorial has none.
    public GameObject[] panels = new GameObject[0];

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (panels.Length > 0 && PlayerPrefs.GetInt("Mode") == 1 && PlayerPrefs.GetInt("tutorial") == 0)
        {
            panels[0].SetActive(true);
        }
        else
        {
            // Without the tutorial nothing holds mode 1's swipes back.
            Constants.tutorial = true;
        }
    }

    public void tiltfinish()
    {
        if (Step(0))
        {
            // PushPressed restores time.
            Time.timeScale = 0;
        }
    }

    public void finishpush()
    {
        if (Step(1))
        {
            PlayerPrefs.SetInt("push", 1);
        }
    }

    public void easyfinish()
    {
        if (Step(2))
        {
            PlayerPrefs.SetInt("easy", 1);
            Constants.tutorial = true;
            // Drag restores time.
            Time.timeScale = 0;
        }
    }

    public void swipefinish()
    {
        if (Step(3))
        {
            PlayerPrefs.SetInt("swipe", 1);
            PlayerPrefs.SetInt("tutorial", 1);
        }
    }

    /// <summary>
    /// Only while the step's panel shows: hides it and shows the next step's panel.
    /// </summary>
    bool Step(int step)
    {
        if (step >= panels.Length || !panels[step].activeSelf)
        {
            return false;
        }
        panels[step].SetActive(false);
        if (step + 1 < panels.Length)
        {
            panels[step + 1].SetActive(true);
        }
        return true;
    }
}
