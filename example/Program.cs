/*
 * Runs the scene from a text script. It builds the scene through Host and steps one frame. Each
 * input line then becomes Host calls for time, buttons, pointer and app pause, or prints the
 * active Text, TMP_Text and Button objects. It quits on the quit command or at the end of input.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Plays Unity's part: loads the scene, then runs the commands read from standard input, one a line.
Host.LoadScene(GameScene.Build);
Host.Frame();

string line;
while ((line = Console.ReadLine()) != null)
{
    // Empty entries are dropped, so runs of spaces add no words, and a blank line gives none and
    // is skipped.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    // Echoes each command so its results follow the line they answer.
    Console.WriteLine("> " + line.Trim());
    switch (words[0])
    {
        case "wait":
            Host.Run(Number(words, 1));
            break;
        case "press":
            // With no name given, Press is never called and the message names ''.
            if (words.Length < 2 || !Host.Press(words[1]))
                Console.WriteLine("No button named " + (words.Length < 2 ? "''" : words[1]) + " is on screen.");
            break;
        case "down":
            Host.MouseDown(Number(words, 1), Number(words, 2));
            break;
        case "move":
            Host.MouseMove(Number(words, 1), Number(words, 2));
            break;
        case "up":
            Host.MouseUp();
            break;
        case "tap":
            Host.MouseDown(Number(words, 1), Number(words, 2));
            // A frame between down and up puts the press and the release in separate frames.
            Host.Frame();
            Host.MouseUp();
            Host.Frame();
            break;
        case "show":
            var buttons = new List<string>();
            foreach (GameObject go in Host.Objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                // Newlines become spaces so each label prints on one output line; TMP_Text is
                // printed unchanged.
                if (go.GetComponent<Text>() != null)
                    Console.WriteLine(go.name + ": " + go.GetComponent<Text>().text.Replace("\n", " "));
                if (go.GetComponent<TMP_Text>() != null)
                    Console.WriteLine(go.name + ": " + go.GetComponent<TMP_Text>().text);
                if (go.GetComponent<Button>() != null)
                    buttons.Add(go.name);
            }
            Console.WriteLine("Buttons: " + string.Join(" ", buttons));
            break;
        case "background":
            Host.ApplicationPause(true);
            break;
        case "foreground":
            Host.ApplicationPause(false);
            break;
        case "quit":
            Host.ApplicationQuit();
            // Returning from the top-level code keeps ApplicationQuit from being called a second
            // time below.
            return;
        default:
            Console.WriteLine("Commands: wait S, press NAME, down X Y, move X Y, up, tap X Y, show, background, foreground, quit");
            break;
    }
}
Host.ApplicationQuit();

// A missing word reads as 0, so "wait" alone runs for 0 seconds. Invariant culture reads "0.5" the
// same on any locale, and a word that isn't a number throws.
static float Number(string[] words, int index) =>
    index < words.Length ? float.Parse(words[index], CultureInfo.InvariantCulture) : 0f;
