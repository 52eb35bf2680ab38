// The start. The engine would load scene 0 with the project's managers on it; scenes are not
// shipped, so this builds each scene from the views in Resources/Scene and then runs the frames,
// reading the typed commands between them.
using System;
using UnityEngine;

public static class Program
{
    static readonly string[] LoginScene = { "SystemConfig", "SoundManager", "ConfigManager", "NetDriver",
        "ModuleDialogManager", "ImageManager", "OrderManager", "LoginLoader" };
    static readonly string[] MainScene = { "GMNetManager", "Hero", "SceneLoader", "HelpManager", "MoveManager",
        "SecondModuleDialogManager", "WarningDialogManager", "AnimAttacher", "NtfManager", "BattleModule" };

    public static void Main(string[] args)
    {
        // The server list's address: the stand-in on this machine, from an argument or the environment.
        string url = args.Length > 1 && args[0] == "--server" ? args[1] : Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        if (!string.IsNullOrEmpty(url)) Consts.SeverUrl = url;
        Engine.OnLoadLevel = BuildScene;
        BuildScene(0);
        Engine.Run(Console.In, Console.Out);
    }

    public static void BuildScene(int level)
    {
        foreach (string name in level == (int)ELevel.Main ? MainScene : LoginScene)
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Scene/" + name));
            go.name = name;
        }
    }
}
