// The start: does the host's part. Loads a scene (Interface by default) and reads one command a line.
using System;
using System.Globalization;
using UnityEngine;

Scenes.Register();
Host.Load(args.Length > 0 ? args[0] : "Interface");
string line;
while ((line = Console.ReadLine()) != null)
{
    // Empty entries are dropped, so extra spaces between words do no harm; a blank line gives no
    // words and is skipped before any frame runs.
    var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 0) continue;
    Host.Frame(); // the game runs on while the user types
    // Parses with the invariant culture, so "0.5" reads the same under any system locale; a
    // missing word or bad number throws an exception that is caught below.
    float F(int i) => float.Parse(word[i], CultureInfo.InvariantCulture);
    try
    {
        switch (word[0])
        {
            // The extra frame after a move lets scripts that poll the mouse see the new point
            // before the next command is read.
            case "move": Host.Move(F(1), F(2)); Host.Frame(); break;
            case "click": Host.Click(F(1), F(2)); break;
            case "press": if (!Host.Press(word[1])) Console.WriteLine("no active button " + word[1]); break;
            case "wait": Host.Wait(F(1)); break;
            case "look": foreach (var l in Host.Look()) Console.WriteLine(l); break;
            // For example "debug MATE 2 5" stores (MATE, 2, 5) and loads the test scene; an
            // unknown subject makes Enum.Parse throw ArgumentException, which prints the usage
            // line.
            case "debug": Scenes.DebugStart = (Enum.Parse<TestType>(word[1]), int.Parse(word[2]), int.Parse(word[3])); Host.Load("clasa4_tests"); break;
            case "load": Host.Load(word[1]); break;
            case "quit": return;
            default: throw new FormatException();
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
    {
        Console.WriteLine("commands: move X Y | click X Y | press NAME | wait SECONDS | look | debug RO|MATE CAP QUESTION | load SCENE | quit");
    }
}
