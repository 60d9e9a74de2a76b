/*
 * Base for the end-to-end tests. Each instance picks a free local port, starts the node stub
 * server on it, and starts the program against that URL. It gives tests helpers to send input
 * lines, read the screen text and wait on it. Parallel runs are turned off for the assembly, since
 * sessions set process-wide environment variables and reset the shared PlayerLoop.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class Session : IDisposable
    {
        /// <summary>
        /// Found once by walking up from the test binaries' folder to the first folder holding
        /// stubs/server/server.js.
        /// </summary>
        static readonly string Root = FindRoot(AppContext.BaseDirectory);
        protected readonly Player Player = new Player();
        readonly double roundSeconds;
        readonly string game;
        readonly int port;
        Process server;

        public Session(double roundSeconds = 60, string game = null)
        {
            this.roundSeconds = roundSeconds;
            this.game = game;
            // Binding port 0 lets the OS pick a free port; the listener is stopped so the server
            // can take it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Environment.SetEnvironmentVariable("ROUND_SECONDS", roundSeconds.ToString(CultureInfo.InvariantCulture));
            // Each session names a new temporary folder here, and Restart leaves it unchanged.
            Environment.SetEnvironmentVariable("PLAYER_PREFS_DIR", Directory.CreateTempSubdirectory().FullName);
            StartServer();
            Restart();
        }

        protected string Url => "http://localhost:" + port;

        static string FindRoot(string folder) => File.Exists(Path.Combine(folder, "stubs", "server", "server.js")) ? folder : FindRoot(Path.GetDirectoryName(folder.TrimEnd('/')));

        protected void StartServer()
        {
            ProcessStartInfo start = new ProcessStartInfo("node", Path.Combine(Root, "stubs", "server", "server.js")) { RedirectStandardOutput = true };
            start.Environment["PORT"] = port.ToString();
            start.Environment["ROUND_SECONDS"] = roundSeconds.ToString(CultureInfo.InvariantCulture);
            server = Process.Start(start);
            // Blocks until the server writes its first line of output, so Restart does not run
            // before that.
            server.StandardOutput.ReadLine();
        }

        protected void StopServer()
        {
            // Kill(true) ends the whole process tree, and the wait keeps a following StartServer
            // on the same port from racing the old process.
            server.Kill(true);
            server.WaitForExit();
        }

        protected void Restart()
        {
            PlayerLoop.Reset();
            Program.Start(Url, Player);
        }

        protected string Do(params string[] lines)
        {
            string output = "";
            foreach (string line in lines)
            {
                output += Player.Execute(line);
            }
            return output;
        }

        /// <summary>
        /// Appending a newline makes the text match only at a line end, so "Amount: " with nothing
        /// after it means an empty amount.
        /// </summary>
        protected static bool Shows(string text) => Player.Show().Contains(text + "\n");

        protected void Until(string text, double seconds = 10)
        {
            Until(() => Shows(text), seconds, "not shown: " + text);
        }

        protected void Until(Func<bool> condition, double seconds, string failure)
        {
            Stopwatch clock = Stopwatch.StartNew();
            // Runs frames until the condition holds or time runs out, then checks once more so a
            // pass on the last frame counts; a failure includes the whole screen.
            while (!condition() && clock.Elapsed.TotalSeconds < seconds)
            {
                Player.Frame();
            }
            Assert.True(condition(), failure + "\n" + Player.Show());
        }

        protected void Login(string userName = "player1", string password = "pass1")
        {
            Do("type Username " + userName, "type Password " + password, "click Login");
            Until("Canvas/MainMenu/UserName: " + userName);
        }

        protected void Join(string userName = "player1", string password = "pass1")
        {
            Login(userName, password);
            Do("click " + game);
            // player1 joins with 5000.00 and every other user with 100.00.
            Until(game + "/Credit: " + (userName == "player1" ? "5000.00" : "100.00"));
        }

        public void Dispose()
        {
            PlayerLoop.Reset();
            StopServer();
        }
    }
}
