using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared test support: boots the game the way the host does and drives it with frames and taps.
/// </summary>
static class TestGame
{
    static readonly string dataPath = Path.Combine(Path.GetTempPath(), "program-tests-" + Environment.ProcessId);

    /// <summary>
    /// A fresh player (unless keepPrefs) in a fresh scene: instantiates the boot scene "World" and
    /// runs frames until the lobby shows and has started.
    /// </summary>
    public static void Boot(bool keepPrefs = false)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerLoop.Reset();
        Application.persistentDataPath = dataPath;
        if (!keepPrefs)
            PlayerPrefs.DeleteAll();
        WindowManager.clear_window_list();
        WindowManager.modal_window = null;
        World.instance = null;
        World.player = null;
        UISpinButton.AutoMode = false;

        UnityEngine.Object.Instantiate(Views.Build("World"));
        for (int i = 0; i < 100 && GameObject.Find("lobby") == null; i++)
            PlayerLoop.Frame();
        Assert.NotNull(GameObject.Find("lobby"));
        // Start runs on the frame after the lobby is placed.
        PlayerLoop.Frame();
    }

    public static void Frames(float seconds)
    {
        PlayerLoop.Run(seconds);
    }

    /// <summary>
    /// Taps the active object of that name, then runs one frame; false when the tap is refused.
    /// </summary>
    public static bool Click(string name)
    {
        bool done = UICamera.Click(name);
        PlayerLoop.Frame();
        return done;
    }

    /// <summary>Presses the phone's back key, then runs the frame that reads it.</summary>
    public static void Back()
    {
        Input.Press(KeyCode.Escape);
        PlayerLoop.Frame();
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<UILabel>().text;
    }
}
