using System;
using System.IO;
using System.Net;
using System.Net.Http;
using Stubs;
using UnityEngine;

// Does Unity's part: serves the game's web service on loopback, opens Home and plays the typed commands.
public static class Program
{
    public static void Main()
    {
        using (WebService web = Start())
        {
            Host.Open("Home");
            string line;
            while ((line = Console.ReadLine()) != null) Commands.Run(line);
        }
    }

    /// <summary>What the device and the editor would give: the web service, the data folders and the scenes.</summary>
    public static WebService Start()
    {
        var web = new WebService(Path.Combine(AppContext.BaseDirectory, "www"));
        HttpClient.DefaultProxy = new WebProxy(web.ProxyUri);
        Application.persistentDataPath = Directory.CreateTempSubdirectory("moregames").FullName;
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "src", "Resources"))) root = Path.GetDirectoryName(root);
        Application.dataPath = Path.Combine(root, "src");
        Application.version = "1.0";
        Host.Scene("Home", Home.Scene);
        foreach (string map in new[] { "City", "Forest", "Snow" }) Host.Scene(map, Ride.Scene);
        return web;
    }
}
