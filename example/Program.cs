/*
 * Reads commands from standard input until it ends, echoes each after "> ", and hands it to Run.
 * Run moves the Player, invokes a Button's onClick or advances Engine frames, then returns the
 * text snapshot that Screen builds. Every lookup goes through FindObjectsOfType, so only objects
 * in active branches of the scene can be walked to, clicked or listed. Scene.Build must run first,
 * because Screen dereferences the Player and the FollowCamera it finds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: builds the scene, then turns typed commands into the player's walking and clicks,
/// and prints the screen after each one.
/// </summary>
public static class Program
{
    static void Main()
    {
        Scene.Build();
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null) {
            Console.WriteLine("> " + line);
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>Runs one command: walk NAME, click LABEL or frames N; returns what it says and the screen.</summary>
    public static string Run(string line)
    {
        // The split count of 2 keeps everything after the first space as one argument, so "walk
        // Main Camera" gives the argument "Main Camera".
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0]) {
            case "walk":
                Transform target = Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.gameObject.name == argument);
                if (target == null) {
                    return "There is no " + argument + " to walk to.\n" + Screen();
                }
                // The player is placed exactly on the target, so their colliders overlap and the
                // following frame sends the trigger messages.
                Object.FindObjectOfType<Player>().transform.position = target.position;
                Frames(1);
                break;
            case "click":
                Button button = Object.FindObjectsOfType<Button>()
                    .FirstOrDefault(b => Label(b) == argument || b.gameObject.name == argument);
                // A disabled button is reported and its onClick is not invoked.
                if (button == null || !button.interactable) {
                    return (button == null ? "No button " + argument + " is shown." : argument + " can't be pressed.")
                        + "\n" + Screen();
                }
                button.onClick.Invoke();
                Frames(2);
                break;
            // A "frames" word with a non-numeric count falls through to default and is reported as
            // unknown.
            case "frames" when int.TryParse(argument, out int count):
                Frames(count);
                break;
            default:
                return "Unknown command: " + line + "\n" + Screen();
        }
        return Screen();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) {
            Engine.Frame();
        }
    }

    /// <summary>
    /// A button with a child Text but a null text still falls back to the object's name through the
    /// ?? operator.
    /// </summary>
    static string Label(Button button) => button.GetComponentInChildren<Text>()?.text ?? button.gameObject.name;

    /// <summary>Shown texts and buttons, the fish carried, the workers and the camera.</summary>
    static string Screen()
    {
        List<string> lines = new List<string>();
        foreach (Component component in Object.FindObjectsOfType<Component>()) {
            if (component is Button button) {
                lines.Add("[" + Label(button) + "]" + (button.interactable ? "" : " (can't be pressed)"));
            }
            else if (component is Text text && text.transform.parent?.GetComponent<Button>() == null) {
                lines.Add(text.text);
            }
        }
        Player player = Object.FindObjectOfType<Player>();
        lines.Add("Carrying " + player.ListSize() + " of " + player.MaxCapacity + ": "
            + string.Join(", ", player.Animals.Select(animal => animal.Name)));
        foreach (Worker worker in Object.FindObjectsOfType<Worker>()) {
            lines.Add("Worker at " + worker.transform.position + ", colour "
                + worker.GetComponent<Renderer>().sharedMaterial.GetColor("_myColor"));
        }
        lines.Add("Camera at " + Object.FindObjectOfType<FollowCamera>().transform.position);
        return string.Join("\n", lines);
    }
}
