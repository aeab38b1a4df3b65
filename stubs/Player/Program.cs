// The host's part of the Unity player: takes Unity's -screen-width/-screen-height arguments,
// loads the first scene and runs the typed commands of DESIGN.md, one a line, from standard input.
using System;
using System.Globalization;
using UnityEngine;

int width = 1280, height = 720;
for (int i = 0; i + 1 < args.Length; i++)
{
    if (args[i] == "-screen-width") width = int.Parse(args[i + 1]);
    if (args[i] == "-screen-height") height = int.Parse(args[i + 1]);
}
Host.Start("00.LogoScene", width, height);

string line;
while (!Host.Quitting && (line = Console.ReadLine()) != null)
{
    line = line.Trim();
    if (line.Length == 0) continue;
    Console.WriteLine("> " + line);
    if (line.StartsWith("#")) continue;
    int space = line.IndexOf(' ');
    string command = space < 0 ? line : line.Substring(0, space), rest = space < 0 ? "" : line.Substring(space + 1).Trim();
    // The last words of a line are its numbers or its second name; the path is what comes before.
    string[] words = rest.Split(' ');
    string Head(int n) => string.Join(" ", words, 0, words.Length - n);
    float Number(int fromEnd) => float.Parse(words[words.Length - fromEnd], CultureInfo.InvariantCulture);
    switch (command)
    {
        case "wait": Host.Wait(Number(1)); break;
        case "click": Host.Click(rest); break;
        case "press": Host.Press(Head(2), Number(2), Number(1)); break;
        case "release": Host.Release(rest); break;
        case "drag": Host.Drag(Head(2), Number(2), Number(1)); break;
        case "key": Host.Key(rest); break;
        case "touch": Host.Touch(Head(1), words[words.Length - 1], true); break;
        case "untouch": Host.Touch(Head(1), words[words.Length - 1], false); break;
        case "send": Host.Send(Head(1), words[words.Length - 1]); break;
        case "network": Host.Network(rest == "on"); break;
        case "ads": Host.Ads(rest == "on"); break;
        case "look": Host.Look(rest.Length == 0 ? null : rest); break;
        default: Console.WriteLine("[player] unknown command " + command); break;
    }
}
