using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the game as the engine would: loads the start scene, steps frames, and turns each typed line
/// into a click on the shown button of that name, or into a call that the play makes.
/// </summary>
public static class Program
{
    private const float SECONDS_PER_COMMAND = 4;

    public static void Main()
    {
        ExampleScenes.Register();
        SceneManager.LoadScene(ExampleScenes.START);
        EngineHost.Run(SECONDS_PER_COMMAND);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            Command(line.Trim());
            EngineHost.Run(SECONDS_PER_COMMAND);
            Print();
        }
    }

    private static void Command(string line)
    {
        var director = PlayingDirector();
        if (line == "score" && director != null)
            director.Session.AddScore(1);
        else if (line == "coin" && director != null)
            director.Session.AddCoins(1);
        else if (line == "crash" && director != null)
            director.OnPlayerCrashed();
        else if (!ExampleScenes.Click(line))
            Console.WriteLine("No shown button or call named '" + line + "'.");
    }

    /// <summary>The game scene's director while it has a session, else null.</summary>
    private static GameSceneDirector PlayingDirector()
    {
        var director = UnityEngine.Object.FindObjectOfType<GameSceneDirector>();
        return director != null && director.Session != null ? director : null;
    }

    /// <summary>Prints the shown screens, their texts and the buttons that can be typed.</summary>
    private static void Print()
    {
        foreach (var screen in ExampleScenes.Screens)
        {
            Console.WriteLine("[" + screen.name + "]");
            foreach (var text in screen.GetComponentsInChildren<Text>(false).Where(t => t.text != ""))
                Console.WriteLine("  " + text.name + ": " + text.text);
            foreach (var image in screen.GetComponentsInChildren<Image>(false).Where(i => i.sprite != null))
                Console.WriteLine("  " + image.name + ": " + image.sprite.rect.width + "x" + image.sprite.rect.height + " of " + image.sprite.texture.width + "x" + image.sprite.texture.height);
        }
        var calls = PlayingDirector() != null ? new[] { "score", "coin", "crash" } : new string[0];
        Console.WriteLine("Type: " + string.Join(", ", ExampleScenes.ButtonNames.Concat(calls).Concat(new[] { "quit" })));
    }
}
