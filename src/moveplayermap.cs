/*
 * Copies race progress onto UI sliders: each frame, the Slider on this object takes one of Bike's
 * distance ratios, chosen by the object's tag. "Player" gets distanceRatio, and "horse1point" to
 * "horse7point" get the numbered ratios.
 */
using UnityEngine;
using UnityEngine.UI;

public class moveplayermap : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A marker that is not the Player turns its own GameObject off once its slider reaches
        // 0.95. The check reads the value set in the previous frame, because it runs before this
        // frame's assignment. A deactivated object no longer runs Update, so it stays off.
        if (gameObject.tag != "Player")
        {
            if (GetComponent<Slider>().value >= .95)
            {
                Debug.Log("should be off");
                gameObject.SetActive(false);
            }
        }
        if (gameObject.tag == "Player")
        {
            GetComponent<Slider>().value = Bike.distanceRatio;
        }
        if (gameObject.tag == "horse1point")
        {
            GetComponent<Slider>().value = Bike.distanceratio1;
        }
        if (gameObject.tag == "horse2point")
        {
            GetComponent<Slider>().value = Bike.distanceratio2;
        }
        if (gameObject.tag == "horse3point")
        {
            GetComponent<Slider>().value = Bike.distanceratio3;
        }
        if (gameObject.tag == "horse4point")
        {
            GetComponent<Slider>().value = Bike.distanceratio4;
        }
        if (gameObject.tag == "horse5point")
        {
            GetComponent<Slider>().value = Bike.distanceratio5;
        }
        if (gameObject.tag == "horse6point")
        {
            GetComponent<Slider>().value = Bike.distanceratio6;
        }
        if (gameObject.tag == "horse7point")
        {
            GetComponent<Slider>().value = Bike.distanceratio7;
        }

    }
}
