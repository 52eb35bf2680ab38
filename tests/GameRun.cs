// Runs the program as a user runs it: the game server stand-in in this process, the game as a
// child process (its own start, src/Program.cs) fed the typed commands; returns what it printed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameRun
{
    static int httpPort;

    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public static void StartServer()
    {
        if (httpPort != 0) return;
        httpPort = FreePort();
        GameServer.Start(new[] { "--http", httpPort.ToString(), "--tcp", FreePort().ToString(),
            "--store", Path.Combine(Path.GetTempPath(), "gamestore" + httpPort) });
    }

    /// <summary>
    /// A web server in front of the stand-in, whose server list points the game's files at it: answer
    /// gives a file's body (null: the stand-in's), and each file asked for is added to asked.
    /// </summary>
    public static string Front(Func<string, string> answer, List<string> asked)
    {
        StartServer();
        string url = "http://127.0.0.1:" + FreePort() + "/";
        HttpListener front = new HttpListener();
        front.Prefixes.Add(url);
        front.Start();
        new Thread(delegate ()
        {
            while (true)
            {
                HttpListenerContext c = front.GetContext();
                ThreadPool.QueueUserWorkItem(delegate
                {
                    string name = Path.GetFileName(c.Request.Url.AbsolutePath);
                    lock (asked) asked.Add(name);
                    try
                    {
                        string body = answer(name) ?? new HttpClient().GetStringAsync("http://127.0.0.1:" + httpPort + c.Request.Url.PathAndQuery).Result
                            .Replace("clientConfigUrl=\"http://127.0.0.1:" + httpPort + "/", "clientConfigUrl=\"" + url);
                        byte[] bytes = Encoding.UTF8.GetBytes(body);
                        c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        c.Response.Close();
                    }
                    catch (Exception)
                    {
                        // The game has quit before a slow answer.
                    }
                });
            }
        }) { IsBackground = true }.Start();
        return url;
    }

    /// <summary>The typed commands that log in with a fresh data folder and reach the main menu.</summary>
    public static string Login(string account)
    {
        return "wait 2\ntap startBtn\ntype account " + account + "\ntype password secret\ntap 91LoginBtn\nwait 4\n";
    }

    /// <summary>Logs in and closes the daily reward and the welcome billboard that open at login.</summary>
    public static string LoginClosingPopups(string account)
    {
        return Login(account) + "tap okBtn\nwait 1\ntap exitBtn\nwait 1\n";
    }

    /// <summary>The screen printed by the n-th show (from 1) of a run's output.</summary>
    public static string Screen(string output, int n)
    {
        int at = -1;
        for (int i = 0; i < n; i++) at = output.IndexOf("> show", at + 1);
        int end = output.IndexOf("\n> ", at + 6);
        return end < 0 ? output.Substring(at) : output.Substring(at, end - at);
    }

    /// <summary>The output from the last run of the command on.</summary>
    public static string After(string output, string command)
    {
        return output.Substring(output.LastIndexOf("> " + command));
    }

    /// <summary>A new, empty folder for the game's save files.</summary>
    public static string NewDataFolder()
    {
        return Path.Combine(Path.GetTempPath(), "gamedata" + Guid.NewGuid().ToString("N"));
    }

    public static string Play(string commands, string data = null, string server = null)
    {
        StartServer();
        data = data ?? NewDataFolder();
        ProcessStartInfo psi = new ProcessStartInfo("dotnet", "Game.dll");
        psi.WorkingDirectory = AppContext.BaseDirectory;
        psi.RedirectStandardInput = true;
        psi.RedirectStandardOutput = true;
        psi.RedirectStandardError = true;
        psi.Environment["GAME_SERVER_URL"] = server ?? "http://127.0.0.1:" + httpPort + "/";
        psi.Environment["GAME_DATA_PATH"] = data;
        using (Process p = Process.Start(psi))
        {
            p.ErrorDataReceived += delegate { };
            p.BeginErrorReadLine();
            p.StandardInput.Write(commands + "quit\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            if (!p.WaitForExit(120000)) p.Kill();
            return output;
        }
    }
}
