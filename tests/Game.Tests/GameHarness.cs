using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The game tests share one running game (the engine stand-in's scene is process-wide), so they run
// one after another in this collection.
[CollectionDefinition("Game", DisableParallelization = true)]
public class GameCollection { }

// Starts the server stand-in in-process on free loopback ports, then the game as host/Program.cs does,
// and drives it with the same typed commands a person would use.
public static class GameHarness
{
    public static StandInServer Server;
    public static readonly StringWriter Output = new StringWriter();
    // The screen as the start left it (the first test to start the game records it).
    public static string StartScreen;
    static int sAccounts;

    public static string RepoRoot
    {
        get
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "Assets", "Bundles"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    // The game up to its login window.
    public static void StartGame()
    {
        if (AppBridge.Instance != null) return;
        int httpPort = FreePort(), gamePort = FreePort();
        Server = new StandInServer(httpPort, gamePort, Path.Combine(RepoRoot, "stubs", "Server", "replies"));
        Server.Start();
        string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(data, "StreamingAssets"));
        File.WriteAllText(Path.Combine(data, "StreamingAssets", "AppSetting.cfg"),
            File.ReadAllText(Path.Combine(RepoRoot, "Assets", "StreamingAssets", "AppSetting.cfg"))
                .Replace("http://127.0.0.1:8600", "http://127.0.0.1:" + httpPort));
        Application.dataPath = data;
        AssetsLoader.AssetsRoot = Path.Combine(RepoRoot, "Assets");
        PlayerPrefs.FilePath = Path.Combine(data, "PlayerPrefs.txt");
        new GameObject("AppBridge").AddComponent<AppBridge>();
        Assert.True(StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_Login>(WinName.Window_Login) != null), "no login window");
        StartScreen = Screen();
        // the login window asks for the region list first; a request sent before it returns would cancel it
        Assert.True(StepUntil(() => ServerAreaInfo.ServerList.Count > 0), Screen());
    }

    // Registers a new account, logs in with it, creates the role, and waits for the lobby.
    public static void LoginToLobby()
    {
        StartGame();
        if (LobbySceneMainUIMgr.Instance != null) return;
        string account = "tester" + (++sAccounts) + DateTime.Now.Ticks % 100000;
        Do("click LoginPassport/VerifyAccount/BtnRegister");
        Do("type RegisterPanel/AccountInput " + account);
        Do("type RegisterPanel/PasswordInput secret12");
        Do("type RegisterPanel/ConfirmPasswordInput secret12");
        Do("click RegisterPanel/BtnRegister");
        Assert.True(StepUntil(() => Find("LoginPassport/VerifyAccount/BtnLogin") != null), Screen());
        // The server's snap_Player.txt sends GuideStep 0, so a new account gets the tutorial guide in the
        // lobby (Window_Guide over BtnDevelop), as the game does at first login. The shared test account
        // gets every guide bit finished in its Player snapshot instead, so that no guide window covers
        // what the other tests open; a test of the guide clears PlayerData.FinishGuideStep bits itself
        // and calls LobbySceneMainUIMgr.Instance.TurnToMainLobby() (see LobbyTests).
        Server.SetSnapshot("Player", WithColumn(File.ReadAllText(Path.Combine(RepoRoot, "stubs", "Server", "replies", "snap_Player.txt")), "GuideStep", "-1"));
        Do("click LoginPassport/VerifyAccount/BtnLogin");
        Assert.True(StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_CreateRole>(WinName.Window_CreateRole) != null), Screen());
        // the story types slowly; a click on the background speeds it up, the next click goes on to the name
        Do("click Window_CreateRole/StoryBgBtn");
        Assert.True(StepUntil(() => Find("Window_CreateRole/Root_StartStory/ContinueTipsText") != null), Screen());
        Do("click Window_CreateRole/StoryBgBtn");
        Do("type Window_CreateRole/NameRoot/NameInputField 团长" + sAccounts);
        Do("click Window_CreateRole/NameRoot/OkTBtn");
        // the server's CreateRole, then (1.5 s later) EnterLobby: the closing story types on a new line
        Assert.True(StepUntil(() => Find("Window_CreateRole/NameRoot") == null
            && Find("Window_CreateRole/Root_StartStory/DescText").GetComponent<UnityEngine.UI.Text>().text.Contains("\n")), Screen());
        Do("click Window_CreateRole/StoryBgBtn");
        Assert.True(StepUntil(() => Find("Window_CreateRole/Root_StartStory/ContinueTipsText") != null), Screen());
        Do("click Window_CreateRole/StoryBgBtn");
        Assert.True(StepUntil(() => LobbySceneMainUIMgr.Instance != null && Find("LobbySceneMainUIMgr/LobbySceneMainUIMgr/Panel_LobbyUI") != null), Screen());
        Server.SetSnapshot("Player", null);
    }

    // A one-row data source with the value of one column replaced.
    static string WithColumn(string source, string column, string value)
    {
        string[] lines = source.Replace("\r", "").TrimEnd('\n').Split('\n');
        string[] head = Array.Find(lines, l => l.StartsWith("@")).Substring(1).Trim().Split('\t');
        string[] row = lines[lines.Length - 1].Split('\t');
        row[Array.FindIndex(head, h => h.EndsWith(":" + column))] = value;
        lines[lines.Length - 1] = string.Join("\t", row);
        return string.Join("\n", lines);
    }

    public static void Do(string command)
    {
        FrameLoop.Execute(command, Output);
        FrameLoop.Step(FrameLoop.FrameTime);
    }

    public static GameObject Find(string path)
    {
        return FrameLoop.Find(path);
    }

    public static bool StepUntil(Func<bool> done, float seconds = 10f)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.Now > end) return false;
            FrameLoop.Step(FrameLoop.FrameTime);
            System.Threading.Thread.Sleep(2);
        }
        return true;
    }

    public static string Screen()
    {
        StringWriter w = new StringWriter();
        FrameLoop.PrintScreen(w);
        return w.ToString();
    }

    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
