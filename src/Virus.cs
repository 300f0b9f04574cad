/*
 * Infection role: on contact, directly or through a Croaker, it spreads to living guys that are
 * neither infected nor doctors, copying its material and telling the Spawner. It counts down from
 * TimeToDeath and then marks its guy dead; until then it damps the guy's speed every frame. Heal
 * removes it and restores the plain material.
 */
using UnityEngine;

public class Virus : MonoBehaviour
{
    private float lifeTime = 5f;
    private float slowAmountInPercents = 0.995f;
    public Material virus;
    private void OnCollisionEnter(Collision collision)
    {
        Collide(collision.gameObject);
    }
    public void Collide(GameObject collision)
    {
        if (collision.transform.tag == "Guy" && !collision.transform.GetComponent<Virus>() && !GetComponent<Guy>().dead && !collision.GetComponent<Guy>().dead && !collision.transform.GetComponent<Doctor>())
        {

            collision.gameObject.AddComponent<Virus>();
            collision.transform.GetComponent<Virus>().virus = virus;
            collision.transform.GetComponent<MeshRenderer>().material = virus;
            transform.parent.GetComponent<Spawner>().HealthyChange(1);

        }
    }
    public void Heal()
    {
        GetComponent<MeshRenderer>().material = transform.parent.GetComponent<Spawner>().guyMaterial;
        Destroy(this);
    }
    // Start is called before the first frame update
    void Start()
    {
        // Replaces the 5-second default; an unset key gives 0, so the guy dies on its first
        // Update.
        lifeTime = PlayerPrefs.GetInt("TimeToDeath");
    }

    // Update is called once per frame
    void Update()
    {
        lifeTime -= Time.deltaTime;
        if (lifeTime <= 0 && !GetComponent<Guy>().dead)
        {
            GetComponent<MeshRenderer>().material = transform.parent.GetComponent<Spawner>().deadMaterial;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().isKinematic = true;
            transform.parent.GetComponent<Spawner>().Dead();
            GetComponent<Guy>().dead = true;
        }
        else
        {
            // This depends on frame rate: at 0.995 per frame, 100 frames leave about 61% of the
            // speed.
            GetComponent<Rigidbody>().velocity *= slowAmountInPercents;
        }
    }
}
