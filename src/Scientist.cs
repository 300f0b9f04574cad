/*
 * Research advances when two living scientists touch; Unity calls OnCollisionEnter on both bodies,
 * so one contact calls AddResearch twice.
 */
using UnityEngine;

public class Scientist : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        Collide(collision.gameObject);
    }
    public void Collide(GameObject collision)
    {
        if (collision.transform.tag == "Guy" && collision.transform.GetComponent<Scientist>() && !GetComponent<Guy>().dead && !collision.GetComponent<Guy>().dead)
        {
            GameObject.Find("ResearchText").GetComponent<ResearchFill>().AddResearch();
        }
    }
}
