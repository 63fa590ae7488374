// The start: does the Unity engine's part for the game's scripts. It loads the scenes, runs the
// player loop in frames of 0.02 s and takes the buttons typed on standard input, one a line;
// after each it prints what changed on the screen. Saves live in PlayerPrefs.json.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
Scene scene = null;
Dictionary<GameObject, (bool, string)> shown = new Dictionary<GameObject, (bool, string)>();
SceneManager.LoadScene("Loading");
(bool, string) state(GameObject o) => (o.activeSelf, o.GetComponent<Text>()?.text);
string line = "";
while (line != null && line != "quit")
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out int seconds))
        for (int i = 0; i < seconds * 50; i++)
            scene.Frame();
    else if (words.Length == 1)
    {
        scene.Send(words[0]);
        scene.Frame();
    }
    while (SceneManager.asked != null)
    {
        scene = Scene.Load(SceneManager.asked);
        SceneManager.asked = null;
        Console.WriteLine("scene: " + scene.name);
        shown.Clear();
        foreach (GameObject o in scene.objects)
            shown[o] = state(o);
        scene.Send("Start");
        scene.Frame();
    }
    foreach (GameObject o in scene.objects)
    {
        (bool on, string text) = state(o);
        if (on != shown[o].Item1)
            Console.WriteLine(o.name + ": " + (on ? "on" : "off"));
        if (text != shown[o].Item2)
            Console.WriteLine(o.name + ": " + text);
        shown[o] = (on, text);
    }
    line = Console.ReadLine();
}
PlayerPrefs.Save();
