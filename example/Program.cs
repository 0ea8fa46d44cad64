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
        if (Application.loadedLevelName != "Login")
        {
            return 1;
        }

        // Login: the player presses the SDK login button once it shows; the game goes through the gate and
        // the connector to the Loading scene, or shows why not.
        UIButton sdkLogin = LoginController.Instance.btnSDKLogin;
        for (int i = 0; i < 300 && !sdkLogin.gameObject.activeInHierarchy; i++)
        {
            Player.Frame(0.033f);
        }
        sdkLogin.gameObject.SendMessage("OnClick");
        for (int i = 0; i < 900 && Application.loadedLevelName != "Loading" && GameObject.Find("UIMessageBox") == null; i++)
        {
            Player.Frame(0.033f);
            System.Threading.Thread.Sleep(10);
        }
        GameObject box = GameObject.Find("UIMessageBox");
        Console.WriteLine(box != null ? "shown: " + box.GetComponent<UIMessageBox>().contentLabel.text : "level: " + Application.loadedLevelName);
        return Application.loadedLevelName == "Loading" ? 0 : 1;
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
