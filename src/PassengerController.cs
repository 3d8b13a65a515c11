/*
 * Walks a passenger along a list of waypoint transforms once MovementTowardbus hands it the list
 * and sets inSideBus. Each Update turns the passenger to face the current waypoint on the y axis
 * only, eases it toward that point and picks an animation speed by index. OnTriggerEnter advances
 * the index whenever a waypoint-tagged collider is touched, and the delay counter spaces those
 * advances out.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassengerController : MonoBehaviour
{
    [SerializeField] Animator anim;
    [SerializeField] float speed = 0.1f;

    [HideInInspector] public bool inSideBus;
    [HideInInspector] public bool outsideBus;
    [HideInInspector] public int currentWaypoint;

    List<Transform> wayPoints;
    /// <summary>
    /// Keeps the x and z rotation from Start so turning toward a waypoint changes only the heading.
    /// </summary>
    Vector3 initRotation;
    int passengerCount;
    float delay = 1;

    // Start is called before the first frame update
    void Start()
    {
        initRotation = transform.eulerAngles;
        anim.SetFloat("aniSpeed", 0f);
    }
    private void OnEnable()
    {
        anim.SetFloat("aniSpeed", 0f);
    }
    void Update()
    {

        if (inSideBus)
        {
            anim.SetFloat("aniSpeed", 0.3f);
            if (currentWaypoint < wayPoints.Count)
            {
                // LookAt may tilt the passenger, so only its new y angle is copied into
                // initRotation and reapplied.
                transform.LookAt(wayPoints[currentWaypoint].position);
                initRotation.y = transform.eulerAngles.y;
                transform.eulerAngles = initRotation;
                if (currentWaypoint == 1)
                {
                    anim.SetFloat("aniSpeed", 0.6f);
                    // From waypoint 1 on, the body is kinematic, gravity-free and a trigger, so
                    // physics no longer moves it and waypoint contacts still raise OnTriggerEnter.
                    this.GetComponent<Rigidbody>().useGravity = false;
                    this.GetComponent<Rigidbody>().isKinematic = true;
                    this.GetComponent<BoxCollider>().isTrigger = true;
                    // Lerp with Time.deltaTime * speed covers a small share of the remaining gap
                    // each frame; at speed 0.1 and 60 fps that is about 0.17 percent, so motion
                    // slows near the target. Waypoint 0 has no branch, so there the passenger only
                    // turns.
                    transform.position = Vector3.Lerp(transform.position, wayPoints[currentWaypoint].position, Time.deltaTime * speed);
                }
                else if (currentWaypoint == 2)
                {
                    anim.SetFloat("aniSpeed", 0.3f);
                    transform.position = Vector3.Lerp(transform.position, wayPoints[currentWaypoint].position, Time.deltaTime * speed);
                }
                else if (currentWaypoint == 3)
                {
                    anim.SetFloat("aniSpeed", 0.6f);                    
                    transform.position = Vector3.Lerp(transform.position, wayPoints[currentWaypoint].position, Time.deltaTime * speed);
                }
                else if (currentWaypoint > 3)
                {
                    anim.SetFloat("aniSpeed", 0.3f);
                    transform.position = Vector3.Lerp(transform.position, wayPoints[currentWaypoint].position, Time.deltaTime * speed);
                }               
            }
            else if (currentWaypoint == 7)
            {
                inSideBus = false;
                GetComponent<BoxCollider>().enabled = false;
                anim.SetFloat("aniSpeed", 1f);
            }
            else if (currentWaypoint >= wayPoints.Count)
            {
                anim.SetFloat("aniSpeed", 0f);
            }
        }
        if (delay >= 0)
        {
            delay -= Time.deltaTime;
        }

    }

    public void MovementTowardbus(List<Transform> points)
    {
        // Copying into a new list means later changes to the caller's list do not affect the path.
        wayPoints = new List<Transform>();
        foreach (var item in points)
        {
            wayPoints.Add(item);
        }
        anim.SetFloat("aniSpeed", 0.3f);
        inSideBus = true;

    }

    private void OnTriggerEnter(Collider col)
    {
        // delay resets to 1 on each advance and must fall to 0.5 again. That gives about half a
        // second between steps, so one collider cannot count twice.
        if (col.gameObject.CompareTag("wayPoint") && delay <= 0.5 && inSideBus)
        {
            currentWaypoint++;
            delay = 1;
        }
        if (col.gameObject.CompareTag("wayPoint") && outsideBus)
        {
            // Walking out steps backward through the waypoints and, unlike the inside case, has no
            // delay check.
            currentWaypoint--;
        }

    }

    void IdleAnimation()
    {
        anim.SetFloat("aniSpeed", 0f);
    }
}
