/*
 * Relays the Landed call to the Alien on its first child.
 */
using UnityEngine;

public class AlienHolder : MonoBehaviour
{
    public void Landed()
    {
        transform.GetChild(0).GetComponent<Alien>().Landed();
    }
}
