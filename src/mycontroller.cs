/*
 * Controls the player horse with a CharacterController. Each frame Update moves it forward with
 * SimpleMove, turns it from the horizontal axis once the race has started, and casts rays to flag
 * nearby railings. Constants.drag starts a jump. Near a railing, the jump only swaps animation and
 * audio. Elsewhere, movement passes to a kinematic Rigidbody, the jump component and a
 * BoxCollider, whose shape then steps through a timed chain until scripton restores the
 * controller. GetInput then sets speed, Constants.jumpspeed, audio and camera effects from the
 * shared flags, the chosen horse and stored preferences. Collisions push loose bodies, flag
 * contact with other horses, and a hurdle opens the fail menu.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

//Require a character controller to be attached to the same game object
[RequireComponent(typeof(CharacterController))]
public class mycontroller : MonoBehaviour
{
    private GameObject postoreach;
    private GameObject warp;
    public float speed = 3f;
    public float rotateSpeed = 1f;
    public float pushpower = 5f;
    public float gravity = 20f;
    private Animator myanim;
    /// <summary>
    /// once is static. It is set when a jump starts and cleared in scripton. While it is true,
    /// GetInput does not restore the run animation, and when drag ends a scripton call is queued.
    /// </summary>
    public static bool once;
    private BoxCollider mybox;
    private CharacterController controller;
    private Vector3 up;

    private GameObject jump;
    private Rigidbody rb;

    private RaycastHit hit;
    private AudioSource run;
    private AudioSource jumping;
    private AudioSource crowd;
    private GameObject mycam;

    void Start()
    {
        GetComponent<CharacterController>().center = new Vector3(0, 0.92f, 1);
        run = GameObject.FindGameObjectWithTag("run").GetComponent<AudioSource>();
        jumping = GameObject.FindGameObjectWithTag("jump").GetComponent<AudioSource>();
        crowd = GameObject.FindGameObjectWithTag("crowd").GetComponent<AudioSource>();
        mycam = GameObject.FindGameObjectWithTag("MainCamera");
        // Speed starts at 2. Before the start it drops to 0 at postoreach, and once gamestart is
        // set GetInput replaces it.
        speed = 2;
        // The jump component, the BoxCollider, the motion blur and the warp object all start off.
        // The first two come on only during a ground jump, and the last two only while push is
        // set.
        GetComponent<jump>().enabled = false;
        once = false;
        mybox = GetComponent<BoxCollider>();
        mybox.enabled = false;
        myanim = GetComponent<Animator>();
        postoreach = GameObject.FindGameObjectWithTag("postoreach");
        mycam.transform.GetChild(0).GetComponent<MotionBlur>().enabled = false;
        warp = GameObject.FindGameObjectWithTag("warp");
        warp.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        controller = GetComponent<CharacterController>();
        // Outside Mode 4, reaching postoreach's z sets the shared posequal flag. Nothing in this
        // class clears it, so after that the clamp below keeps z from falling back behind
        // postoreach.
        if (PlayerPrefs.GetInt("Mode") != 4)
        {
            if (gameObject.transform.position.z >= postoreach.transform.position.z && Constants.posequal == false)
            {
                Constants.posequal = true;
            }
        }
      
        float y = Input.GetAxis("Horizontal");
        // A device tilt beyond 0.1 on the x axis calls tiltfinish while the "push" preference is
        // 0, which is also GetInt's value when the key is missing. Steering itself uses only the
        // Horizontal axis.
        if (Input.acceleration.x > 0.1f || Input.acceleration.x < -0.1f)
        {
            Debug.Log("Horizontal");
            if (PlayerPrefs.GetInt("push") == 0)
            {
                playercontrol.Instance.tiltfinish();
            }
        }
        // The horse turns y times rotateSpeed degrees per frame, which is 1 degree at full input
        // and the default rate. Once either side wins, rotateSpeed is set to 0 and stays there for
        // this component.
        if (Constants.gamestart && !Constants.playerwin)
        {
            transform.Rotate(0, y * rotateSpeed, 0);
        }
        if (Constants.playerwin || Constants.opponentwin)
        {
            rotateSpeed = 0;
        }
        // Move forward / backward
        float z = Input.GetAxis("Vertical");
        // Otherwise move the player forward
        z = 1;
        // Since z is forced to 1, curSpeed equals speed. SimpleMove takes units per second,
        // ignores the y part and applies gravity itself.
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        up = transform.TransformDirection(Vector3.up);
        float curSpeed = speed * z;
        controller.SimpleMove(forward * curSpeed);
        // In Mode 4 the horse stands idle at speed 0 until gamestart. In other modes it walks
        // until its z reaches postoreach and then idles. The zero speed takes effect at next
        // frame's SimpleMove.
        if (PlayerPrefs.GetInt("Mode") == 4 && Constants.gamestart == false)
        {
            if (myanim.GetBool("horsewalk") == true)
            {
                myanim.SetBool("horsewalk", false);
            }
            if (myanim.GetBool("horseidle") == false)
            {
                myanim.SetBool("horseidle", true);
            }
            speed = 0;
        }
        if (PlayerPrefs.GetInt("Mode") != 4)
        {
            if (gameObject.transform.position.z >= postoreach.transform.position.z && Constants.gamestart == false)
            {
                if (myanim.GetBool("horsewalk") == true)
                {
                    myanim.SetBool("horsewalk", false);
                }
                if (myanim.GetBool("horseidle") == false)
                {
                    myanim.SetBool("horseidle", true);
                }
                speed = 0;
            }
            if (Constants.posequal)
            {
                if (gameObject.transform.position.z <= postoreach.transform.position.z)
                {
                    gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, postoreach.transform.position.z);
                }
            }
        }
       
        // Side rays reach 2 units and the forward ray 10. A railing hit flags jumpraycast, and a
        // side hit also restores the controller if it is off.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.left), out hit, 2f))
        {
            Debug.Log("raycast0");
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.left) * 2, Color.white);
            if (hit.transform.tag == "leftrailing" || hit.transform.tag == "rightrailing")
            {
                Debug.Log("constant.drad" + Constants.drag);
                Constants.jumpraycast = true;
                if (GetComponent<CharacterController>().enabled == false)
                {
                    Debug.Log("isnotenabled");
                    // A side railing seen while the controller is off, that is, mid ground jump,
                    // calls scripton at once and ends the jump early.
                    scripton();
                }
            }
            else
            {
                Debug.Log("nothing");
            }
        }
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.right), out hit, 2f))
        {
            Debug.Log("raycast0");
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.right) * 2, Color.white);
            if (hit.transform.tag == "leftrailing" || hit.transform.tag == "rightrailing")
            {
                Debug.Log("constant.drad" + Constants.drag);
                Constants.jumpraycast = true;
                if (GetComponent<CharacterController>().enabled == false)
                {
                    Debug.Log("isnotenabled");
                    scripton();
                }
            }
            else
            {
                Debug.Log("nothing");
            }
        }
        // jumpraycast is cleared here only by jumpraycastfalse, which is queued only when a drag
        // uses the flag. Without a drag, a railing hit keeps it set.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, 10))
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 10, Color.white);
            if (hit.transform.tag == "leftrailing" || hit.transform.tag == "rightrailing")
            {
                Constants.jumpraycast = true;
            }
            else
            {
            }
        }

        // In a railing jump the controller stays on, only audio and animation change, and
        // jumpraycast clears 0.3 s later. While it is set, the ground jump branch below cannot
        // start. A drag still held after the flag clears can then start one.
        if (Constants.drag && Constants.jumpraycast)
        {
            if (!jumping.isPlaying)
            {
                jumping.Play();
            }
            once = true;
            if (myanim.GetBool("horserun") == true)
            {
                myanim.SetBool("horserun", false);
            }
            if (myanim.GetBool("horseeasy") == true)
            {
                myanim.SetBool("horseeasy", false);
            }
            if (myanim.GetBool("horsejump") == false)
            {
                myanim.SetBool("horsejump", true);
            }
            if (!IsInvoking("jumpraycastfalse"))
            {
                Invoke("jumpraycastfalse", .3f);
            }


            Debug.Log("mydrag0");
        }
        // jumped makes each ground jump start once, and only boxcol3 clears it. The controller is
        // turned off, the jump component and box are turned on, and a kinematic, gravity-free
        // Rigidbody is added with x and y position and x and z rotation frozen. The box chain then
        // runs boxcol0 at 0.4 s, boxcol1 at 0.8, boxcol2 at 0.95, boxcol3 at 1.2 and boxcol at
        // 1.4.
        if (Constants.drag && !Constants.jumpraycast && !Constants.jumped)
        {
            Constants.jumped = true;
            once = true;
            if (!jumping.isPlaying)
            {
                jumping.Play();
            }
            if (myanim.GetBool("horserun") == true)
            {
                myanim.SetBool("horserun", false);
            }
            if (myanim.GetBool("horseeasy") == true)
            {
                myanim.SetBool("horseeasy", false);
            }
            if (myanim.GetBool("horsejump") == false)
            {
                myanim.SetBool("horsejump", true);
            }
            GetComponent<CharacterController>().enabled = false;
            GetComponent<jump>().enabled = true;
            mybox.enabled = true;
            rb = gameObject.AddComponent<Rigidbody>();
            if (rb != null)
            {
                rb.isKinematic = true;
                rb.useGravity = false;
                rb.constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;

            }
            if (!IsInvoking("boxcol0"))
            {
                Invoke("boxcol0", 0.4f);
            }

        }
        // When drag is off and the race has started, the run animation returns. If a jump set
        // once, scripton is queued 1.2 s later to give control back to the CharacterController.
        if (!Constants.drag)
        {
            if (Constants.gamestart)
            {
                if (myanim.GetBool("horserun") == false)
                {
                    myanim.SetBool("horserun", true);
                }
                if (myanim.GetBool("horsejump") == true)
                {
                    myanim.SetBool("horsejump", false);
                }
            }
            if (once && !IsInvoking("scripton"))
            {
                Invoke("scripton", 1.2f);
            }
        }
        // GetInput runs after SimpleMove, so the speed it picks is used from the next frame on.
        GetInput();
    }
    void jumpraycastfalse()
    {
        Constants.jumpraycast = false;
    }
    /// <summary>
    /// Setting timeScale to 0 also stalls any Invoke-scheduled calls, since Invoke runs on scaled
    /// time.
    /// </summary>
    void invokefailmenu()
    {
        Time.timeScale = 0;
        GameManager.Instance.HideHudMenu();
        GameManager.Instance.ActiveFailMenu();
    }
    void controlleroff()
    {
        controller.center = new Vector3(0, 0.92f, 0);
        GetComponent<CharacterController>().enabled = false;
    }
    /// <summary>
    /// Each step of the box chain reshapes the box and queues the next step, and the IsInvoking
    /// guard keeps a step from being queued twice. The center y goes 0.6, then 1.68, then 1.528,
    /// then back to 0.57.
    /// </summary>
    void boxcol0()
    {

        mybox.center = new Vector3(0, 0.6f, -0.29f);
        mybox.size = new Vector3(0.49f, 1.114f, 0.66f);
        if (!IsInvoking("boxcol1"))
        {
            Invoke("boxcol1", 0.4f);

        }
    }
    void boxcol1()
    {

        mybox.center = new Vector3(0, 1.68f, 0);
        mybox.size = new Vector3(0.49f, 1.14f, 1.87f);
        if (!IsInvoking("boxcol2"))
        {
            Invoke("boxcol2", 0.15f);
        }
    }
    void boxcol2()
    {
        mybox.center = new Vector3(0, 1.528f, 0);
        if (!IsInvoking("boxcol3"))
        {
            Invoke("boxcol3", 0.25f);
        }
    }
    /// <summary>
    /// boxcol3 clears jumped 1.2 s after the jump began, which allows the next ground jump. The box
    /// takes its resting shape 0.2 s later in boxcol.
    /// </summary>
    void boxcol3()
    {
        Constants.jumped = false;
        mybox.center = new Vector3(0, 0.57f, 0.7f);
        mybox.size = new Vector3(0.49f, 1.14f, 0.7f);
        if (!IsInvoking("boxcol"))
        {
            Invoke("boxcol", 0.2f);
        }
    }
    void boxcol()
    {
        mybox.center = new Vector3(0, 0.57f, 0);
        mybox.size = new Vector3(0.49f, 1.14f, 1.87f);
    }

    /// <summary>
    /// scripton undoes a ground jump: it clears once, turns the box off, destroys the added
    /// Rigidbody and hands movement back from the jump component to the CharacterController. It is
    /// reached through the 1.2 s timer after drag ends or directly from a side railing hit.
    /// </summary>
    void scripton()
    {
        once = false;

        mybox.enabled = false;
        Destroy(gameObject.GetComponent<Rigidbody>());
        GetComponent<CharacterController>().enabled = true;
        GetComponent<jump>().enabled = false;
    }
    /// <summary>
    /// This chain reshapes the CharacterController. It moves the center to z -0.72, then 0.4 s
    /// later sets height 0 with the center raised to y 1.5. After another 0.27 s it restores height
    /// 1.91 with center y 1.
    /// </summary>
    void jumptrue()
    {
        controller.center = new Vector3(0, 0.92f, -0.72f);
        if (!IsInvoking("jumpfalse0"))
        {
            Invoke("jumpfalse0", .4f);

        }
    }
    void jumpfalse0()
    {
        controller.height = 0f;
        controller.center = new Vector3(0, 1.5f, 0.84f);

        if (!IsInvoking("jumpfalse"))
        {
            Invoke("jumpfalse", .27f);

        }
    }
    void jumpfalse()
    {
        controller.center = new Vector3(0, 1f, 0.84f);
        controller.height = 1.91f;
    }
    /// <summary>
    /// The CharacterController raises this callback while it moves. Touching one of the three other
    /// horses sets Constants.collided, which GetInput turns into speed 5 for 2 s.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        Rigidbody body = hit.collider.attachedRigidbody;
        if (hit.gameObject.tag == "otherhorse1" || hit.gameObject.tag == "otherhorse2" || hit.gameObject.tag == "otherhorse3")
        {
            Constants.collided = true;
        }

        if (hit.gameObject.tag == "banner")
        {
            // Only the Cloth goes; the banner stays and takes the force below.
            Destroy(hit.gameObject.GetComponent<Cloth>());
            hit.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.forward * 1 * Time.deltaTime);
        }
        // A hit while moving downward steeper than -0.3, such as the ground under SimpleMove's
        // gravity, returns here. Such hits skip the push, the Rectangle release and the hurdle
        // check, though the horse and banner checks above still ran.
        if (hit.moveDirection.y < -0.3f)
        {
            return;
        }
        if (hit.gameObject.tag != "leftrailing" && hit.gameObject.tag != "rightrailing")
        {
            // The push replaces the body's velocity with the horizontal part of the move direction
            // times pushpower. Railings are never pushed.
            Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
            if (body != null)
            {
                body.velocity = pushDir * pushpower;
            }
        }

        if (hit.gameObject.name.Contains("Rectangle"))
        {
            hit.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
        if (hit.gameObject.tag == "hurdle")
        {
            // A hurdle hit opens the fail menu 0.5 s later through invokefailmenu.
            Invoke("invokefailmenu", .5f);
        }
    }

    /// <summary>
    /// Everything except the final parkinglot block needs gamestart. Later blocks overwrite earlier
    /// ones in the same call: the horse speed, then easy, then collided, then push. For example, a
    /// push on horse 2 wins over the collided speed of 5.
    /// </summary>
    private void GetInput()
    {
        

        if (Constants.gamestart)
        {
            if (Constants.parkinglot)
            {
                run.Stop();
                crowd.Stop();
            }
            if (!Constants.easy && !Constants.push)
            {
                mycam.transform.GetChild(0).GetComponent<MotionBlur>().enabled = false;
                if (Constants.gamepaused && crowd.isPlaying)
                {
                    crowd.Stop();
                }
                Constants.jumpspeed = 8;
                if (!Constants.gamepaused && !Constants.playerwin)
                {
                    if (!run.isPlaying)
                    {
                        run.Play();
                    }
                    if (!crowd.isPlaying)
                    {
                        crowd.Play();
                    }
                }
                if (once == false)
                {
                    if (myanim.GetBool("horseeasy") == true)
                    {
                        myanim.SetBool("horseeasy", false);
                    }
                    if (myanim.GetBool("horseidle") == true)
                    {
                        myanim.SetBool("horseidle", false);
                    }
                    if (myanim.GetBool("horserun") == false)
                    {
                        myanim.SetBool("horserun", true);
                    }
                }
                // While not collided, horse 0 is set to 10 unless its speed is already 7, horse 1
                // to 11 unless 8, and horse 2 to 12 unless 9. Their jumpspeed is 8, 9 or 10. For
                // example, horse 1 at speed 5 becomes 11.
                if (!Constants.collided)
                {
                    if (Constants.currenthorse == 0)
                    {
                        if (speed != 7)
                        {
                            speed = 10;
                        }
                        Constants.jumpspeed = 8;
                    }

                    if (Constants.currenthorse == 1)
                    {
                        if (speed != 8)
                        {
                            speed = 11;
                        }
                        Constants.jumpspeed = 9;
                    }
                    if (Constants.currenthorse == 2)
                    {
                        if (speed != 9)
                        {
                            speed = 12;
                        }
                        Constants.jumpspeed = 10;
                    }
                }
            }
            // Easy mode pins speed and jumpspeed to 5 every frame and uses the horseeasy animation
            // in place of horserun.
            if (Constants.easy)
            {
                Constants.jumpspeed = 5;
                speed = 5;
                if (myanim.GetBool("horseeasy") == false)
                {
                    myanim.SetBool("horseeasy", true);
                }
                if (myanim.GetBool("horserun") == true)
                {
                    myanim.SetBool("horserun", false);
                }
            }
            if (!Constants.push)
            {
                if (PlayerPrefs.GetInt("Mode") != 1)
                {
                    warp.SetActive(false);
                }
                if (PlayerPrefs.GetInt("Mode") == 1)
                {
                    mycam.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                }
            }

            // Collided forces speed 5, and finishcollided clears the flag 2 s later. Meanwhile the
            // horse speed block above is skipped, so the value stays 5 unless push overrides it.
            if (Constants.collided)
            {
                speed = 5;
                if (!IsInvoking("finishcollided"))
                {
                    Invoke("finishcollided", 2f);
                }
            }
            if (Constants.push)
            {
                mycam.transform.GetChild(0).GetComponent<MotionBlur>().enabled = true;
                if (PlayerPrefs.GetInt("Mode") != 1)
                {
                    warp.SetActive(true);
                }
                if (PlayerPrefs.GetInt("Mode") == 1)
                {
                    mycam.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                }
                // Push speeds compare the stored floats exactly. Horse 0 with none of .3, .4 or .5
                // keeps the speed set earlier. Horses 1 and 2 fall back to 14 with jumpspeed 13,
                // and 15 with 11.
                if (Constants.currenthorse == 0)
                {
                    if (PlayerPrefs.GetFloat("speedhorse0") == .3f)
                    {
                        speed = 11;
                        Constants.jumpspeed = 11;
                    }
                    else if (PlayerPrefs.GetFloat("speedhorse0") == .4f)
                    {
                        speed = 12;
                        Constants.jumpspeed = 12;
                    }
                    else if (PlayerPrefs.GetFloat("speedhorse0") == .5f)
                    {
                        speed = 12.5f;
                        Constants.jumpspeed = 12;
                    }
                }
                if (Constants.currenthorse == 1)
                {
                    Debug.Log("HORSE1");
                    if (PlayerPrefs.GetFloat("speedhorse1") == .5f)
                    {
                        speed = 13;
                        Constants.jumpspeed = 12;
                    }
                    else if (PlayerPrefs.GetFloat("speedhorse1") == .6f)
                    {
                        speed = 13.5f;
                        Constants.jumpspeed = 12;
                    }
                    else
                    {
                        speed = 14f;
                        Constants.jumpspeed = 13;
                    }
                }
                if (Constants.currenthorse == 2)
                {
                    if (PlayerPrefs.GetFloat("speedhorse2") == .7f)
                    {
                        speed = 14.5f;
                        Constants.jumpspeed = 11;
                    }
                    else if (PlayerPrefs.GetFloat("speedhorse2") == .8f)
                    {
                        speed = 15;
                        Constants.jumpspeed = 11;
                    }
                    else
                    {
                        speed = 15;
                        Constants.jumpspeed = 11;
                    }
                }
            }
        }
        // Outside the gamestart gate, parkinglot without an opponent win forces the jump
        // animation. Because this block runs last, it replaces the run animation set above.
        if (Constants.parkinglot && Constants.opponentwin == false)
        {
            if (myanim.GetBool("horserun") == true)
            {
                myanim.SetBool("horserun", false);
            }
            if (myanim.GetBool("horsejump") == false)
            {
                myanim.SetBool("horsejump", true);
            }
        }
    }
    /// <summary>
    /// finishcollided clears the shared collided flag, which lets the horse speed block run again
    /// on the next frame.
    /// </summary>
    void finishcollided()
    {
        Constants.collided = false;
    }

}
