using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Starts the host afresh at the Main Screen and reads what it prints.</summary>
public abstract class HostTest : GameTest
{
    // A scene change waits for the fade out; Escape is refused until the fade in ends.
    protected const string Loaded = "wait 0.3", Settled = "wait 0.65";
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected Host host;

    protected HostTest()
    {
        Console.SetOut(output);
        // A sheet served on the default port must not change the shop's prices.
        Environment.SetEnvironmentVariable("SHEET_URL", FreeUrl());
        host = new Host();
    }

    int seen;

    /// <summary>Runs the commands and returns what was printed since the last call.</summary>
    protected string Do(params string[] lines)
    {
        foreach (string line in lines)
            host.Run(line);
        string printed = output.ToString().Substring(seen);
        seen += printed.Length;
        return printed;
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>An address on this machine where nothing listens.</summary>
    protected static string FreeUrl()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        return "http://127.0.0.1:" + port + "/free_items.csv";
    }

    /// <summary>Serves body once on this machine and returns its address.</summary>
    protected static string Serve(string body)
    {
        string url = FreeUrl();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url.Replace("free_items.csv", ""));
        listener.Start();
        Task.Run(() =>
        {
            HttpListenerContext context = listener.GetContext();
            context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
            context.Response.Close();
            listener.Stop();
        });
        return url;
    }

    public override void Dispose()
    {
        Console.SetOut(console);
        base.Dispose();
    }
}
