using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the start's scenes, sets the settings as the menu saves them and steps frames of 0.02 s.
public class GameTests
{
    /// <summary>
    /// One step's length in seconds; Run(1.1f) rounds 1.1 / 0.02 to 55 steps.
    /// </summary>
    const float Frame = 0.02f;

    static void Load(string scene, params (string, int)[] settings)
    {
        // Settings saved by an earlier test would otherwise still be present when the scene reads
        // them.
        PlayerPrefs.DeleteAll();
        foreach (var (name, value) in settings)
        {
            PlayerPrefs.SetInt(name, value);
        }
        // A fixed seed keeps spawn positions and random choices the same on every run.
        UnityEngine.Random.InitState(1);
        Scenes.Register();
        SceneManager.LoadScene(scene);
        // LoadScene only records Engine.sceneToLoad, so the scene exists only after this step.
        Engine.Step(Frame);
    }

    // Two people, one sick, who stand still until a test moves them; later settings win.
    static void Simulation(params (string, int)[] settings) => Load("Simulation", new[] { ("StartingPeople", 2), ("StartingWithVirus", 1), ("TimeToDeath", 100), ("DoctorPower", 1), ("MaxResearchLevel", 1) }.Concat(settings).ToArray());

    static void Run(float seconds)
    {
        // The bound is rounded, so Run(9) takes 450 steps, not one more or fewer because of float
        // error.
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            Engine.Step(Frame);
        }
    }

    /// <summary>
    /// Each setting's object holds its InputField on its first child, not on itself.
    /// </summary>
    static string Field(string setting) => GameObject.Find(setting).transform.GetChild(0).GetComponent<InputField>().text;

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Roles are told apart only by the name of each person's MeshRenderer material.
    /// </summary>
    static Guy[] People(string material) => Object.FindObjectsOfType<Guy>().Where(g => g.GetComponent<MeshRenderer>().material.name == material).ToArray();

    static void Place(Guy guy, float x)
    {
        guy.transform.position = new Vector3(x, 0.48f, 0);
        // Clearing the velocity keeps the person from drifting off the spot it was put on.
        guy.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    /// <summary>
    /// Holds b 0.5 from a for one frame, which the tests treat as a meeting, then sends b to x = 20
    /// and steps again so the two are apart before anything is asserted.
    /// </summary>
    static void Meet(Guy a, Guy b)
    {
        Place(a, 0);
        Place(b, 0.5f);
        Engine.Step(Frame);
        Place(b, 20);
        Engine.Step(Frame);
    }

    [Fact]
    public void MenuFieldsCutValuesToTheirLimits()
    {
        Load("Menu");
        // 600 is cut to 500; with 10 people, 20 sick is cut to 10, and with 4 sick, 9 doctors are
        // cut to 6.
        Scenes.EndEdit("StartingPeople", "600");
        Assert.Equal("500", Field("StartingPeople"));
        Scenes.EndEdit("StartingPeople", "10");
        Scenes.EndEdit("StartingWithVirus", "20");
        Assert.Equal("10", Field("StartingWithVirus"));
        Scenes.EndEdit("StartingWithVirus", "4");
        Scenes.EndEdit("StartingAsDoctor", "9");
        Assert.Equal("6", Field("StartingAsDoctor"));
        Scenes.EndEdit("MaxSpeed", "50");
        Scenes.EndEdit("MinSpeed", "40");
        // Lowering MaxSpeed to 10 also pulls MinSpeed down from 40 to 10.
        Scenes.EndEdit("MaxSpeed", "10");
        Assert.Equal("10", Field("MinSpeed"));
        Scenes.EndEdit("StartingPeople", "20");
        Scenes.EndEdit("StartingIntroverts", "3");
        Scenes.EndEdit("StartingScientists", "2");
        // Dropping to 2 people resets the doctor, introvert and scientist counts to 0 in
        // PlayerPrefs.
        Scenes.EndEdit("StartingPeople", "2");
        Assert.Equal(new[] { 0, 0, 0 }, new[] { "StartingAsDoctor", "StartingIntroverts", "StartingScientists" }.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void StartButtonLoadsTheSimulationOnceEveryListedSettingIsSet()
    {
        Load("Menu");
        Button button = GameObject.Find("StartButton").GetComponent<Button>();
        // MaxResearchLevel is left out, so the start button must stay disabled and no Spawner may
        // appear.
        foreach (string setting in new[] { "StartingPeople", "StartingWithVirus", "MaxSpeed", "MinSpeed", "TimeToDeath", "DoctorPower", "CroakersRange" })
        {
            Scenes.EndEdit(setting, "1");
        }
        Scenes.ClickStart();
        Engine.Step(Frame);
        Assert.False(button.interactable);
        Assert.Null(GameObject.Find("Spawner"));
        Scenes.EndEdit("MaxResearchLevel", "1");
        Assert.True(button.interactable);
        Scenes.ClickStart();
        Engine.Step(Frame);
        Assert.NotNull(GameObject.Find("Spawner"));
    }

    [Fact]
    public void SpawnerSpawnsEachRoleAndCountsThem()
    {
        Simulation(("StartingPeople", 20), ("StartingWithVirus", 2), ("StartingAsDoctor", 3), ("StartingIntroverts", 4), ("StartingCroakers", 5), ("StartingScientists", 6), ("DoctorPower", 2));
        // 11 plain people are 20 minus 2 sick, 3 doctors and 4 introverts, the same number as 5
        // croakers plus 6 scientists.
        Assert.Equal(new[] { 2, 3, 4, 11 }, new[] { "Virus", "Doctor", "Introvert", "Guy" }.Select(m => People(m).Length));
        Assert.Equal(5, Object.FindObjectsOfType<Croaker>().Length);
        Assert.Equal(6, Object.FindObjectsOfType<Scientist>().Count(s => s.transform.GetChild(0).gameObject.name == "ScientistCanvas"));
        // The power sum of 6 is 3 doctors times DoctorPower 2.
        Assert.Equal(new[] { "Healthy: 18", "Sick: 2", "Dead: 0", "Doctor Power Sum: 6" }, new[] { "HealthyText", "IllText", "DeadText", "DoctorPowerText" }.Select(Text));
        Assert.NotNull(GameObject.Find("ResearchText"));
        // The defaults spawn no doctor and no scientist, so neither the power text nor the
        // research text is created.
        Simulation();
        Assert.Null(GameObject.Find("DoctorPowerText"));
        Assert.Null(GameObject.Find("ResearchText"));
    }

    [Fact]
    public void SickInfectWhomTheyMeetAndDieAfterTimeToDeath()
    {
        Simulation(("TimeToDeath", 1));
        Meet(People("Virus")[0], People("Guy")[0]);
        Assert.Equal(new[] { "Healthy: 0", "Sick: 2" }, new[] { "HealthyText", "IllText" }.Select(Text));
        // 55 steps take the two sick people past TimeToDeath 1.
        Run(1.1f);
        Assert.Equal("Dead: 2", Text("DeadText"));
        Assert.Equal(2, People("Dead").Length);
    }

    [Fact]
    public void DoctorHealsUntilThePowerRunsOut()
    {
        Simulation(("StartingAsDoctor", 1));
        Meet(People("Doctor")[0], People("Virus")[0]);
        // With DoctorPower 1 one heal uses all the power, and both the healed person and the
        // doctor then show the plain material.
        Assert.Equal(new[] { "Healthy: 2", "Sick: 0", "Doctor Power Sum: 0" }, new[] { "HealthyText", "IllText", "DoctorPowerText" }.Select(Text));
        Assert.Equal(2, People("Guy").Length);
    }

    [Fact]
    public void IntrovertsStandStill()
    {
        // Nine of ten are introverts, given speed 10, yet none may move in 50 steps.
        Simulation(("StartingPeople", 10), ("StartingIntroverts", 9), ("MinSpeed", 10), ("MaxSpeed", 10));
        Guy[] introverts = People("Introvert");
        Vector3[] places = introverts.Select(g => g.transform.position).ToArray();
        Run(1);
        Assert.Equal(places, introverts.Select(g => g.transform.position));
    }

    [Fact]
    public void CroakerReachesAPersonAtCroakersRange()
    {
        Simulation(("StartingCroakers", 2), ("CroakersRange", 10));
        Place(People("Virus")[0], 0);
        Place(People("Guy")[0], 4);
        // The two are 4 apart and never meet, so the infection must come from the croaker's range
        // of 10.
        Engine.Step(Frame);
        Assert.Equal("Sick: 2", Text("IllText"));
    }

    [Fact]
    public void ScientistsResearchACureThatUpgradesTheDoctors()
    {
        Simulation(("StartingPeople", 4), ("StartingAsDoctor", 1), ("StartingScientists", 2), ("MaxResearchLevel", 2));
        Guy[] scientists = Object.FindObjectsOfType<Scientist>().Select(s => s.GetComponent<Guy>()).ToArray();
        Meet(scientists[0], scientists[1]);
        // The first meeting fills half of the research bar, one of MaxResearchLevel 2.
        Assert.Equal(0.5f, GameObject.Find("ResearchText").transform.GetChild(0).GetComponent<Image>().fillAmount);
        Meet(scientists[0], scientists[1]);
        Guy doctor = Assert.Single(People("UpgradedDoctor"));
        Meet(doctor, People("Virus")[0]);
        Assert.Equal(new[] { "Sick: 0", "Doctor Power Sum: 0" }, new[] { "IllText", "DoctorPowerText" }.Select(Text));
        Assert.Equal("UpgradedDoctor", doctor.GetComponent<MeshRenderer>().material.name);
    }

    [Fact]
    public void EasterEggsKillEatAndFlyAway()
    {
        // The chances are static and stay set across tests, so they are raised only for the spawn
        // and set back to 0 straight after it.
        Scenes.killerChance = Scenes.alienChance = Scenes.astronautChance = 100;
        Simulation(("StartingPeople", 14));
        Scenes.killerChance = Scenes.alienChance = Scenes.astronautChance = 0;
        Engine.Step(Frame);
        Guy killer = Object.FindObjectsOfType<Killer>()[0].GetComponent<Guy>();
        Guy victim = People("Guy").First(g => g != killer);
        Rigidbody walker = People("Guy").Last(g => g != killer).GetComponent<Rigidbody>();
        walker.velocity = new Vector3(1, 0, 0);
        // The victim dies only on the second meeting, while the other plain person keeps the
        // velocity it was given.
        Meet(killer, victim);
        Meet(killer, victim);
        Assert.Equal("Dead", victim.GetComponent<MeshRenderer>().material.name);
        Assert.Equal("Dead: 1", Text("DeadText"));
        Assert.Equal(1, walker.velocity.x);

        Transform alien = Object.FindObjectsOfType<Alien>()[0].transform;
        Vector3 landing = alien.position;
        Run(1.1f);
        Assert.NotEqual(landing, alien.position);
        foreach (Guy guy in Object.FindObjectsOfType<Guy>())
        {
            // Every remaining person is put on the alien one after another, a frame each.
            guy.transform.position = alien.position;
            Engine.Step(Frame);
        }
        Assert.Equal(2, alien.localScale.x, 3);
        Assert.Equal("AlienReturn", alien.parent.GetComponent<Animator>().state);
        Assert.Equal(3, Object.FindObjectsOfType<Guy>().Length);
        // The victim's object still exists after the alien's visit.
        Assert.True(victim);

        // 450 steps later the astronaut's second child plays RocketFly.
        Run(9);
        Assert.Equal("RocketFly", Object.FindObjectsOfType<Astronaut>()[0].transform.GetChild(1).GetComponent<Animator>().state);
    }

    [Fact]
    public void CameraTurnsWithTheMouseAndFliesWithTheKeys()
    {
        Simulation();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // One frame with the mouse moved 9 on x and W and Space held sets both the camera position
        // and the turn checked below.
        Engine.Mouse = new Vector2 { x = 9 };
        Engine.Keys.UnionWith(new[] { KeyCode.W, KeyCode.Space });
        Engine.Step(Frame);
        Engine.Keys.Clear();
        Assert.Equal("(20.00, 80.00, -60.00)", Camera.main.transform.position.ToString());
        Assert.Equal(new Vector3(0, 90, 0), Camera.main.transform.rotation.eulerAngles);
    }

    [Fact]
    public void EscapeGoesBackToTheMenuWithTheSavedSettings()
    {
        Simulation();
        // Escape frees the cursor and reopens the menu, whose field shows the saved 2 people.
        Engine.Keys.Add(KeyCode.Escape);
        Engine.Step(Frame);
        Engine.Keys.Clear();
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Assert.Equal("2", Field("StartingPeople"));
    }
}
