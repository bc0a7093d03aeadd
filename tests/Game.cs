// Test helpers: the game driven through host's scenes and typed commands, as a player drives it, and the
// rank server stand-in started by the test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using LitJson;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    static bool started;

    // A port where nothing listens, and which no test server is given.
    public const string Nowhere = "http://127.0.0.1:9/";

    // Fresh saved data and the given setup, then the start scene entered as a player enters it. The rank
    // server is at the given address, or nowhere.
    public static void Begin(string rankServer, params string[] setup)
    {
        Environment.SetEnvironmentVariable("RANK_SERVER", rankServer ?? Nowhere);
        if (!started)
        {
            PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "ui-tests-playerprefs.txt");
            Host.Start();
            started = true;
        }
        PlayerPrefs.DeleteAll();
        Run("set Time.timeScale 1", "set Application.internetReachability ReachableViaLocalAreaNetwork", "set MapMgr.index 0", "set MapMgr.onevonetype None");
        Run(setup);
        Run("call SceneManager.LoadScene startScene", "wait 0");
    }

    // The battle scene as a player reaches it: offline practice from the start page.
    public static void Battle(params string[] setup)
    {
        Begin(null, setup);
        Run("click UIStartPage OnClickLixian", "wait 0");
    }

    public static string Run(params string[] lines)
    {
        return string.Concat(lines.Select(Host.Run));
    }

    public static T Find<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }

    public static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}

public sealed class Server : IDisposable
{
    static readonly HttpClient client = new HttpClient();
    public readonly string url = "http://127.0.0.1:" + Game.FreePort() + "/";
    readonly HttpListener listener;

    public Server()
    {
        listener = RankServer.Start(url);
    }

    // Another player's device uploading its rank, as the game does.
    public void Upload(string did, string name, string icon, string score)
    {
        var form = new Dictionary<string, string> { { "did", did }, { "name", name }, { "icon", icon }, { "score", score } };
        client.PostAsync(url + "score", new FormUrlEncodedContent(form)).Result.EnsureSuccessStatusCode();
    }

    public rankReceive Ranks()
    {
        return JsonMapper.ToObject<rankReceive>(client.GetStringAsync(url + "rank").Result.Substring(1));
    }

    public void Dispose()
    {
        listener.Close();
    }
}
