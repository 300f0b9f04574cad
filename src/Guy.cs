/*
 * Base component of every person: on start it reads the speed range and launches the body in a
 * random horizontal direction at ground height 0.48.
 */
using UnityEngine;

public class Guy : MonoBehaviour
{
    float maxSpeed = 40;
    float minSpeed = 10;
    public bool dead = false;
    // Start is called before the first frame update
    void Start()
    {
        minSpeed = PlayerPrefs.GetInt("MinSpeed");
        maxSpeed = PlayerPrefs.GetInt("MaxSpeed");

        GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-5, 5), 0, Random.Range(-5, 5)) * Random.Range(minSpeed, maxSpeed);
        transform.position = new Vector3(transform.position.x, 0.48f, transform.position.z);
    }
}
