using UnityEngine;

public class AIManager : MonoBehaviour
{
	private void Start()
	{
		this.currentpoint = 0;
		this.entertrigger = false;
		this.myanim = base.gameObject.GetComponent<Animator>();
		if (base.gameObject.tag == "otherhorse1")
		{
			// Levels are 1-based, so level 1 reads levelspeed[0].
			this.speed = GameManager.Instance.levelspeed[Constants.currentlevel - 1].horsespeed1;
		}
		if (base.gameObject.tag == "otherhorse2")
		{
			this.speed = GameManager.Instance.levelspeed[Constants.currentlevel - 1].horsespeed2;
		}
		// Below level 11, otherhorse3 keeps the speed set on the component.
		if (Constants.currentlevel >= 11 && base.gameObject.tag == "otherhorse3")
		{
			this.speed = GameManager.Instance.levelspeed[Constants.currentlevel - 1].horsespeed3;
		}
		if (base.gameObject.tag == "otherhorse4")
		{
			this.speed = GameManager.Instance.levelspeed[Constants.currentlevel - 1].horsespeed4;
		}
	}

	private void Update()
	{
		if (Constants.gamestart && !this.entertrigger)
		{
			this.myanim.SetBool("sprint", true);
		}
		if (Constants.gamestart && PlayerPrefs.GetInt("Mode") != 3)
		{
			// Levels 13, 23, 25 and 27 run on the spline path instead of waypoints.
			if (Constants.currentlevel != 13 && Constants.currentlevel != 23 && Constants.currentlevel != 25 && Constants.currentlevel != 27)
			{
				// After the last waypoint the horse stops moving and turning.
				if (this.currentpoint < this.points.Length)
				{
					base.transform.Translate(Vector3.forward * this.speed * Time.deltaTime);
				}
				if (this.currentpoint < this.points.Length)
				{
					base.transform.LookAt(this.points[this.currentpoint].transform.position);
				}
			}
			if (Constants.currentlevel == 13 || Constants.currentlevel == 23 || Constants.currentlevel == 25 || Constants.currentlevel == 27)
			{
				// onStart makes sure StartMove is called only once.
				if (!base.GetComponent<SWS.splineMove>().onStart)
				{
					base.GetComponent<SWS.splineMove>().onStart = true;
					base.GetComponent<SWS.splineMove>().StartMove();
				}
			}
		}
		if (Constants.gamestart && PlayerPrefs.GetInt("Mode") == 3 && !base.GetComponent<SWS.splineMove>().onStart)
		{
			base.GetComponent<SWS.splineMove>().onStart = true;
			base.GetComponent<SWS.splineMove>().StartMove();
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		this.entertrigger = true;
		// The once flag ignores further point hits for 2 seconds after one counts, so a single
		// waypoint can't advance currentpoint twice.
		if (other.gameObject.tag == "point" && this.once)
		{
			Debug.Log("cureentpoint" + this.currentpoint);
			this.currentpoint++;
			if (!base.IsInvoking("OnceFalse"))
			{
				base.Invoke("OnceFalse", 2f);
			}
			this.once = false;
		}
		if (other.gameObject.tag == "jump")
		{
			// The collider center is raised while jumping; JumpFalse sets it back after 0.8
			// seconds.
			base.GetComponent<BoxCollider>().center = new Vector3(0f, 1.8f, 0.741f);
			if (this.myanim.GetBool("sprint"))
			{
				this.myanim.SetBool("sprint", false);
			}
			if (!this.myanim.GetBool("jump"))
			{
				this.myanim.SetBool("jump", true);
			}
			if (!base.IsInvoking("JumpFalse"))
			{
				base.Invoke("JumpFalse", 0.8f);
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		this.entertrigger = false;
	}

	private void JumpFalse()
	{
		Debug.Log("jumpfalse");
		this.myanim.SetBool("sprint", true);
		this.myanim.SetBool("jump", false);
		base.GetComponent<BoxCollider>().center = new Vector3(0f, 0.81f, 0.741f);
	}

	private void OnceFalse()
	{
		this.once = true;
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
