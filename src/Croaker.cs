/*
 * A trigger volume parented to a guy that lets that guy's roles act at a distance: anything
 * entering it, other than the parent itself, is passed to the parent's Virus, Killer, Doctor and
 * Scientist Collide methods.
 */
using UnityEngine;

public class Croaker : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject != transform.parent.gameObject)
        {
            if (transform.parent.GetComponent<Virus>())
            {
                transform.parent.GetComponent<Virus>().Collide(other.gameObject);
            }

            if (transform.parent.GetComponent<Killer>())
            {
                transform.parent.GetComponent<Killer>().Collide(other.gameObject);
            }

            if (transform.parent.GetComponent<Doctor>())
            {
                transform.parent.GetComponent<Doctor>().Collide(other.gameObject);
            }

            if (transform.parent.GetComponent<Scientist>())
            {
                transform.parent.GetComponent<Scientist>().Collide(other.gameObject);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        int range = PlayerPrefs.GetInt("CroakersRange");
        // Uniform scale equals the CroakersRange setting; an unset key reads as 0.
        transform.localScale = new Vector3(range, range, range);
    }
}
