/*
 * Drives a computer-controlled horse in a race. Start takes its speed from the current level's
 * entry in GameManager's levelspeed, chosen by the object's tag. Once Constants.gamestart is set,
 * Update moves the horse in one of two ways. On most levels it steps forward while facing the next
 * object in points. On levels 13, 23, 25 and 27, and in mode 3, it starts its splineMove a single
 * time. The trigger callbacks advance the waypoint index and play the jump animation, and Invoke
 * timers undo both later.
 */
using UnityEngine;

public class AIManager : MonoBehaviour
{
	private void Start()
	{
		currentpoint = 0;
		entertrigger = false;
		myanim = gameObject.GetComponent<Animator>();
		if (gameObject.tag == "otherhorse1")
		{
			speed = GameManager.Instance.levelspeed[Constants.currentlevel - 1].horsespeed1;
		}
		if (gameObject.tag == "otherhorse2")
		{
			speed = GameManager.Instance.levelspeed[Constants.currentlevel - 1].horsespeed2;
		}
		// A horse3 speed is read only from level 11 on, and below that the horse keeps its
		// inspector value.
		if (Constants.currentlevel >= 11 && gameObject.tag == "otherhorse3")
		{
			speed = GameManager.Instance.levelspeed[Constants.currentlevel - 1].horsespeed3;
		}
		if (gameObject.tag == "otherhorse4")
		{
			speed = GameManager.Instance.levelspeed[Constants.currentlevel - 1].horsespeed4;
		}
	}

	private void Update()
	{
		if (Constants.gamestart && !entertrigger)
		{
			myanim.SetBool("sprint", true);
		}
		if (Constants.gamestart && PlayerPrefs.GetInt("Mode") != 3)
		{
			if (Constants.currentlevel != 13 && Constants.currentlevel != 23 && Constants.currentlevel != 25 && Constants.currentlevel != 27)
			{
				// When currentpoint reaches points.Length the horse stops moving and turning.
				if (currentpoint < points.Length)
				{
					transform.Translate(Vector3.forward * speed * Time.deltaTime);
				}
				if (currentpoint < points.Length)
				{
					transform.LookAt(points[currentpoint].transform.position);
				}
			}
			if (Constants.currentlevel == 13 || Constants.currentlevel == 23 || Constants.currentlevel == 25 || Constants.currentlevel == 27)
			{
				// Setting onStart makes sure StartMove runs only once and not on every frame.
				if (!GetComponent<SWS.splineMove>().onStart)
				{
					GetComponent<SWS.splineMove>().onStart = true;
					GetComponent<SWS.splineMove>().StartMove();
				}
			}
		}
		if (Constants.gamestart && PlayerPrefs.GetInt("Mode") == 3 && !GetComponent<SWS.splineMove>().onStart)
		{
			GetComponent<SWS.splineMove>().onStart = true;
			GetComponent<SWS.splineMove>().StartMove();
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// While this flag is true, Update stops forcing sprint on, so the jump animation can play.
		entertrigger = true;
		// After a point is counted, the once flag stays false for 2 seconds, so passing
		// overlapping or repeated point colliders does not skip waypoints.
		if (other.gameObject.tag == "point" && once)
		{
			Debug.Log("cureentpoint" + currentpoint);
			currentpoint++;
			if (!IsInvoking("OnceFalse"))
			{
				Invoke("OnceFalse", 2f);
			}
			once = false;
		}
		if (other.gameObject.tag == "jump")
		{
			// Raises the collider while the horse jumps, and JumpFalse restores it after 0.8
			// seconds.
			GetComponent<BoxCollider>().center = new Vector3(0f, 1.8f, 0.741f);
			if (myanim.GetBool("sprint"))
			{
				myanim.SetBool("sprint", false);
			}
			if (!myanim.GetBool("jump"))
			{
				myanim.SetBool("jump", true);
			}
			if (!IsInvoking("JumpFalse"))
			{
				Invoke("JumpFalse", 0.8f);
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		entertrigger = false;
	}

	private void JumpFalse()
	{
		Debug.Log("jumpfalse");
		myanim.SetBool("sprint", true);
		myanim.SetBool("jump", false);
		GetComponent<BoxCollider>().center = new Vector3(0f, 0.81f, 0.741f);
	}

	private void OnceFalse()
	{
		once = true;
	}

	public GameObject[] points;

	private int currentpoint;

	public static int animspeed;

	private Animator myanim;

	public float speed;

	private BoxCollider mycol;

	private bool entertrigger;

	private bool once = true;
}
