using UnityEngine;

public class Introvert : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Stays still until first pushed. It cancels that one push, then removes itself.
        if (GetComponent<Rigidbody>().velocity != Vector3.zero)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            Destroy(this);
        }
    }
}
