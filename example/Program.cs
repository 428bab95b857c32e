// The start: plays the host's part. It reads "click NAME" and "wait SECONDS" lines and, after each,
// prints the scene's name and each active object with its position and the text or value it shows.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

Scenes.register();
Engine.load("Menu");
Engine.frame();
show();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    if (words.Length == 2 && words[0] == "click")
    {
        if (!Engine.click(words[1])) Console.WriteLine($"no active {words[1]} in {Engine.sceneName}");
    }
    else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
    {
        Engine.wait(seconds);
    }
    else
    {
        Console.WriteLine($"unknown line '{line}': use click NAME or wait SECONDS");
    }
    show();
}

void show()
{
    Console.WriteLine("== " + Engine.sceneName);
    foreach (GameObject o in Engine.objects)
    {
        if (!o.activeSelf) continue;
        string shown = o.GetComponent<TextMeshPro>()?.text ?? o.GetComponent<Slider>()?.value.ToString();
        Console.WriteLine($"  {o.name} {o.transform.position} {shown}");
    }
}
