using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    // The host: registers the scenes, loads the first one (or, with --scene NAME, the managers and that scene),
    // then runs frames at a fixed step while it reads commands from stdin, one a line.
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = null;
            for (int i = 0; i < args.Length; i++)
                if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];

            Commands.WatchQuit();
            Scenes.RegisterAll();
            if (scene == null) SceneManager.LoadScene(0);
            else Scenes.StartAt(scene);
            Console.WriteLine("> loaded " + SceneManager.GetActiveScene().name);
            // a quit asked for while the scene loaded ends the run after the first frame
            if (Engine.QuitRequested) Engine.Step();
            if (Commands.StopIfQuit()) return 0;

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (!Commands.Run(line)) break;
                if (Commands.StopIfQuit()) break;
            }
            return 0;
        }
    }
}
