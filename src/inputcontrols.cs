/*
 * Turns UI button events into static flags on Constants that other scripts read, and finishes
 * tutorial steps through playercontrol.Instance while the matching PlayerPrefs step key is still
 * 0. Drag accepts a swipe only while Constants.draging is true; an accepted swipe sets
 * Constants.drag for 0.5 s and blocks new swipes for 1 s. Camera sets Constants.camera for 0.5 s,
 * and during that time Update orbits the main camera around the player's horse.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class inputcontrols : MonoBehaviour
{
    GameObject cam;
    GameObject horse;
    Vector3 refpos;

    // Use this for initialization
    void Start()
    {

        // Start allows the first swipe; DragTrue restores this flag after each accepted swipe.
        Constants.draging = true;

        cam = GameObject.FindGameObjectWithTag("MainCamera");
        horse = GameObject.FindGameObjectWithTag("myhorse");

        Constants.counter = 0;

    }

    // Update is called once per frame
    void Update()
    {

        if (Constants.camera)
        {
            // At 70 degrees per second over the 0.5 s window that Camera sets, each press turns
            // the camera about 35 degrees.
            cam.transform.RotateAround(horse.transform.position, Vector3.up, 70 * Time.deltaTime);
        }


    }

    public void EasyPressed()
    {
        Constants.easy = true;
        if ((PlayerPrefs.GetInt("tutorial") == 0) && (PlayerPrefs.GetInt("easy") == 0))
        {
            playercontrol.Instance.easyfinish();
        }
    }

    public void EasyUnpressed()
    {
        Constants.easy = false;
    }

    public void PushPressed()
    {
        Constants.push = true;
        if ((PlayerPrefs.GetInt("tutorial") == 0) && (PlayerPrefs.GetInt("push") == 0))
        {   
            Time.timeScale = 1.0f;          
            playercontrol.Instance.finishpush();
        }
    }

    public void PushReleased()
    {
        Constants.push = false;
    }

    public void Drag()
    {
        // Outside Mode 1 any swipe is accepted; in Mode 1 a swipe counts only while
        // Constants.tutorial is true. Example: a swipe at 0 s sets drag until 0.5 s and refuses
        // swipes until 1 s, so a second swipe at 0.7 s is dropped.
        if (( PlayerPrefs.GetInt("Mode") != 1  && Constants.draging))
        {
            Constants.drag = true;

            Invoke("Dragfalse", 0.5f);
            Constants.draging = false;


            if (!IsInvoking("DragTrue"))
            {
                Invoke("DragTrue", 1.0f);
            }
        }


        if ((PlayerPrefs.GetInt("Mode") == 1 && Constants.tutorial && Constants.draging))
        {
            Constants.drag = true;

            Invoke("Dragfalse", 0.5f);
            Constants.draging = false;

            if (!IsInvoking("DragTrue"))
            {
                Invoke("DragTrue", 1.0f);
            }

        }


        if ( (PlayerPrefs.GetInt("tutorial") == 0) && (PlayerPrefs.GetInt("swipe") == 0))
        {
            Debug.Log("swipefinish");
            if (Constants.tutorial)
            {
                Time.timeScale = 1.0f;
                playercontrol.Instance.swipefinish();
            }


        }



    }

    void Dragfalse()
    {
        Constants.drag = false;

    }

    void DragTrue()
    {
        Constants.draging = true;
    }

    public void Skip()
    {
        Constants.posequal = true;
    }

    public void Camera()
    {
        Constants.camera = true;
        Constants.camerarotate = true;
        SmoothFollow.myrotation += 45f;
        if (!IsInvoking("CameraFalse"))
        {
            Invoke("CameraFalse", 0.5f);
        }
    }

    public void CameraFalse()
    {
        Constants.camera = false;
    }

}
