// Does the engine's part: registers the scenes (Scenes.cs), creates the music, loads the world map,
// then takes the player's commands from standard input, one a line, until the input ends.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>wait S, tap, hold S, click NAME, send NAME MESSAGE, show [NAME].</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0;
        bool timed = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
        if (words.Length == 0)
            return;
        else if (words[0] == "wait" && timed)
            Wait(seconds);
        else if (words[0] == "tap" && words.Length == 1)
            Press(0);
        else if (words[0] == "hold" && timed)
            Press(seconds);
        else if (words[0] == "click" && words.Length == 2)
            Click(words[1]);
        else if (words[0] == "send" && words.Length == 3)
            Send(words[1], words[2]);
        else if (words[0] == "show" && words.Length <= 2)
            Show(words.Length == 2 ? words[1] : null);
        else
            Console.WriteLine("Not a command: " + line);
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
            Engine.Frame();
    }

    /// <summary>Presses for at least a frame, then releases.</summary>
    static void Press(float seconds)
    {
        Engine.SetMouse(true);
        Wait(Math.Max(seconds, 1 / 60f));
        Engine.SetMouse(false);
        Engine.Frame();
    }

    static void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
            Console.WriteLine("Nothing named " + name);
        else
            Engine.Click(target);
    }

    /// <summary>A tap on a UI widget: NGUI marks it hovered, and sends the message on release.</summary>
    static void Send(string name, string message)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("Nothing named " + name);
            return;
        }
        UICamera.hoveredObject = target;
        Engine.SetMouse(true);
        Engine.Frame();
        target.SendMessage(message);
        Engine.SetMouse(false);
        Engine.Frame();
        UICamera.hoveredObject = null;
    }

    static void Show(string name)
    {
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy && (name == null || o.name == name)))
        {
            string line = go.name + " " + go.transform.position;
            if (go.GetComponent<TextMesh>() != null)
                line += " \"" + go.GetComponent<TextMesh>().text + "\"";
            if (go.GetComponent<UILabel>() != null)
                line += " \"" + go.GetComponent<UILabel>().text + "\"";
            if (go.GetComponent<UIWidget>() != null)
                line += " alpha " + go.GetComponent<UIWidget>().alpha.ToString("0.##", CultureInfo.InvariantCulture);
            if (go.GetComponent<Renderer>() != null)
                line += go.GetComponent<Renderer>().enabled ? " shown" : " hidden";
            Console.WriteLine(line);
        }
    }
}
