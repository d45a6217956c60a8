using UnityEngine;

/// <summary>
/// The settings and help windows, and the boot scene's notifications and sound.
/// </summary>
public static partial class Views
{
    static GameObject wnd_settings()
    {
        GameObject window;
        Window_Settings wnd = Window<Window_Settings>("wnd_settings", out window);

        Label(window, "Label (title)", "SETTINGS");
        wnd.checkboxMusic = SettingsCheckbox(window, "Checkbox (music)", "MUSIC", wnd.gameObject, "OnCheckMusic");
        wnd.checkboxSound = SettingsCheckbox(window, "Checkbox (sound)", "SOUND", wnd.gameObject, "OnCheckSound");
        Button(window, "Button (close settings)", wnd, "hide");
        return wnd.gameObject;
    }

    static GameObject wnd_help()
    {
        GameObject window;
        Window_Help wnd = Window<Window_Help>("wnd_help", out window);

        Label(window, "Label (title)", "HELP");
        Label(window, "Label (text)", "Line up three or more of a mark from the left on a played line to win.\n"
            + "Three scatters give free spins, three bonus marks a bonus game.");
        Button(window, "Button (close help)", wnd, "hide");
        return wnd.gameObject;
    }

    /// <summary>
    /// A tap toggles the checkbox, which sends function to receiver with the new state; the check
    /// mark shows while it is checked.
    /// </summary>
    static UICheckbox SettingsCheckbox(GameObject parent, string name, string text, GameObject receiver, string function)
    {
        UICheckbox checkbox = Add<UICheckbox>(parent, name);
        checkbox.gameObject.AddComponent<BoxCollider>();
        checkbox.eventReceiver = receiver;
        checkbox.functionName = function;
        checkbox.checkSprite = Sprite(checkbox.gameObject, "Sprite (check)", "checkmark");
        Label(checkbox.gameObject, "Label", text);
        return checkbox;
    }

    static partial void BootExtras(GameObject world)
    {
        // Cancels the reminder on start and schedules it on quit.
        world.AddComponent<NotificationUtils>();
        // Loads the sound switches and starts the music with the game.
        Add<SoundManager>(world, "SoundManager");
    }
}
