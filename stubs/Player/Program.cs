// The host, a stand-in for the Unity engine's player: it runs the game on the engine stand-in.
// It loads the scene given (else the first in scenes.txt), reads commands from standard input, one
// a line, runs frames and prints what the screen shows. Commands: frames N, key K, keydown K,
// keyup K, click X Y, down X Y, move X Y, up, show, where NAME.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        Engine.Start(args.Length > 0 ? args[0] : null);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            string arg = w.Length > 1 ? w[1].Trim() : "";
            try
            {
                Run(w[0], arg);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("?? " + line + " (" + e.Message + ")");
            }
        }
        // requests still under way finish, as they would while the player runs
        for (int i = 0; i < 500 && WWW.InFlight > 0 && !Engine.QuitRequested; i++) Frames(1);
        Engine.RunFrames(1);
        if (Engine.QuitRequested) Console.WriteLine("Application.Quit");
    }

    // a frame lasts 20 ms of real time while a web request is under way
    static void Frames(int n)
    {
        for (int i = 0; i < n && !Engine.QuitRequested; i++)
        {
            if (WWW.InFlight > 0) Thread.Sleep(20);
            Engine.Frame();
        }
    }

    static float[] Point(string arg)
    {
        return Array.ConvertAll(arg.Split(' ', StringSplitOptions.RemoveEmptyEntries), s => float.Parse(s, CultureInfo.InvariantCulture));
    }

    static void Run(string command, string arg)
    {
        switch (command)
        {
            case "frames": Frames(int.Parse(arg)); break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(arg, true), true); break;
            case "keydown": Input.PressKey(Enum.Parse<KeyCode>(arg, true)); break;
            case "keyup": Input.ReleaseKey(Enum.Parse<KeyCode>(arg, true)); break;
            case "click": Input.PressMouse(Point(arg)[0], Point(arg)[1], true); break;
            case "down": Input.PressMouse(Point(arg)[0], Point(arg)[1]); break;
            case "move": Input.MoveMouse(Point(arg)[0], Point(arg)[1]); break;
            case "up": Input.ReleaseMouse(); break;
            case "show":
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "scene {0}, time {1:0.00}", Engine.LoadedScene, Time.time));
                foreach (GUIDraw d in GUI.draws) Console.WriteLine("  " + d);
                break;
            case "where":
                GameObject go = GameObject.Find(arg);
                Console.WriteLine(go == null ? arg + " not found" : arg + " at " + go.transform.position + " angles " + go.transform.eulerAngles);
                break;
            default: Console.WriteLine("?? unknown command " + command); break;
        }
    }
}
