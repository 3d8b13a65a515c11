/*
 * Runs the horse selection screen, where the camera moves between three horse positions and the
 * player can browse horses, upgrade the shown horse's stamina and speed, buy a locked horse and go
 * on to game mode selection. The chosen index, coin balance, stat values and unlock flags all live
 * in PlayerPrefs and are read again at each use, and the index is mirrored into
 * Constants.currenthorse. Start must run before any button handler, because it finds the tagged UI
 * objects and seeds the default stats. Every handler that changes the index, a stat or the balance
 * ends by calling Upgradationcheck, which redraws the bars, the upgrade and buy controls and the
 * balance text from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class HorseSelection : MonoBehaviour
{

    /// <summary>
    /// Camera positions, one per horse, indexed by the current horse value 0 to 2; lookAtPoints
    /// uses the same index and gives the point the camera orbits and faces.
    /// </summary>
    public GameObject[] points;
    public GameObject[] lookAtPoints;
    GameObject cam;
    /// <summary>
    /// Extra height added only to the position set in Start; Update lerps toward the point itself,
    /// so the camera settles down from that height.
    /// </summary>
    public float yheight;
    public GameObject Rightbutton;
    public GameObject LeftButton;
    public GameObject staminabtn;
    public GameObject speedbtn;
    public GameObject staminatext;
    public GameObject speedtext;
    public GameObject upgradedstamina;
    public GameObject upgradedspeed;
    public GameObject lessmoney;
    /// <summary>
    /// Fill images found by tag in Start; their fillAmount shows the current horse's stored stat
    /// and is also the value the upgrade methods add to and save.
    /// </summary>
    Image Stamina;
    Image Speed;

    public GameObject videopanel;
    public GameObject inapppanel;

    /// <summary>
    /// Every object tagged buy at Start; they are always shown or hidden together.
    /// </summary>
    GameObject[] buy;
    GameObject pricebg;

    Text score;
    Text price;

    /// <summary>
    /// Coin prices of horses 1 and 2; horse 0 has no price and is treated as always unlocked.
    /// </summary>
    public int Horse1price;
    public int Horse2price;

    AudioSource horsenay;

    // Use this for initialization
    void Start()
    {

        // FindGameObjectWithTag and FindGameObjectsWithTag return only active objects, so every
        // tagged object used here, including the buy items, price text and price background that
        // are hidden later, must be active when Start runs.
        Stamina = GameObject.FindGameObjectWithTag("stamina").GetComponent<Image>();
        horsenay = GameObject.FindGameObjectWithTag("horsenay").GetComponent<AudioSource>();
        Speed = GameObject.FindGameObjectWithTag("speed").GetComponent<Image>();

        cam = GameObject.FindGameObjectWithTag("MainCamera");
        buy = GameObject.FindGameObjectsWithTag("buy");


        videopanel.SetActive(false);
        inapppanel.SetActive(false);

        pricebg = GameObject.FindGameObjectWithTag("pricebg");

        score = GameObject.FindGameObjectWithTag("score").GetComponent<Text>();
        price = GameObject.FindGameObjectWithTag("price").GetComponent<Text>();

        // GetInt returns 0 when the key is missing, so a first run starts on horse 0.
        Constants.currenthorse = PlayerPrefs.GetInt("currenthorse");



        // Places the camera yheight above the current horse's point at once; Update then eases it
        // from there.
        cam.transform.position = new Vector3(points[PlayerPrefs.GetInt("currenthorse")].transform.position.x, points[PlayerPrefs.GetInt("currenthorse")].transform.position.y + yheight, points[PlayerPrefs.GetInt("currenthorse")].transform.position.z);



        // Hides the arrow that would leave the range 0 to 2; Right and Left check no bound
        // themselves, so hiding these buttons is what keeps the index valid for the points arrays.
        if (PlayerPrefs.GetInt("currenthorse") == 2)
        {
            Rightbutton.SetActive(false);
        }

        else if (PlayerPrefs.GetInt("currenthorse") == 0)
        {
            LeftButton.SetActive(false);
        }

        // Stat keys are offset: stamina uses staminahorse1 to staminahorse3 for horses 0 to 2,
        // while speed uses speedhorse0 to speedhorse2. A missing key reads as 0, so this seeds
        // starting values of 0.3, 0.5 and 0.7 for horses 0, 1 and 2, and a stored 0 is treated the
        // same as a missing key.
        if (PlayerPrefs.GetFloat("staminahorse1") == 0)
        {
            PlayerPrefs.SetFloat("staminahorse1", 0.3f);
        }

        if (PlayerPrefs.GetFloat("staminahorse2") == 0)
        {
            PlayerPrefs.SetFloat("staminahorse2", 0.5f);
        }

        if (PlayerPrefs.GetFloat("staminahorse3") == 0)
        {
            PlayerPrefs.SetFloat("staminahorse3", 0.7f);
        }

        if (PlayerPrefs.GetFloat("speedhorse0") == 0)
        {
            PlayerPrefs.SetFloat("speedhorse0", 0.3f);
        }

        if (PlayerPrefs.GetFloat("speedhorse1") == 0)
        {
            PlayerPrefs.SetFloat("speedhorse1", 0.5f);
        }

        if (PlayerPrefs.GetFloat("speedhorse2") == 0)
        {
            PlayerPrefs.SetFloat("speedhorse2", 0.7f);
        }

        score.text = "$" + PlayerPrefs.GetInt("score");
        // Runs after the seeding above, so the bars load real starting values rather than 0.
        Upgradationcheck();

        lessmoney.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

        // A lerp factor of 2 times deltaTime closes that share of the remaining gap each frame,
        // about 3 percent at 60 fps, so the camera slows as it nears the new horse's point. The
        // orbit at 2 degrees per second runs next, and LookAt runs last so the camera still faces
        // the horse after the orbit has moved it.
        cam.transform.position = Vector3.Lerp(cam.transform.position, points[PlayerPrefs.GetInt("currenthorse")].transform.position, Time.deltaTime * 2.0f);

        cam.transform.RotateAround(lookAtPoints[PlayerPrefs.GetInt("currenthorse")].transform.position, Vector3.up, 2.0f * Time.deltaTime);

        cam.transform.LookAt(lookAtPoints[PlayerPrefs.GetInt("currenthorse")].transform.position);

    }

    public void Right()
    {
        horsenay.Play();
        // Raises the stored index without an upper check; only the hidden right arrow at index 2
        // prevents going past the last horse.
        PlayerPrefs.SetInt("currenthorse", PlayerPrefs.GetInt("currenthorse") + 1);

        Constants.currenthorse = PlayerPrefs.GetInt("currenthorse");



        Debug.Log(Constants.currenthorse);

        if (PlayerPrefs.GetInt("currenthorse") == 2)
        {
            Rightbutton.SetActive(false);
        }

        // Leaving index 0 makes a move to the left possible again, so the left arrow comes back.
        if ((PlayerPrefs.GetInt("currenthorse") >= 1) && (!LeftButton.activeSelf))
        {
            LeftButton.SetActive(true);
        }

        Upgradationcheck();

    }

    public void Left()
    {
        horsenay.Play();
        // Lowers the stored index without a lower check; the hidden left arrow at index 0 keeps it
        // from going negative.
        PlayerPrefs.SetInt("currenthorse", PlayerPrefs.GetInt("currenthorse") - 1);
        Constants.currenthorse = PlayerPrefs.GetInt("currenthorse");

        if (PlayerPrefs.GetInt("currenthorse") == 0)
        {
            LeftButton.SetActive(false);
        }

        // Coming back from index 2 makes a move to the right possible again.
        if ((PlayerPrefs.GetInt("currenthorse") <= 1) && (!Rightbutton.activeSelf))
        {
            Rightbutton.SetActive(true);
        }

        Upgradationcheck();

    }

    public void Next()
    {
        // Horse 0 can always go on. Horses 1 and 2 count as unlocked when unlockhorse1 holds 1 or
        // unlockhorse2 holds 2, the values Buy writes; for a locked horse the press does nothing.
        if (PlayerPrefs.GetInt("currenthorse") == 0)
        {
            // Destroys the root object tagged HorseSelection, which ends this screen, and spawns
            // the game mode menu prefab loaded from Resources.
            Destroy(GameObject.FindGameObjectWithTag("HorseSelection").gameObject);
            Instantiate(Resources.Load("Menu/GameMode"));

        }

        else if ((PlayerPrefs.GetInt("unlockhorse1") == PlayerPrefs.GetInt("currenthorse")) && (PlayerPrefs.GetInt("currenthorse") == 1))
        {
            Destroy(GameObject.FindGameObjectWithTag("HorseSelection").gameObject);
            Instantiate(Resources.Load("Menu/GameMode"));
        }

        else if ((PlayerPrefs.GetInt("unlockhorse2") == PlayerPrefs.GetInt("currenthorse")) && (PlayerPrefs.GetInt("currenthorse") == 2))
        {
            Destroy(GameObject.FindGameObjectWithTag("HorseSelection").gameObject);
            Instantiate(Resources.Load("Menu/GameMode"));
        }
    }

    public void Back()
    {
        Destroy(GameObject.FindGameObjectWithTag("HorseSelection").gameObject);
        Instantiate(Resources.Load("Menu/MainMenu"));

        AdsScript.RemoveTopLeftBanner();
        AdsScript.unitywithstartapp();
    }

    public void UpGradeStamina()
    {
        // The shortage check comes first and does not return; each upgrade test below repeats the
        // 150 coin condition itself. The IsInvoking guard keeps one pending hide, so repeated
        // presses do not extend the one second the notice stays up.
        if (PlayerPrefs.GetInt("score") < 150)
        {
            lessmoney.SetActive(true);
            if (!IsInvoking("Disablelessmoney"))
            {
                Invoke("Disablelessmoney", 1);
            }
        }

        // Each upgrade adds 0.1 to the bar for 150 coins while the bar is below that horse's cap
        // of 0.5, 0.7 or 0.9. Example for horse 0 at 0.3 with 400 coins: the first press gives 0.4
        // and 250 coins, the second gives 0.5 and 100, and the third fails the 150 test and only
        // shows the notice. Horses 1 and 2 also need their unlock flag.
        if ((PlayerPrefs.GetInt("currenthorse") == 0) && (Stamina.fillAmount < 0.5f) && (PlayerPrefs.GetInt("score") >= 150))
        {
            Stamina.fillAmount += 0.1f;
            // The bar value itself is saved, so the stored stat matches the display;
            // Upgradationcheck then reloads the bar from this key.
            PlayerPrefs.SetFloat("staminahorse1", Stamina.fillAmount);
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - 150);

            Upgradationcheck();
        }

        if ((PlayerPrefs.GetInt("currenthorse") == 1) && (Stamina.fillAmount < 0.7f) && (PlayerPrefs.GetInt("score") >= 150) && PlayerPrefs.GetInt("unlockhorse1") == Constants.currenthorse)
        {
            Stamina.fillAmount += 0.1f;
            PlayerPrefs.SetFloat("staminahorse2", Stamina.fillAmount);
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - 150);

            Upgradationcheck();
        }

        if ((PlayerPrefs.GetInt("currenthorse") == 2) && (Stamina.fillAmount < 0.9f) && (PlayerPrefs.GetInt("score") >= 150) && PlayerPrefs.GetInt("unlockhorse2") >= Constants.currenthorse)
        {
            Stamina.fillAmount += 0.1f;
            PlayerPrefs.SetFloat("staminahorse3", Stamina.fillAmount);
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - 150);

            Upgradationcheck();
        }
    }

    public void UpGradeSpeed()
    {
        if (PlayerPrefs.GetInt("score") < 150)
        {
            lessmoney.SetActive(true);
            if (!IsInvoking("Disablelessmoney"))
            {
                Invoke("Disablelessmoney", 1);
            }
        }

        // Speed follows the same cost, step and caps as stamina, but is stored under speedhorse0
        // to speedhorse2.
        if ((PlayerPrefs.GetInt("currenthorse") == 0) && (Speed.fillAmount < 0.5f) && (PlayerPrefs.GetInt("score") >= 150))
        {
            Speed.fillAmount += 0.1f;
            PlayerPrefs.SetFloat("speedhorse0", Speed.fillAmount);
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - 150);


            Upgradationcheck();
        }

        if ((PlayerPrefs.GetInt("currenthorse") == 1) && (Speed.fillAmount < 0.7f) && (PlayerPrefs.GetInt("score") >= 150) && PlayerPrefs.GetInt("unlockhorse1") == Constants.currenthorse)
        {
            Speed.fillAmount += 0.1f;
            PlayerPrefs.SetFloat("speedhorse1", Speed.fillAmount);
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - 150);
            Upgradationcheck();
        }

        if ((PlayerPrefs.GetInt("currenthorse") == 2) && (Speed.fillAmount < 0.9f) && (PlayerPrefs.GetInt("score") >= 150) && PlayerPrefs.GetInt("unlockhorse2") == Constants.currenthorse)
        {
            Speed.fillAmount += 0.1f;
            PlayerPrefs.SetFloat("speedhorse2", Speed.fillAmount);
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - 150);

            Upgradationcheck();
        }

    }

    public void Upgradationcheck()
    {
        // Copies the current horse's stored stats into the two bars, then swaps each upgrade
        // button and its text for the upgraded marker once the stat reaches the horse's cap: 0.5
        // for horse 0, 0.7 for horse 1 and 0.9 for horse 2.
        if (PlayerPrefs.GetInt("currenthorse") == 0)
        {
            Speed.fillAmount = PlayerPrefs.GetFloat("speedhorse0");
            Stamina.fillAmount = PlayerPrefs.GetFloat("staminahorse1");

            if (PlayerPrefs.GetFloat("staminahorse1") != 0.5)
            {
                staminabtn.SetActive(true);
                staminatext.SetActive(true);
                upgradedstamina.SetActive(false);
            }

            if (PlayerPrefs.GetFloat("speedhorse0") != 0.5)
            {
                speedbtn.SetActive(true);
                speedtext.SetActive(true);
                upgradedspeed.SetActive(false);
            }

            if (PlayerPrefs.GetFloat("staminahorse1") == 0.5)
            {

                staminatext.SetActive(false);
                staminabtn.SetActive(false);
                upgradedstamina.SetActive(true);
            }

            if (PlayerPrefs.GetFloat("speedhorse0") == 0.5)
            {

                speedbtn.SetActive(false);
                speedtext.SetActive(false);
                upgradedspeed.SetActive(true);
            }


        }

        else if (PlayerPrefs.GetInt("currenthorse") == 1)
        {

            Stamina.fillAmount = PlayerPrefs.GetFloat("staminahorse2");
            Speed.fillAmount = PlayerPrefs.GetFloat("speedhorse1");

            Debug.Log("speed" + Speed.fillAmount);

            // Horse 1 uses one threshold test with an else, so one of the two states is applied on
            // every call.
            if (Stamina.fillAmount >= 0.7f)
            {
                staminatext.SetActive(false);
                staminabtn.SetActive(false);
                upgradedstamina.SetActive(true);
            }

            else
            {
                staminatext.SetActive(true);
                staminabtn.SetActive(true);
                upgradedstamina.SetActive(false);
            }

            if (Speed.fillAmount >= 0.7f)
            {
                speedtext.SetActive(false);
                speedbtn.SetActive(false);
                upgradedspeed.SetActive(true);
            }

            else
            {
                speedbtn.SetActive(true);
                speedtext.SetActive(true);
                upgradedspeed.SetActive(false);
            }

        }

        else if (PlayerPrefs.GetInt("currenthorse") == 2)
        {

            Stamina.fillAmount = PlayerPrefs.GetFloat("staminahorse3");
            Speed.fillAmount = PlayerPrefs.GetFloat("speedhorse2");

            if (PlayerPrefs.GetFloat("staminahorse3") != 0.9)
            {
                staminabtn.SetActive(true);
                staminatext.SetActive(true);
                upgradedstamina.SetActive(false);
            }

            if (PlayerPrefs.GetFloat("speedhorse2") != 0.9)
            {
                speedbtn.SetActive(true);
                speedtext.SetActive(true);
                upgradedspeed.SetActive(false);
            }

            if (PlayerPrefs.GetFloat("staminahorse3") >= 0.9)
            {

                staminabtn.SetActive(false);
                staminatext.SetActive(false);
                upgradedstamina.SetActive(true);
            }

            if (PlayerPrefs.GetFloat("speedhorse2") >= 0.9)
            {

                speedbtn.SetActive(false);
                speedtext.SetActive(false);
                upgradedspeed.SetActive(true);
            }
        }

        // Buy controls are hidden for horse 0 and for an unlocked horse 1 or 2, and shown for a
        // locked one. The unlock keys hold 0 before purchase and the horse's index after it, so
        // comparing them with the current index separates the two states.
        if (PlayerPrefs.GetInt("currenthorse") == 0)
        {
            foreach (GameObject objs in buy)
            {
                objs.SetActive(false);
            }

            price.gameObject.SetActive(false);
            pricebg.SetActive(false);
        }


        if ((PlayerPrefs.GetInt("currenthorse") == PlayerPrefs.GetInt("unlockhorse1")) && (PlayerPrefs.GetInt("currenthorse") == 1))
        {

            foreach (GameObject objs in buy)
            {
                objs.SetActive(false);
            }
            price.gameObject.SetActive(false);
            pricebg.SetActive(false);
        }

        else if ((PlayerPrefs.GetInt("currenthorse") != PlayerPrefs.GetInt("unlockhorse1")) && (PlayerPrefs.GetInt("currenthorse") == 1))
        {
            foreach (GameObject objs in buy)
            {
                objs.SetActive(true);
            }
            price.gameObject.SetActive(true);
            pricebg.SetActive(true);
        }


        if ((PlayerPrefs.GetInt("currenthorse") == PlayerPrefs.GetInt("unlockhorse2")) && (PlayerPrefs.GetInt("currenthorse") == 2))
        {

            foreach (GameObject objs in buy)
            {
                objs.SetActive(false);
            }

            price.gameObject.SetActive(false);
            pricebg.SetActive(false);
        }

        else if ((PlayerPrefs.GetInt("currenthorse") != PlayerPrefs.GetInt("unlockhorse2")) && (PlayerPrefs.GetInt("currenthorse") == 2))
        {
            foreach (GameObject objs in buy)
            {
                objs.SetActive(true);
            }

            price.gameObject.SetActive(true);
            pricebg.SetActive(true);
        }

        // Refreshing the balance here covers every caller that has just spent coins.
        score.text = "$" + PlayerPrefs.GetInt("score");

        // The price text is set only for a locked horse, which is the only case where it is
        // visible.
        if ((PlayerPrefs.GetInt("currenthorse") == 1) && (PlayerPrefs.GetInt("unlockhorse1") != PlayerPrefs.GetInt("currenthorse")))
        {
            price.text = "$" + Horse1price;
        }

        if ((PlayerPrefs.GetInt("currenthorse") == 2) && (PlayerPrefs.GetInt("unlockhorse2") != PlayerPrefs.GetInt("currenthorse")))
        {
            price.text = "$" + Horse2price;
        }

    }

    public void Buy()
    {

        // With too few coins the short notice appears and the in-app purchase panel opens; the
        // panel stays open until DisableBuywithinappmoney is called.
        if ((PlayerPrefs.GetInt("currenthorse") == 1) && (PlayerPrefs.GetInt("score") < Horse1price))
        {
            lessmoney.SetActive(true);
            EnableBuywithinappmoney();

            if (!IsInvoking("Disablelessmoney"))
            {
                Invoke("Disablelessmoney", 1);
            }

        }

        if ((PlayerPrefs.GetInt("currenthorse") == 2) && (PlayerPrefs.GetInt("score") < Horse2price))
        {
            lessmoney.SetActive(true);
            EnableBuywithinappmoney();

            if (!IsInvoking("Disablelessmoney"))
            {
                Invoke("Disablelessmoney", 1);
            }
        }


        // These tests run after the shortage tests and use the balance read before any deduction.
        // Example with price 500 and balance 600: the shortage test fails, the horse unlocks and
        // 100 remains. If the order were reversed, the remaining 100 would then pass the shortage
        // test and flash the notice for a horse just bought.
        if ((PlayerPrefs.GetInt("currenthorse") == 1) && (PlayerPrefs.GetInt("score") >= Horse1price))
        {
            // Stores the horse's own index, which is the value Next and Upgradationcheck compare
            // against to treat the horse as unlocked.
            PlayerPrefs.SetInt("unlockhorse1", 1);

            foreach (GameObject objs in buy)
            {
                objs.SetActive(false);
            }

            pricebg.SetActive(false);
            price.gameObject.SetActive(false);
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - Horse1price);
            Upgradationcheck();

        }

        if ((PlayerPrefs.GetInt("currenthorse") == 2) && (PlayerPrefs.GetInt("score") >= Horse2price))
        {
            PlayerPrefs.SetInt("unlockhorse2", 2);

            foreach (GameObject objs in buy)
            {
                objs.SetActive(false);
            }

            pricebg.SetActive(false);
            price.gameObject.SetActive(false);
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - Horse2price);
            Upgradationcheck();

        }

    }

    /// <summary>
    /// Target of the delayed Invoke calls in the upgrade and buy methods, so the shortage notice
    /// hides one second after it appears.
    /// </summary>
    public void Disablelessmoney()
    {
        lessmoney.SetActive(false);
    }

    public void EnableVideoPanel()
    {
        videopanel.SetActive(true);
    }

    public void DisableVideoPanel()
    {
        videopanel.SetActive(false);
    }

    public void EnableBuywithinappmoney()
    {
        inapppanel.SetActive(true);
    }

    public void DisableBuywithinappmoney()
    {
        inapppanel.SetActive(false);
    }


}
