using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads level 0, or the level given as the first argument, then plays it from commands on standard
/// input: right N, left N, jump, wait N. After each command it prints one line of the game's state.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Levels.Register();
        Application.LoadLevel(args.Length > 0 ? int.Parse(args[0]) : 0);
        Application.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            int frames = words.Length > 1 ? int.Parse(words[1]) : 1;
            Input.SetAxis("Horizontal", words[0] == "right" ? 1 : words[0] == "left" ? -1 : 0);
            if (words[0] == "jump")
                Input.PressButton("Jump");
            for (int i = 0; i < frames; i++)
                Application.Step();
            Console.WriteLine(State());
        }
    }

    static string State()
    {
        string state = string.Format("t={0:F2} level={1} player={2} camera={3}", Time.time, Application.loadedLevel,
            Position("Player"), Position("Camera"));
        foreach (string name in new string[] { "Lives", "Gold" })
            if (GameObject.Find(name) != null)
                state += " " + name.ToLower() + ": " + (GameObject.Find(name).GetComponent(typeof(Text)) as Text).text;
        if (GameObject.Find("Heart1") != null)
            state += " hearts: " + Hearts();
        return state;
    }

    /// <summary>Coeur1 to Coeur5: F shown full, o shown empty, - hidden.</summary>
    public static string Hearts()
    {
        string hearts = "";
        for (int i = 1; i <= 5; i++)
        {
            Image heart = GameObject.Find("Heart" + i).GetComponent(typeof(Image)) as Image;
            hearts += !heart.enabled ? "-" : heart.sprite.name == "full" ? "F" : "o";
        }
        return hearts;
    }

    static string Position(string name)
    {
        Vector3 p = GameObject.Find(name).transform.position;
        return string.Format("({0:F2}, {1:F2})", p.x, p.y);
    }
}
