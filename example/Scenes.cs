/*
 * Register hands Engine the builders for Menu and Simulation, which run when a LoadScene takes
 * effect at the end of a frame. Menu makes one object per setting, each with an InputField child
 * that carries a NumberInput, plus a StartButton. EndEdit and ClickStart act as the UI events by
 * sending messages to those scripts. Simulation builds the camera, a Spawner with materials and
 * prefabs made here, a research bar and four walls. It reads the three chance fields, so they must
 * be set before that scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

// The host's part of the two Unity scenes: their objects, built in code, and the menu's UI events.
public static class Scenes
{
    /// <summary>
    /// Each name is both the name of a menu object, which EndEdit finds, and the key given to that
    /// field's NumberInput.
    /// </summary>
    public static readonly string[] Settings = { "StartingPeople", "StartingWithVirus", "StartingAsDoctor", "StartingIntroverts", "StartingCroakers", "StartingScientists", "MinSpeed", "MaxSpeed", "TimeToDeath", "DoctorPower", "CroakersRange", "MaxResearchLevel" };
    public static int killerChance, alienChance, astronautChance;

    public static void Register()
    {
        Engine.Scenes["Menu"] = Menu;
        Engine.Scenes["Simulation"] = Simulation;
    }

    // Types a value into a setting's field and ends the edit.
    public static void EndEdit(string setting, string value)
    {
        // Find skips inactive and prefab objects, and child 0 is the InputField object that Menu
        // made. For a name not in the scene, Find gives null and this line throws.
        GameObject field = GameObject.Find(setting).transform.GetChild(0).gameObject;
        field.GetComponent<InputField>().text = value;
        field.SendMessage("UpdateVariables");
        // This is sent after UpdateVariables, so whatever that handler changes is in place when
        // the button's scripts get CheckIfReady.
        GameObject.Find("StartButton").SendMessage("CheckIfReady");
    }

    public static void ClickStart()
    {
        GameObject button = GameObject.Find("StartButton");
        // A click on a button that is not interactable does nothing.
        if (button.GetComponent<Button>().interactable)
        {
            button.SendMessage("Infect");
        }
    }

    static void Menu()
    {
        foreach (string setting in Settings)
        {
            // The setting's object is the parent, so Print shows each field as name: text.
            GameObject field = Child(new GameObject(setting), "InputField");
            field.AddComponent<InputField>();
            field.AddComponent<NumberInput>().prefsName = setting;
        }
        GameObject button = new GameObject("StartButton");
        button.AddComponent<Button>();
        // This holds eight of the twelve names; StartingAsDoctor, StartingIntroverts,
        // StartingCroakers and StartingScientists are not in it.
        button.AddComponent<StartButton>().prefsList = new[] { "StartingPeople", "StartingWithVirus", "MinSpeed", "MaxSpeed", "TimeToDeath", "DoctorPower", "CroakersRange", "MaxResearchLevel" };
    }

    static void Simulation()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        camera.transform.position = new Vector3(0, 60, -60);

        Spawner spawner = new GameObject("Spawner").AddComponent<Spawner>();
        spawner.virusMaterial = new Material { name = "Virus" };
        spawner.guyMaterial = new Material { name = "Guy" };
        spawner.doctorMaterial = new Material { name = "Doctor" };
        spawner.introvertMaterial = new Material { name = "Introvert" };
        spawner.deadMaterial = new Material { name = "Dead" };
        spawner.upgradedDoctorMaterial = new Material { name = "UpgradedDoctor" };
        spawner.introvertPhysics = new PhysicMaterial();
        // A prefab gets no messages and cannot be found, so only its copies take part.
        spawner.guy = Engine.Prefab(new GameObject("Guy") { tag = "Guy" });
        spawner.guy.AddComponent<Guy>();
        // Body adds a Rigidbody, SphereCollider and MeshRenderer, so each copy moves, collides and
        // starts with the Guy material.
        Body(spawner.guy).material = spawner.guyMaterial;
        spawner.croaker = Engine.Prefab(new GameObject("Croaker"));
        spawner.croaker.AddComponent<Croaker>();
        // As a trigger, its overlaps reach scripts as OnTriggerEnter, not OnCollisionEnter.
        spawner.croaker.AddComponent<SphereCollider>().isTrigger = true;
        spawner.scientistCanvas = Engine.Prefab(new GameObject("ScientistCanvas"));
        spawner.healthyText = new GameObject("HealthyText").AddComponent<Text>();
        spawner.illText = new GameObject("IllText").AddComponent<Text>();
        spawner.deadText = new GameObject("DeadText").AddComponent<Text>();
        spawner.doctorPowerSumText = new GameObject("DoctorPowerText").AddComponent<Text>();
        spawner.doctorPowerSumText.gameObject.AddComponent<DoctorPowerText>();

        spawner.easterEggs = true;
        spawner.killerChance = killerChance;
        spawner.AlienChance = alienChance;
        spawner.astronautChance = astronautChance;
        spawner.killerParticles = Engine.Prefab(new GameObject("KillerParticles"));
        spawner.alien = Engine.Prefab(new GameObject("Alien"));
        spawner.alien.AddComponent<AlienHolder>();
        // The one-second clip is the first state, so about a second after a copy appears, Landed
        // is sent to its scripts.
        spawner.alien.AddComponent<Animator>().AddClip("AlienLand", 1, "Landed");
        Body(Child(spawner.alien, "AlienBody")).gameObject.AddComponent<Alien>();
        spawner.astronaut = Engine.Prefab(new GameObject("Astronaut"));
        spawner.astronaut.AddComponent<Astronaut>();
        spawner.astronaut.AddComponent<MeshRenderer>();
        Child(spawner.astronaut, "Figure");
        // With no clips, this Animator's state stays null and it sends nothing.
        Child(spawner.astronaut, "Rocket").AddComponent<Animator>();

        GameObject research = new GameObject("ResearchText");
        research.AddComponent<ResearchFill>();
        // Print reads child 0's fillAmount as the research percentage.
        Child(research, "Fill").AddComponent<Image>();

        // Walls just outside the map's edge, thicker and taller than the 50 units a frame of the fastest person.
        float edge = spawner.promienMapy + 51;
        for (int i = 0; i < 4; i++)
        {
            GameObject wall = new GameObject("Wall");
            // i is 0 and 1 for +x and -x, and 2 and 3 for +z and -z.
            wall.transform.position = i < 2 ? new Vector3(i == 0 ? edge : -edge, 0, 0) : new Vector3(0, 0, i == 2 ? edge : -edge);
            // Each wall is 100 thick and centred on edge, so its inner face lies at edge - 50 =
            // promienMapy + 1. At 4 * edge long, the walls overlap at the corners, and with no
            // Rigidbody they never move.
            wall.AddComponent<BoxCollider>().size = i < 2 ? new Vector3(100, 200, 4 * edge) : new Vector3(4 * edge, 200, 100);
        }
    }

    /// <summary>
    /// Setting parent adds the child to the parent's children, so GetChild indices follow creation
    /// order.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static MeshRenderer Body(GameObject gameObject)
    {
        gameObject.AddComponent<Rigidbody>();
        gameObject.AddComponent<SphereCollider>();
        return gameObject.AddComponent<MeshRenderer>();
    }
}
