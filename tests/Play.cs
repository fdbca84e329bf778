using System;
using System.IO;
using System.Net;
using System.Net.Http;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new launch of the game as the example hosts it: fresh prefs, data folder and scenes.
public abstract class Play
{
    static readonly WebService web = Program.Start();

    protected Play()
    {
        Host.Reset();
        AdsManager.Completelevel = false;
        AndroidJavaObject.InstalledPackages.Clear();
        Application.platform = RuntimePlatform.Android;
        Application.version = "1.0";
        Application.persistentDataPath = Directory.CreateTempSubdirectory("moregames").FullName;
        Online(true);
    }

    // Points the HTTP proxy setting at the web service, or at a closed port as when there is no connection.
    protected static void Online(bool online)
    {
        HttpClient.DefaultProxy = new WebProxy(online ? web.ProxyUri : new Uri("http://127.0.0.1:9/"));
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Commands.Run(command);
    }

    protected static GameObject Obj(string path) { return Commands.Find(path, o => true); }
    protected static T Get<T>(string path) { return Obj(path).GetComponent<T>(); }
    protected static string Text(string path) { return Get<Text>(path).text; }
    protected static bool Shown(string path) { return Obj(path).activeInHierarchy; }
    protected static int Coins { get { return PlayerPrefs.GetInt("Coin"); } }

    // What the scripts log while the action runs.
    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}
