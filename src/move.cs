using UnityEngine;

public class move : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Moves 3 units along local forward every frame, so the speed depends on frame rate.
		transform.Translate(Vector3.forward *  3f);
	}
}
