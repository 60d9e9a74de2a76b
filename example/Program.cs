/*
 * Entry point that drives the game from standard input. Start points the socket client at the
 * server URL, registers the three scene builders, loads Main and runs two frames. Main reads
 * console lines on a background thread into a blocking queue, so the loop keeps running frames
 * while no command waits, and executes each command on the loop thread. The loop stops on a quit
 * request or once input has ended and the queue has drained, then resets PlayerLoop.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Read on every access with the invariant culture, so "45.5" gives 45.5 seconds; an unset
        /// variable means 60, and a non-numeric value makes float.Parse throw.
        /// </summary>
        public static float RoundSeconds => float.Parse(Environment.GetEnvironmentVariable("ROUND_SECONDS") ?? "60", CultureInfo.InvariantCulture);

        public static void Start(string serverUrl, Player player)
        {
            TestSocketIO.BaseURL = serverUrl;
            PlayerLoop.RegisterScene("Main", MainScene.Build);
            PlayerLoop.RegisterScene("Roulette", RouletteScene.Build);
            PlayerLoop.RegisterScene("FunTarget", FunTargetScene.Build);
            // This name must match one registered just above.
            SceneManager.LoadScene("Main");
            player.Frame();
            player.Frame();
        }

        public static void Main(string[] args)
        {
            Player player = new Player();
            // The first argument is the server URL; without one, a local default is used.
            Start(args.Length > 0 ? args[0] : "http://localhost:3000", player);
            BlockingCollection<string> lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                // ReadLine returns null at end of input, which then marks the queue complete.
                for (string line; (line = Console.ReadLine()) != null;)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            // IsCompleted turns true only after CompleteAdding and once every queued line has been
            // taken, so commands already read still run after input ends.
            while (!PlayerLoop.QuitRequested && !lines.IsCompleted)
            {
                if (lines.TryTake(out string line))
                {
                    Console.Write(player.Execute(line));
                }
                else
                {
                    player.Frame();
                }
            }
            PlayerLoop.Reset();
        }
    }
}
