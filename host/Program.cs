// The start example: the host's part of the start-up scene. It creates the scene's object with
// its load_menu component, steps one frame and prints the level the game then loads.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Reset("load_menu", "tutorial", "MainMenuMap");
        if (Array.IndexOf(args, "--tutorial-done") >= 0) PlayerPrefs.SetInt("Tuorial", 1);
        Host.Scene(() => new GameObject("load_menu").AddComponent<load_menu>());
        Host.Step(0.02f);
        Console.WriteLine("loaded level: " + Application.loadedLevelName);
    }
}
