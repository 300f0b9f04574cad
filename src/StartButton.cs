/*
 * A start button enabled only when every pref named in prefsList is above 0; Infect loads the
 * Simulation scene only in that state, and Start runs the check once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartButton : MonoBehaviour
{
    public string[] prefsList;
    bool ready;
    public void Infect()
    {
        if(ready)
        SceneManager.LoadScene("Simulation");
    }

    public void CheckIfReady()
    {
        ready = true;
        foreach(string prefsName in prefsList)
        {
            if (PlayerPrefs.GetInt(prefsName) <= 0)
            {
                ready = false;
            }
        }
        GetComponent<Button>().interactable = ready;
    }
    void Start()
    {
        CheckIfReady();
    }
}
