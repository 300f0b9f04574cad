/*
 * Research progress bar, hidden when there are no scientists. Each AddResearch raises it by 0.5
 * toward MaxResearchLevel, and reaching that level upgrades all doctors once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResearchFill : MonoBehaviour
{
    float maxLvl;
    float researchLevel = 0;
    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.GetInt("StartingScientists") <= 0)
        {
            gameObject.SetActive(false);
        }
        transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
        maxLvl = PlayerPrefs.GetInt("MaxResearchLevel");
    }

    public void AddResearch()
    {
        if(researchLevel < maxLvl)
        {
            // With MaxResearchLevel 10, twenty calls fill the bar; with 0 the guard above never
            // passes.
            researchLevel += 0.5f;
            transform.GetChild(0).GetComponent<Image>().fillAmount = researchLevel / maxLvl;
            if(researchLevel >= maxLvl)
            {
                FoundCure();
            }
        }
    }

    void FoundCure()
    {
        GameObject.Find("Spawner").GetComponent<Spawner>().UpgradeDoctors();
    }
}
