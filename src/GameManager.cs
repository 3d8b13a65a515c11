using UnityEngine;

/// <summary>
/// The race scene's manager: the rivals' speeds for each level, the HUD, pause and fail menus, and
/// the race start.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    // One entry a level; level 1 is levelspeed[0].
    public Levels[] levelspeed;

    public GameObject hudmenu;
    public GameObject pausemenu;
    public GameObject failmenu;

    private void Awake()
    {
        Instance = this;
        // A new race waits for the start again.
        Constants.gamestart = false;
        Constants.posequal = false;
    }

    void Update()
    {
        // The race starts once the horse is at the marker or Skip was pressed. Mode 4 has no marker
        // and starts at once.
        if (!Constants.gamestart && (Constants.posequal || PlayerPrefs.GetInt("Mode") == 4))
        {
            Constants.gamestart = true;
        }
    }

    public void ShowHudMenu()
    {
        hudmenu.SetActive(true);
    }

    public void HideHudMenu()
    {
        hudmenu.SetActive(false);
    }

    public void ActivePauseMenu()
    {
        pausemenu.SetActive(true);
    }

    public void DisablePauseMenu()
    {
        pausemenu.SetActive(false);
    }

    public void ActiveFailMenu()
    {
        failmenu.SetActive(true);
    }
}
