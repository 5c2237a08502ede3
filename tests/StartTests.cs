/*
 * Checks which level the load_menu start-up scene opens, depending on the Tuorial pref. Start
 * builds that scene, steps one frame and returns the loaded level name.
 */
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    static string Start()
    {
        Host.Scene(() => new GameObject("load_menu").AddComponent<load_menu>());
        Host.Step(0.02f);
        return Application.loadedLevelName;
    }

    [Fact]
    public void FirstRunLoadsTheTutorialThenTheMap()
    {
        Host.Reset("load_menu", "tutorial", "MainMenuMap");
        Assert.Equal("tutorial", Start());
        Host.Reset("load_menu", "tutorial", "MainMenuMap");
        // With Tuorial set to 1, the same start-up scene opens the map instead of the tutorial.
        PlayerPrefs.SetInt("Tuorial", 1);
        Assert.Equal("MainMenuMap", Start());
    }
}
