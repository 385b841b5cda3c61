using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

/// <summary>Plays the host as a player would: typed commands in, what it prints out.</summary>
class Player
{
    // Screen points of the level's pieces at 800x480.
    public const string Cannon = "112 384", BallBox = "112 312", BombBox = "304 228", BoxIn = "304 288", PalkaBox = "448 228", HammerBox = "592 228";

    public string Size;
    public string Lang = "en_US.UTF-8";
    /// <summary>Where the game's web server is; by default a loopback port where nothing listens.</summary>
    public string Server = "http://127.0.0.1:" + FreePort();

    public string Play(params string[] commands)
    {
        ProcessStartInfo start = Start("example.dll", Size);
        start.RedirectStandardInput = true;
        start.Environment.Remove("LC_ALL");
        start.Environment.Remove("LC_MESSAGES");
        start.Environment["LANG"] = Lang;
        start.Environment["GAME_SERVER"] = Server;
        using (Process host = Process.Start(start))
        {
            host.StandardInput.Write(string.Join("\n", commands) + "\n");
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    /// <summary>The commands that open level n (1 to 20) from the menu's grid.</summary>
    public static string[] Level(int n, params string[] then)
    {
        string[] open = { "pref levelComplCount " + n, "click 600 250", "wait 0.5", "click " + (90 + (n - 1) % 5 * 90) + " " + (90 + (n - 1) / 5 * 100), "wait 0.1" };
        return open.Concat(then).ToArray();
    }

    public static ProcessStartInfo Start(string dll, string argument)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, dll));
        if (argument != null) start.ArgumentList.Add(argument);
        return start;
    }

    public static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Each screen that show printed, in order.</summary>
    public static string[] Screens(string output) { return output.Split("screen at").Skip(1).ToArray(); }

    /// <summary>The line of that object, or of that GUI item, in a screen.</summary>
    public static string Line(string screen, string start)
    {
        return screen.Split('\n').FirstOrDefault(l => l.StartsWith(start));
    }

    /// <summary>How many lines of the output match the pattern.</summary>
    public static int Count(string output, string pattern) { return Regex.Matches(output, pattern, RegexOptions.Multiline).Count; }

    /// <summary>The position of the named object in a screen.</summary>
    public static float[] Position(string screen, string name)
    {
        Match m = Regex.Match(screen, "object " + Regex.Escape(name) + @" \((\S+), (\S+), (\S+)\)");
        Xunit.Assert.True(m.Success, name + " is not on the screen");
        return new[] { 1, 2, 3 }.Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
    }
}

/// <summary>The server stand-in on a free loopback port, with what it prints.</summary>
sealed class Server : IDisposable
{
    readonly Process process;
    public readonly ConcurrentQueue<string> Printed = new ConcurrentQueue<string>();
    public readonly string Url;

    public Server()
    {
        int port = Player.FreePort();
        Url = "http://127.0.0.1:" + port;
        process = Process.Start(Player.Start("server.dll", port.ToString()));
        process.StandardOutput.ReadLine();
        new System.Threading.Thread(() =>
        {
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null) Printed.Enqueue(line);
        }).Start();
    }

    /// <summary>What it printed, once it has printed that many lines or 5 s have passed.</summary>
    public string Log(int lines)
    {
        for (int i = 0; i < 50 && Printed.Count < lines; i++) System.Threading.Thread.Sleep(100);
        return string.Join("\n", Printed);
    }

    public void Dispose() { process.Kill(); process.Dispose(); }
}
