/*
 * An easter-egg role that kills any living guy it touches, freezing the body and reporting it to
 * the Spawner as either a healthy death or a sick death.
 */
using UnityEngine;

public class Killer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Integer Random.Range excludes its upper bound, so the current velocity is multiplied by
        // 2, 3 or 4.
        GetComponent<Rigidbody>().velocity *= Random.Range(2, 5);
        transform.position = new Vector3(transform.position.x, 0.48f, transform.position.z);
    }
    private void OnCollisionEnter(Collision collision)
    {
        Collide(collision.gameObject);
    }
    public void Collide(GameObject collision)
    {
        if (collision.transform.tag == "Guy" && !collision.transform.GetComponent<Guy>().dead)
        {
            collision.transform.GetComponent<MeshRenderer>().material = transform.parent.GetComponent<Spawner>().deadMaterial;
            collision.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
            // Kinematic keeps physics from moving the corpse any further.
            collision.transform.GetComponent<Rigidbody>().isKinematic = true;
            collision.transform.GetComponent<Guy>().dead = true;
            if (!collision.GetComponent<Virus>())
            {
                transform.parent.GetComponent<Spawner>().HealthyGuyDied();
            }
            else
            {
                transform.parent.GetComponent<Spawner>().Dead();
            }
        }
    }
}
