// Starts the game: builds the level, then reads commands from standard input, runs the frames and
// feeds the keys and the mouse that they give. Prints the scripts' own lines and each change of a
// UI text on screen as "Name: text".
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

Scene.Build();
var shown = new Dictionary<Text, string>();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    try
    {
        switch (words[0])
        {
            case "wait": Run(int.Parse(words[1])); break;
            case "hold": Hold(words[1..^1], int.Parse(words[^1])); break;
            case "press": Hold(words[1..], 1); break;
            case "mouse": Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0); break;
            case "click":
                GameObject button = GameObject.Find(words[1]);
                if (button == null || button.GetComponent<Button>() == null) Console.WriteLine("no button on screen: " + words[1]);
                else button.GetComponent<Button>().onClick.Invoke();
                Draw();
                break;
            case "show":
                foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>(false))
                    Console.WriteLine(t.gameObject.name + " at " + t.position + " facing " + t.forward);
                break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
    {
        Console.WriteLine("bad command: " + line);
    }
}

void Hold(string[] keys, int frames)
{
    foreach (string key in keys) Input.SetKey(Enum.Parse<KeyCode>(key), true);
    Run(frames);
    foreach (string key in keys) Input.SetKey(Enum.Parse<KeyCode>(key), false);
}

void Run(int frames)
{
    for (int i = 0; i < frames; i++)
    {
        Engine.Frame();
        Draw();
    }
}

// The screen: a text that is shown, changed or hidden is printed.
void Draw()
{
    foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>(true))
    {
        string now = !text.gameObject.activeInHierarchy ? null
            : text.text + (text.color == Color.red ? " [red]" : text.color == Color.black ? " [black]" : "");
        shown.TryGetValue(text, out string before);
        if (now != before) Console.WriteLine(text.gameObject.name + ": " + (now ?? "(hidden)"));
        shown[text] = now;
    }
}
