// The start: does the engine's part for the game's first scene (the objects it holds and the frame loop).
using System;
using System.Diagnostics;
using System.IO;
using LuaFramework;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string updateUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:8052/";
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-example");
        AppFacade.Instance.MessageCommand += (message, body) => Console.WriteLine(message + ": " + body);
        Prefabs();
        Application.RegisterLevel("Login", () => Scenes.Login());
        Scenes.First();
        Player.Frame(0.033f);
        ConfigManager.SetConfig("updateWebUrl=" + updateUrl + ";urlServerList=" + updateUrl);
        Stopwatch watch = Stopwatch.StartNew();
        while (Application.loadedLevelName != "Login" && watch.Elapsed.TotalSeconds < 20)
        {
            Player.Frame(0.033f);
            System.Threading.Thread.Sleep(10);
        }
        Console.WriteLine("level: " + Application.loadedLevelName);
        return Application.loadedLevelName == "Login" ? 0 : 1;
    }

    // Blank placeholders for the panels start-up shows (their art does not ship).
    public static void Prefabs()
    {
        foreach (string name in new string[] { "UpdatePanel", "BordcastPanel" })
        {
            GameObject panel = new GameObject(name);
            panel.SetActive(false);
            Resources.Add("Prefabs/" + name, panel);
        }
    }
}
