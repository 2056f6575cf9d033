using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: loads the Home scene, taps the chosen character, picks the language and presses Play,
/// then reads Page1 as the engine would show it.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int character = args.Length == 2 ? Array.IndexOf(new[] { "rajesh", "meera" }, args[0]) : -1;
        int language = args.Length == 2 ? Array.IndexOf(new[] { "pt", "en" }, args[1]) : -1;
        if (character < 0 || language < 0)
        {
            Console.WriteLine("usage: dotnet run --project example -- rajesh|meera pt|en");
            return 2;
        }

        Host.Reset();
        Scenes.Register();
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("Scene: " + scene.name);
        SceneManager.LoadScene("Home");
        Host.Run(1f);

        Scenes.home.characters[character].SendMessage("OnMouseDown");
        Host.Step();
        Scenes.home.languages[language].onClick.Invoke();
        Host.Step();
        Scenes.home.play.onClick.Invoke();
        Host.Run(3f);

        Console.WriteLine("Narration: " + Scenes.page1.page.GetComponent<AudioSource>().clip.name);
        Console.WriteLine("Text:");
        Console.WriteLine(Scenes.page1.text.text.TrimEnd());
        return 0;
    }
}
