/*
 * Runs one simulation: it reads the start settings from PlayerPrefs, spawns guys as its children
 * and hands out roles, then keeps the healthy, sick, dead and doctor-power counters and their UI
 * text. Role components find it through transform.parent and report infections, cures and deaths
 * through its public methods. When no healthy guys remain, or every non-healthy guy is dead, it
 * stops every guy. Start must run SetVariables before Spawn, and the easter eggs after Spawn,
 * because they pick from spawned guys.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Spawner : MonoBehaviour
{
    public GameObject guy;
    public GameObject croaker;
    public GameObject scientistCanvas;
    [Header("Map")]
    public int promienMapy = 47;

    private int startingPeople = 10;
    private int startingWithVirus = 1;
    private int startingAsDoctor = 5;
    private int startingIntroverts;
    private int startingCroakers;
    private int startingScientists = 0;
    public PhysicMaterial introvertPhysics;
    [Header("Materials")]
    public Material virusMaterial;
    public Material guyMaterial;
    public Material doctorMaterial;
    public Material introvertMaterial;
    public Material deadMaterial;
    public Material upgradedDoctorMaterial;
    [Header("UI")]
    public Text healthyText;
    public Text illText;
    public Text deadText;
    public Text doctorPowerSumText;
    [Header("EasterEggs")]
    public bool easterEggs = false;
    public int killerChance;
    public GameObject killerParticles;
    public int AlienChance;
    public GameObject alien;
    public int astronautChance;
    public GameObject astronaut;

    private int doctorPowerSum;
    int healthy;
    int withVirus;
    int dead;
    int minHealthy;
    /// <summary>
    /// A positive amount moves guys from healthy to sick (infection), a negative one moves them
    /// back (cure). For example, healthy 9 and sick 1 become 8 and 2 after HealthyChange(1).
    /// </summary>
    public void HealthyChange(int amount)
    {
        healthy -= amount;
        withVirus += amount;
        healthyText.text = "Healthy: " + healthy;
        illText.text = "Sick: " + withVirus;

        if (healthy == 0)
        {
            Guy[] guys = GetComponentsInChildren<Guy>();
            foreach (Guy guy in guys)
            {
                guy.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
        }
    }
    public void HealthyGuyDied()
    {
        // Lowering healthy first widens Dead's cap by one, so this death is counted.
        healthy--;
        Dead();
        healthyText.text = "Healthy: " + healthy;
        if (healthy == 0)
        {
            Guy[] guys = GetComponentsInChildren<Guy>();
            foreach (Guy guy in guys)
            {
                guy.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
        }
    }
    public void Dead()
    {
        // Dead is capped at startingPeople − healthy, the people not counted healthy. For example,
        // 10 people with 7 healthy allow at most 3 dead, and reaching 3 freezes everyone.
        if (dead + 1 <= startingPeople - healthy)
        {
            dead++;
            deadText.text = "Dead: " + dead;
            if (dead == startingPeople - healthy)
            {
                Guy[] guys = GetComponentsInChildren<Guy>();
                foreach (Guy guy in guys)
                {
                    guy.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
            }
        }

    }
    public void DoctorUse()
    {
        // Never goes below zero.
        if (doctorPowerSum - 1 >= 0)
        {

            doctorPowerSum--;
            doctorPowerSumText.text = "Doctor Power Sum: " + doctorPowerSum;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        SetVariables();
        Spawn();
        if (easterEggs)
        {
            EasterEggs();
        }
    }
    void EasterEggs()
    {
        Guy[] guys = GetComponentsInChildren<Guy>();
        // Each chance is a percentage compared with Random.value, so 25 fires about a quarter of
        // the time.
        if (Random.value <= killerChance / 100f)
        {
            int rand = Random.Range(0, guys.Length);
            // The particles are parented to the chosen guy so they follow it.
            Instantiate(killerParticles, guys[rand].transform.position, Quaternion.Euler(new Vector3(-90, 0, 0)), guys[rand].transform);
            guys[rand].gameObject.AddComponent<Killer>();
        }
        if (Random.value <= AlienChance / 100f)
        {
            // Placed at the origin; Alien.Start then moves it to a random spot.
            Instantiate(alien, new Vector3(0, 0, 0), Quaternion.identity, transform);
        }
        if (Random.value <= astronautChance / 100f)
        {
            Instantiate(astronaut, new Vector3(0, 0.48f, 0), Quaternion.identity, transform);
            // One random guy is destroyed when the astronaut appears; if it carried Virus,
            // HealthyChange(-1) runs first.
            Guy[] guys1 = GetComponentsInChildren<Guy>();
            int rand = Random.Range(0, guys1.Length);
            if (guys1[rand].GetComponent<Virus>())
            {
                HealthyChange(-1);
            }
            Destroy(guys1[rand].gameObject);
        }
    }
    void SetVariables()
    {
        startingPeople = PlayerPrefs.GetInt("StartingPeople");
        startingWithVirus = PlayerPrefs.GetInt("StartingWithVirus");
        startingAsDoctor = PlayerPrefs.GetInt("StartingAsDoctor");
        startingIntroverts = PlayerPrefs.GetInt("StartingIntroverts");
        startingCroakers = PlayerPrefs.GetInt("StartingCroakers");
        startingScientists = PlayerPrefs.GetInt("StartingScientists");

        // Doctors, introverts and scientists count as healthy; only the infected start as sick.
        healthy = startingPeople - startingWithVirus;
        withVirus = startingWithVirus;
        // Total cures available, for example 5 doctors × DoctorPower 3 = 15.
        doctorPowerSum = startingAsDoctor * PlayerPrefs.GetInt("DoctorPower");

        healthyText.text = "Healthy: " + healthy;
        illText.text = "Sick: " + withVirus;
        deadText.text = "Dead: " + dead;
        doctorPowerSumText.text = "Doctor Power Sum: " + doctorPowerSum;
    }

    void Spawn()
    {
        //Spawnowanie ludzi
        for (int i = 0; i < startingPeople; i++)
        {
            // Float Random.Range, so positions cover the whole square ±promienMapy at guy height
            // 0.48.
            Vector3 pos = new Vector3(Random.Range(-promienMapy, promienMapy), 0.48f, Random.Range(-promienMapy, promienMapy));
            Instantiate(guy, pos, Quaternion.identity, transform);
        }

        // Roles are drawn without replacement: each pick is removed from allGuys, so a guy gets at
        // most one of virus, doctor, introvert or scientist. These counts together must not exceed
        // startingPeople, which NumberInput enforces in the menu.
        List<Guy> allGuys = new List<Guy>(GetComponentsInChildren<Guy>());
        //zara¿anie ich
        for (int i = 0; i < startingWithVirus; i++)
        {
            int num = Random.Range(0, allGuys.Count);
            allGuys[num].gameObject.AddComponent<Virus>();
            // The material is stored on the Virus so it can pass the same look to everyone it
            // infects.
            allGuys[num].transform.GetComponent<Virus>().virus = virusMaterial;
            allGuys[num].transform.GetComponent<MeshRenderer>().material = virusMaterial;
            allGuys.RemoveAt(num);
        }

        //dawanie im funkcji lekarzy
        for (int i = 0; i < startingAsDoctor; i++)
        {
            int num = Random.Range(0, allGuys.Count);

            allGuys[num].gameObject.AddComponent<Doctor>();
            allGuys[num].transform.GetComponent<MeshRenderer>().material = doctorMaterial;
            allGuys.RemoveAt(num);
        }

        //dawanie im funkcji introwertow
        for (int i = 0; i < startingIntroverts; i++)
        {
            int num = Random.Range(0, allGuys.Count);

            allGuys[num].gameObject.AddComponent<Introvert>();
            allGuys[num].transform.GetComponent<MeshRenderer>().material = introvertMaterial;
            // This physics material is also what Doctor gives to guys cured after the upgrade.
            allGuys[num].transform.GetComponent<Collider>().material = introvertPhysics;
            allGuys.RemoveAt(num);
        }
        //dawanie im funkcji scientist
        for (int i = 0; i < startingScientists; i++)
        {
            int num = Random.Range(0, allGuys.Count);
            allGuys[num].gameObject.AddComponent<Scientist>();
            Instantiate(scientistCanvas, allGuys[num].transform.position, Quaternion.identity, allGuys[num].transform);
            allGuys.RemoveAt(num);
        }

        // Rebuilt from every guy, so a croaker can attach to anyone, with a role or not, but at
        // most one per guy.
        allGuys = new List<Guy>(GetComponentsInChildren<Guy>());
        //dawanie czarnych kulek
        for (int i = 0; i < startingCroakers; i++)
        {
            int num = Random.Range(0, allGuys.Count);
            Instantiate(croaker, allGuys[num].transform.position, Quaternion.identity, allGuys[num].transform);
            allGuys.RemoveAt(num);
        }
    }

    public void UpgradeDoctors()
    {
        // Only doctors still holding a Doctor component are upgraded; those that used up their
        // power have already turned back into plain guys.
        Doctor[] doctors = GetComponentsInChildren<Doctor>();
        foreach (Doctor doctor in doctors)
        {
            doctor.Infinite();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Releases the pointer lock set by CameraController before returning to the menu.
            Cursor.lockState = CursorLockMode.Confined;
            SceneManager.LoadScene("Menu");
        }
    }
}
