/*
 * A healer role: on contact, directly or through a Croaker, it cures living infected guys and
 * updates the Spawner's doctor-power and healthy counters. It spends one point of doctorHealth per
 * cure until it reverts to a plain guy, unless Infinite has been called.
 */
using UnityEngine;

public class Doctor : MonoBehaviour
{
    public int doctorHealth = 5;
    bool infinite = false;
    void Start()
    {
        // The DoctorPower setting replaces the inspector default of 5.
        doctorHealth = PlayerPrefs.GetInt("DoctorPower");
    }
    private void OnCollisionEnter(Collision collision)
    {
        Collide(collision.gameObject);
    }
    public void Infinite()
    {
        if (!infinite)
        {
            infinite = true;
            GetComponent<MeshRenderer>().material = transform.parent.GetComponent<Spawner>().upgradedDoctorMaterial;
        }
    }
    public void Collide(GameObject collision)
    {
        if (collision.transform.tag == "Guy" && !GetComponent<Guy>().dead && !collision.GetComponent<Guy>().dead && collision.GetComponent<Virus>() && doctorHealth > 0)
        {
            collision.GetComponent<Virus>().Heal();
            transform.parent.GetComponent<Spawner>().DoctorUse();
            transform.parent.GetComponent<Spawner>().HealthyChange(-1);
            if (!infinite)
            {
                doctorHealth--;
                if (doctorHealth <= 0)
                {
                    GetComponent<MeshRenderer>().material = transform.parent.GetComponent<Spawner>().guyMaterial;
                    // Removing the component turns it back into an ordinary guy; with DoctorPower
                    // 3 this happens on the third cure.
                    Destroy(this);
                }
            }
            else
            {
                collision.GetComponent<Rigidbody>().velocity = Vector3.zero;
                collision.GetComponent<Collider>().material = transform.parent.GetComponent<Spawner>().introvertPhysics;
            }

        }
    }
}
