using UnityEngine;

/// <summary>
/// The course progress that moveplayermap shows: each horse's share of the course covered along z,
/// from where it started to the finish point. It sits on the player's horse.
/// </summary>
public class Bike : MonoBehaviour
{
    public static float distanceRatio;
    public static float distanceratio1;
    public static float distanceratio2;
    public static float distanceratio3;
    public static float distanceratio4;
    public static float distanceratio5;
    public static float distanceratio6;
    public static float distanceratio7;

    public GameObject finish;

    // Index 0 is this horse; 1 to 7 are the rivals tagged otherhorse1 to otherhorse7, where present.
    GameObject[] horses = new GameObject[8];
    float[] starts = new float[8];

    void Start()
    {
        horses[0] = gameObject;
        for (int i = 1; i < horses.Length; i++)
        {
            horses[i] = GameObject.FindGameObjectWithTag("otherhorse" + i);
        }
        for (int i = 0; i < horses.Length; i++)
        {
            if (horses[i] != null)
            {
                starts[i] = horses[i].transform.position.z;
            }
        }
    }

    void Update()
    {
        distanceRatio = Ratio(0);
        distanceratio1 = Ratio(1);
        distanceratio2 = Ratio(2);
        distanceratio3 = Ratio(3);
        distanceratio4 = Ratio(4);
        distanceratio5 = Ratio(5);
        distanceratio6 = Ratio(6);
        distanceratio7 = Ratio(7);
    }

    float Ratio(int i)
    {
        if (horses[i] == null)
        {
            return 0;
        }
        return (horses[i].transform.position.z - starts[i]) / (finish.transform.position.z - starts[i]);
    }
}
