/*
 * Moves this object forward along its own axis on every physics step at the current speed, and
 * turns it with the horizontal input. It then runs Jump and GetInput, in that order. Start reads
 * the "Mode" preference and the shared Constants flags to decide which scene objects are looked up
 * and whether the race begins at once. Contact with anything not tagged "Ground" cuts speed to 3
 * until speedresume runs. Jump reacts to Constants.drag by changing animator flags and by raising
 * and then lowering the box collider center on a timer.
 */
using UnityEngine;

public class movement : MonoBehaviour
{
    private Rigidbody rb;
    public float speed;
    private Animator horseanim;
    private bool oncejump;
    private RaycastHit hit;
    private GameObject raypoint;
    private GameObject dust;
    private GameObject mycam;
    private GameObject warp;
    private GameObject postoreach;
    private float startTouchPosition;
    private float endTouchPosition;
    private AudioSource run;
    private AudioSource jump;
    private float moveHorizontal;

    // Start is called before the first frame update
    void Start()
    {
        // gamestart is cleared here and set again only for Mode 1 below. In the other modes,
        // GetInput's run branch stays off until gamestart is set true.
        Constants.gamestart = false;
        speed = 8f;
        collided = false;
        run = GameObject.FindGameObjectWithTag("run").GetComponent<AudioSource>();
        jump = GameObject.FindGameObjectWithTag("jump").GetComponent<AudioSource>();
        mycam = GameObject.FindGameObjectWithTag("MainCamera");

        if (PlayerPrefs.GetInt("Mode") == 1)
        {
            mycam.transform.GetChild(1).gameObject.SetActive(false);
        }
        // Outside Mode 1, warp and postoreach are looked up and warp starts hidden. GetInput puts
        // the same Mode check before every use of either object.
        if (PlayerPrefs.GetInt("Mode") != 1)
        {
            postoreach = GameObject.FindGameObjectWithTag("postoreach");
            warp = GameObject.FindGameObjectWithTag("warp");
            warp.SetActive(false);
        }
        // dust is looked up only outside Mode 1 and outside levels 3 and 6.
        if (PlayerPrefs.GetInt("Mode") != 1 && Constants.currentlevel != 3 && Constants.currentlevel != 6)
        {
            dust = GameObject.FindGameObjectWithTag("dust");
        }
        if (PlayerPrefs.GetInt("Mode") == 1)
        {
            Constants.gamestart = true;
        }
        horseanim = GetComponent<Animator>();
        raypoint = GameObject.FindGameObjectWithTag("ray");
    }

    private float myval = .9f;

    // Update is called once per frame
    void FixedUpdate()
    {
        moveHorizontal = Input.GetAxis("Horizontal");
        Debug.Log(moveHorizontal);
        // Inside FixedUpdate, Time.deltaTime returns the fixed step. At speed 8 and a 0.02 s step,
        // the object moves 0.16 units per call.
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        lastrot.y = transform.localEulerAngles.y;
        // Full input of 1 adds 0.5 degrees of yaw per physics step, which is about 25 degrees per
        // second at 50 steps per second.
        if (moveHorizontal != 0)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + moveHorizontal * .5f, transform.localEulerAngles.z);
        }
        // Jump runs before GetInput. When drag is off, GetInput's run branch clears horsejump in
        // the same step.
        Jump();
        GetInput();
    }
    /// <summary>
    /// Both Enter and Stay set speed 3 for any contact that is not "Ground", so the slowdown lasts
    /// for the whole contact. Only OnCollisionExit starts the recovery.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag != "Ground")
        {
            speed = 3f;
            collided = true;
        }
    }
    void OnCollisionStay(Collision other)
    {

        if (other.gameObject.tag != "Ground")
        {
            speed = 3f;
            collided = true;
        }
    }

    bool collided;
    Vector3 lastrot;
    /// <summary>
    /// OnCollisionExit fires for every contact that ends, ground included. The IsInvoking guard
    /// keeps speedresume queued at most once, one second after the first exit. speedresume restores
    /// 7 rather than Start's 8.
    /// </summary>
    void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag != "grounded")
        {
            lastrot.y = transform.localEulerAngles.y;
        }
        if (!IsInvoking("speedresume"))
        {
            Invoke("speedresume", 1f);
        }
    }
    void speedresume()
    {
        speed = 7f;
        collided = false;
    }

    /// <summary>
    /// While drag is set, the animation switches from run to jump, and Jumptrue follows 0.1 s
    /// later. Jumptrue raises the box center to y 1.68, and JumpFalse lowers it to 0.54 another 0.9
    /// s later. The IsInvoking guards stop a held drag from queueing the timers again, so one cycle
    /// lasts about 1.0 s.
    /// </summary>
    public void Jump()
    {
        if (Constants.drag)
        {
            if (horseanim.GetBool("horserun") == true)
                horseanim.SetBool("horserun", false);
            if (horseanim.GetBool("horsejump") == false)
                horseanim.SetBool("horsejump", true);
            if (horseanim.GetBool("horsejump") && !IsInvoking("Jumptrue"))
                Invoke("Jumptrue", .1f);
        }
        if (!Constants.drag)
        {

        }
    }
    void Jumptrue()
    {

        BoxCollider box = GetComponent<BoxCollider>();
        box.center = (new Vector3(0, 1.68f, 0));
        if (!IsInvoking("JumpFalse"))
            Invoke("JumpFalse", .9f);
    }

    void JumpFalse()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        box.center = (new Vector3(0, 0.54f, 0));
    }
    /// <summary>
    /// Outside Mode 1, once posequal is set, an object whose z is at or behind postoreach's z is
    /// snapped to that z, stopped and set to idle. For example, z 49.8 against 50 becomes 50.
    /// </summary>
    void GetInput()
    {
        if (PlayerPrefs.GetInt("Mode") != 1)
        {
            if (Constants.posequal)
            {
                if (gameObject.transform.position.z <= postoreach.transform.position.z)
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, postoreach.transform.position.z);
                    speed = 0;
                    horseanim.SetBool("horsewalk", false);
                    if (horseanim.GetBool("idle") == false)
                    {
                        horseanim.SetBool("idle", true);
                    }
                    Debug.Log("posequal");
                }
            }
            if (!Constants.gamestart)
            {
                if (gameObject.transform.position.z <= postoreach.transform.position.z)
                {

                }
            }
        }
        if (Constants.gamestart)
        {
            if (PlayerPrefs.GetInt("Mode") != 1)
            {
                if (Constants.posequal)
                {
                    if (gameObject.transform.position.z <= postoreach.transform.position.z)
                    {
                        transform.position = new Vector3(transform.position.x, transform.position.y, postoreach.transform.position.z);
                    }
                }
                // The move back to running sets speed 7 only when horserun was false. After that,
                // speed comes from the collision handlers.
                if (!Constants.drag)
                {
                    Debug.Log("runshouldbetrue");
                    horseanim.SetBool("horsewalk", false);
                    horseanim.SetBool("horsejump", false);
                    horseanim.SetBool("idle", false);
                    if (horseanim.GetBool("horserun") == false)
                    {
                        horseanim.SetBool("horserun", true);
                        speed = 7;
                    }
                }
            }

            // The run sound starts only when the mode is not easy, the game is not paused and
            // parkinglot is set.
            if (!Constants.easy && !Constants.gamepaused && !run.isPlaying && Constants.parkinglot)
            {
                run.Play();
            }
            // When push is off, the warp object is hidden, or camera child 1 in Mode 1.
            if (!Constants.push)
            {
                if (PlayerPrefs.GetInt("Mode") != 1)
                {
                    warp.SetActive(false);
                }
                if (PlayerPrefs.GetInt("Mode") == 1)
                {
                    mycam.transform.GetChild(1).gameObject.SetActive(false);
                }
            }

        }
    }


}
