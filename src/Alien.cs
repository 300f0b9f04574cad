/*
 * A roaming creature that eats living guys it bumps into and grows with each one. It reports each
 * death to the Spawner two levels up, and once its quota is reached it starts its parent's return
 * animation.
 */
using UnityEngine;

public class Alien : MonoBehaviour
{
    private int eatenPeople = 0;
    public float riseAmount = 0.10f;
    public int peopleToEat = 10;
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Guy" && !collision.transform.GetComponent<Guy>().dead && eatenPeople < peopleToEat)
        {
            // With riseAmount 0.10, ten meals add 1.0 to each scale axis and lift the body by 0.25
            // so it stays on the ground.
            transform.localScale += new Vector3(riseAmount, riseAmount, riseAmount);
            transform.position += new Vector3(0, riseAmount / 4, 0);
            eatenPeople++;
            if (collision.transform.GetComponent<Virus>())
            {
                transform.parent.parent.GetComponent<Spawner>().Dead();
            }
            else
            {
                transform.parent.parent.GetComponent<Spawner>().HealthyGuyDied();
            }
            GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-5, 5), 0, Random.Range(-5, 5)) * 4;
            Destroy(collision.gameObject);
            // Checked after the increment, so with the default quota the tenth meal starts
            // AlienReturn.
            if (eatenPeople >= peopleToEat)
            {
                transform.parent.GetComponent<Animator>().Play("AlienReturn");
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        float size = transform.parent.parent.GetComponent<Spawner>().promienMapy;
        transform.localPosition = new Vector3(Random.Range(-size, size), 0, Random.Range(-size, size));
    }

    public void Landed()
    {
        GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-5, 5), 0, Random.Range(-5, 5)) * 3;
    }
}
