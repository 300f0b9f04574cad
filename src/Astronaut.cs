using UnityEngine;

public class Astronaut : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The parent must be the Spawner, which gives the map radius.
        float size = transform.parent.GetComponent<Spawner>().promienMapy;
        transform.position = new Vector3(Random.Range(-size, size), 0, Random.Range(-size, size));
    }
    float timer = 0;
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // The body is hidden and the rocket plays once 10 seconds have passed since Start.
        if (timer >= 10)
        {
            GetComponent<MeshRenderer>().enabled = false;
            transform.GetChild(1).GetComponent<Animator>().Play("RocketFly");
            // Child order matters: child 1 holds the rocket Animator and child 0 is hidden.
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
