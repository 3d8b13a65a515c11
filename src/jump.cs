using UnityEngine;

public class jump : MonoBehaviour
{
    public float speed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // While mycontroller.once is set, moves this object forward at Constants.jumpspeed units
        // per second.
        if (mycontroller.once)
        {
            transform.Translate(Vector3.forward * Constants.jumpspeed * Time.deltaTime);


        }


    }
}
