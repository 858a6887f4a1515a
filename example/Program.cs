// The example program does Unity's part: it builds the scenes that the scripts name, runs the frames,
// takes the user's typed commands from standard input and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Each input line is one command; after it, even one that failed, the screen of the last run
    /// frame and every root object's position are printed. End of input gives null and ends the
    /// loop.
    /// </summary>
    public static void Main()
    {
        Begin(Directory.GetCurrentDirectory());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                // Bad commands, such as a missing word or a number that does not parse, print
                // their message here. Exceptions thrown inside the scripts' own methods are caught
                // and logged by Player.Call, so they do not reach this point.
                Console.WriteLine(e.Message);
            }
            Print();
        }
    }

    // Registers the scenes as the Unity project holds them and opens the start screen.
    public static void Begin(string dataPath)
    {
        // Each Load calls the builder again, so returning to a scene gives new objects whose
        // behaviours have not started.
        Player.Register("StartScene", () =>
        {
            GameObject start = new GameObject("StartScene");
            start.AddComponent<StartScene>();
            return new List<GameObject> { start };
        });
        Player.Register("mainScene", () =>
        {
            GameObject aircraft = new GameObject("Aircraft");
            // Body is reachable only as Aircraft's child. The player still collects its
            // behaviours, but Print and GameObject.Find see only the returned roots.
            new GameObject("Body").transform.SetParent(aircraft.transform);
            GameObject rocket = new GameObject("Rocket");
            rocket.AddComponent<RocketBehavior>();
            GameObject camera = new GameObject("Main Camera");
            GameObject dataCollector = new GameObject("DataCollector");
            DataCollector collector = dataCollector.AddComponent<DataCollector>();
            collector.plane = aircraft;
            collector.rocket = rocket;
            collector.maincamera = camera;
            GameObject gui = new GameObject("GUI");
            GUIComponents components = gui.AddComponent<GUIComponents>();
            components.plane = aircraft;
            components.rocket = rocket;
            // Calculator works in guidance units, so its own pair stays apart from DataCollector's.
            GameObject calculatorPlane = new GameObject("Calculator Plane");
            GameObject calculatorRocket = new GameObject("Calculator Rocket");
            GameObject calculatorObject = new GameObject("Calculator");
            Calculator calculator = calculatorObject.AddComponent<Calculator>();
            calculator.plane = calculatorPlane;
            calculator.rocket = calculatorRocket;
            // The order of this list is the order in which Print lists the objects and the player
            // runs their behaviours each frame.
            return new List<GameObject> { aircraft, rocket, camera, new GameObject("Plane"), dataCollector, gui,
                calculatorPlane, calculatorRocket, calculatorObject };
        });
        Application.dataPath = dataPath;
        // Loading only builds the objects; their Start runs in the first frame of a frames
        // command.
        Player.Load("StartScene");
    }

    // One line: `type N TEXT`, `click TEXT`, `axis NAME VALUE` or `frames N`.
    public static void Command(string line)
    {
        // A limit of three parts keeps spaces in the typed text: "type 2 a b" gives type, 2 and "a
        // b".
        string[] words = line.Split(' ', 3);
        switch (words[0])
        {
            case "type":
                GUI.Type(int.Parse(words[1]), words.Length > 2 ? words[2] : "");
                break;
            case "click":
                // The text is taken from the whole line, so a button text with spaces stays whole.
                GUI.Click(line.Substring("click ".Length));
                break;
            case "axis":
                Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "frames":
                // A count of zero or less runs no frame.
                for (int i = int.Parse(words[1]); i > 0; i--)
                {
                    Player.Frame();
                }
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    private static void Print()
    {
        // Each object prints as its name and position to two decimals, for example "Aircraft
        // (294.20, 120.00, 0.00)", and a blank line ends the block.
        GUI.screen.ForEach(Console.WriteLine);
        foreach (GameObject gameObject in Player.objects)
        {
            Vector3 p = gameObject.transform.position;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00}, {3:0.00})", gameObject.name, p.x, p.y, p.z));
        }
        Console.WriteLine();
    }
}
