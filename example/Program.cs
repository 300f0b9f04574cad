/*
 * Takes three optional whole numbers from the command line as the killer, alien and astronaut
 * chances, registers the scene builders, and loads Menu. It then reads one command per stdin line,
 * which changes Engine.Keys, Engine.Mouse or a menu setting. After each command it steps
 * 0.02-second frames and prints the live fields, button, texts, research bar, people, camera,
 * cursor and animator states.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The host's part of the game: loads Menu, plays the player's input line by line, runs the frames and prints the screen.
const float frame = 0.02f;
// A missing argument gives 0, and text that is not a number makes int.Parse throw before anything
// is built.
Scenes.killerChance = args.Length > 0 ? int.Parse(args[0]) : 0;
Scenes.alienChance = args.Length > 1 ? int.Parse(args[1]) : 0;
Scenes.astronautChance = args.Length > 2 ? int.Parse(args[2]) : 0;
Scenes.Register();
SceneManager.LoadScene("Menu");
// LoadScene only records the name, so this Step's end of frame builds Menu and starts its scripts,
// and the first print shows the menu.
Engine.Step(frame);
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int frames = 1;
    KeyCode? pressed = null;
    try
    {
        switch (words.FirstOrDefault())
        {
            // A blank line leaves no words, so no frame runs and nothing is printed.
            case null:
                continue;
            case "start":
                Scenes.ClickStart();
                break;
            case "hold":
                Engine.Keys.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "release":
                Engine.Keys.Remove(Enum.Parse<KeyCode>(words[1]));
                break;
            case "press":
                // A pressed key is held for the first frame only, so GetKeyDown sees it once.
                pressed = Enum.Parse<KeyCode>(words[1]);
                Engine.Keys.Add(pressed.Value);
                break;
            case "mouse":
                Engine.Mouse = new Vector2 { x = float.Parse(words[1]), y = float.Parse(words[2]) };
                break;
            case "run":
                // For example, run 1 gives 1 / 0.02 = 50 frames; a zero or negative time runs no
                // frames but still prints.
                frames = (int)Math.Round(float.Parse(words[1]) / frame);
                break;
            default:
                // Any other first word names a setting, as in MaxSpeed 5; a missing value or an
                // unknown setting throws and lands in the catch.
                Scenes.EndEdit(words[0], words[1]);
                break;
        }
    }
    catch (Exception e)
    {
        // After a failed line, frames is still 1, so one frame runs and the screen prints.
        Console.WriteLine($"Not understood: {line} ({e.Message})");
    }
    for (int i = 0; i < frames; i++)
    {
        Engine.Step(frame);
        if (pressed != null)
        {
            Engine.Keys.Remove(pressed.Value);
        }
    }
    Print();
}

static void Print()
{
    foreach (InputField field in Object.FindObjectsOfType<InputField>())
    {
        Console.WriteLine($"{field.transform.parent.gameObject.name}: {field.text}");
    }
    foreach (Button button in Object.FindObjectsOfType<Button>())
    {
        Console.WriteLine("Start: " + (button.interactable ? "enabled" : "disabled"));
    }
    foreach (Text text in Object.FindObjectsOfType<Text>())
    {
        Console.WriteLine(text.text);
    }
    foreach (ResearchFill bar in Object.FindObjectsOfType<ResearchFill>())
    {
        Console.WriteLine($"Research: {bar.transform.GetChild(0).GetComponent<Image>().fillAmount * 100:F0}%");
    }
    // Groups people by their material's name, giving lines such as People: Guy 38, Virus 2.
    var people = Object.FindObjectsOfType<Guy>().GroupBy(g => g.GetComponent<MeshRenderer>().material.name).Select(g => $"{g.Key} {g.Count()}");
    if (people.Any())
    {
        Console.WriteLine("People: " + string.Join(", ", people));
    }
    if (Camera.main)
    {
        Console.WriteLine($"Camera: {Camera.main.transform.position} rotation {Camera.main.transform.rotation.eulerAngles}");
    }
    Console.WriteLine("Cursor: " + Cursor.lockState);
    foreach (Animator animator in Object.FindObjectsOfType<Animator>())
    {
        Console.WriteLine($"{animator.gameObject.name}: {animator.state}");
    }
    Console.WriteLine();
}
