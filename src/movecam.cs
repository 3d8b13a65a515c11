using UnityEngine;

public class movecam : MonoBehaviour
{
	public GameObject movetopoint;
	public GameObject lookatpoint;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Closes deltaTime × 0.5 of the gap each frame, e.g. about 0.8% at 60 fps, so the camera
		// trails behind.
		transform.position = Vector3.Lerp(transform.position, movetopoint.transform.position, Time.deltaTime * .5f);
		transform.LookAt(lookatpoint.transform.position);
	}
}
