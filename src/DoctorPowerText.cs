using UnityEngine;

public class DoctorPowerText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Hidden when the game starts with zero or fewer doctors.
        if(PlayerPrefs.GetInt("StartingAsDoctor") <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
