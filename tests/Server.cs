/*
 * Runs the stub game server as a child dotnet process on a loopback port chosen at construction,
 * for one test. Tests pass its address to the game and talk to it directly through Send, which
 * opens a new connection for each request. Dispose kills the process and waits for it to exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>The server stand-in (stubs/GameServer) on a free loopback port, for one test.</summary>
public sealed class Server : IDisposable
{
    public readonly string address;
    readonly Process process;

    public Server(string quiz = null)
    {
        // Port 0 lets the system choose a free port; the listener is stopped only so the server
        // process can bind that port.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        address = "127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Game.slnx"))) root = Path.GetDirectoryName(root);
        var info = new ProcessStartInfo("dotnet", $"{Path.Combine(root, "stubs/GameServer/bin/Debug/net10.0/GameServer.dll")} {address}")
        { RedirectStandardOutput = true };
        if (quiz != null) info.Environment["GAME_QUIZ"] = quiz;
        process = Process.Start(info);
        // Blocks until the server writes its first line of output before returning.
        process.StandardOutput.ReadLine();
    }

    /// <summary>One request, as another client of the server would send it.</summary>
    public string Send(string line)
    {
        var parts = address.Split(':');
        using var c = new TcpClient(parts[0], int.Parse(parts[1]));
        var stream = c.GetStream();
        var w = new StreamWriter(stream) { AutoFlush = true };
        w.WriteLine(line);
        // Reads a single reply line, then the using disposes the client.
        return new StreamReader(stream).ReadLine();
    }

    public void Dispose() { process.Kill(); process.WaitForExit(); }
}
