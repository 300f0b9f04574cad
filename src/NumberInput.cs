/*
 * A menu number field that writes its value to PlayerPrefs and then re-checks the whole set of
 * start settings. UpdateVariables parses the edited value, caps it at max and stores it under
 * prefsName. It then finds the other fields by the names of their parent objects and lowers any
 * value that breaks a limit, writing both the pref and the visible text.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberInput : MonoBehaviour
{
    public int max = 500;
    public string prefsName;
    /// <summary>
    /// These header-tagged fields are private and unserialized; UpdateVariables fills them on each
    /// call.
    /// </summary>
    [Header("VirusNotOverPeople")]
    NumberInput virus;
    NumberInput startingPeople;
    [Header("MinSpeedNotOverMaxSpeed")]
    NumberInput mins;
    NumberInput maxs;
    [Header("DoctorsNotOverStartingPeopleMinusVirus")]
    NumberInput doctors;
    [Header("IntrovertsNotOverPeopleMinusVirusMinusDoctors")]
    NumberInput introverts;
    NumberInput croakers;
    NumberInput scientists;
    [HideInInspector]

    public InputField input;
    public void UpdateVariables()
    {
        // int.Parse throws on empty or non-numeric text, so nothing below runs; only the upper
        // bound is enforced.
        int input = int.Parse(this.input.text);
        if (input > max)
        {
            input = max;
        }
        PlayerPrefs.SetInt(prefsName, input);
        this.input.text = input.ToString();
        startingPeople = GameObject.Find("StartingPeople").transform.GetChild(0).GetComponent<NumberInput>();
        virus = GameObject.Find("StartingWithVirus").transform.GetChild(0).GetComponent<NumberInput>();
        doctors = GameObject.Find("StartingAsDoctor").transform.GetChild(0).GetComponent<NumberInput>();
        introverts = GameObject.Find("StartingIntroverts").transform.GetChild(0).GetComponent<NumberInput>();
        croakers = GameObject.Find("StartingCroakers").transform.GetChild(0).GetComponent<NumberInput>();
        scientists = GameObject.Find("StartingScientists").transform.GetChild(0).GetComponent<NumberInput>();
        mins = GameObject.Find("MinSpeed").transform.GetChild(0).GetComponent<NumberInput>();
        maxs = GameObject.Find("MaxSpeed").transform.GetChild(0).GetComponent<NumberInput>();
        //liczby
        int pep = PlayerPrefs.GetInt(startingPeople.prefsName);
        int virs = PlayerPrefs.GetInt(virus.prefsName);
        int doct = PlayerPrefs.GetInt(doctors.prefsName);
        int intro = PlayerPrefs.GetInt(introverts.prefsName);
        int cro = PlayerPrefs.GetInt(croakers.prefsName);
        int sci = PlayerPrefs.GetInt(scientists.prefsName);
        // Limits are applied in order, each using values already lowered: virus ≤ people, doctors
        // ≤ people − virus, introverts ≤ what remains. For example, people 10, virus 4 and doctors
        // 8 give doctors 6, and any introverts then become 0.
        if (virus && virs > pep)
        {
            int value = pep;
            PlayerPrefs.SetInt(virus.prefsName, value);
            virs = value;
            // A negative result is stored as is but shown as 0.
            virus.input.text = value < 0 ? "0" : value.ToString();
        }
        if (doctors && doct > pep - virs)
        {
            int value = pep - virs;
            PlayerPrefs.SetInt(doctors.prefsName, value);
            doct = value;
            doctors.input.text = value < 0 ? "0" : value.ToString();
        }
        if (introverts && intro > pep - virs - doct)
        {
            int value = pep - virs - doct;
            PlayerPrefs.SetInt(introverts.prefsName, value);
            intro = value;
            introverts.input.text = value < 0 ? "0" : value.ToString();
        }
        if (mins && PlayerPrefs.GetInt(mins.prefsName) > PlayerPrefs.GetInt(maxs.prefsName))
        {
            int value = PlayerPrefs.GetInt(maxs.prefsName);
            PlayerPrefs.SetInt(mins.prefsName, value);
            mins.input.text = value.ToString();
        }
        // Croakers are limited only by people, since Spawner can put a croaker on a guy with any
        // role.
        if (croakers && cro > pep)
        {
            int value = pep;
            PlayerPrefs.SetInt(croakers.prefsName, value);
            croakers.input.text = value < 0 ? "0" : value.ToString();
        }
        if (scientists && sci > pep - virs - doct - intro)
        {
            int value = pep - virs - doct - intro;
            PlayerPrefs.SetInt(scientists.prefsName, value);
            scientists.input.text = value < 0 ? "0" : value.ToString();
        }
    }

    private void Start()
    {
        input = GetComponent<InputField>();
        // Shows the stored value; an unset key shows 0.
        GetComponent<InputField>().text = PlayerPrefs.GetInt(prefsName).ToString();
    }
}
