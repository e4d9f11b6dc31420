using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world with PlayerPrefs cleared, and reaches the example's scenes.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
    }

    internal static void Open()
    {
        Engine.Load("Title");
        Host.Run(0.1f);
    }

    internal static void Play()
    {
        Open();
        Host.Tap("play");
        Host.Run(0.1f);
    }

    internal static void Escape()
    {
        Engine.Press(KeyCode.Escape);
        Host.Run(0.1f);
    }

    internal static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    internal static GameManager GM => Singleton<GameManager>.GetInstance();
    internal static AudioSource Sounds => Singleton<SoundManager>.GetInstance().mySources;
    internal static bool IsOpen(string name) => GameObject.Find(name) != null;

    /// <summary>The hold that tips the stick's end onto the middle of the next stand.</summary>
    internal static float HoldToNextStand()
    {
        Transform next = Find<StandSpawner>("Stands").nextStand.transform;
        return (next.position.x - GameObject.Find("Rotator").transform.position.x) / 2.4f;
    }

    /// <summary>Plays one game: scores the given number of stands, then misses.</summary>
    internal static void ScoreThenMiss(int stands)
    {
        for (int i = 0; i < stands; i++) { Host.Hold(HoldToNextStand()); Host.Run(3); }
        Host.Hold(0.1f);
        Host.Run(4);
    }

    internal static int ClosedPort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>Answers every request on 127.0.0.1 with the given status and text, until stopped.</summary>
    internal static HttpListener Serve(int port, int status, string text)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                context.Response.StatusCode = status;
                using (StreamWriter writer = new StreamWriter(context.Response.OutputStream)) writer.Write(text);
            }
        });
        return listener;
    }
}
