using UnityEngine;

/// <summary>
/// The settings and help windows, and the boot scene's notifications and sound.
/// </summary>
public static partial class Views
{
    static GameObject wnd_settings()
    {
        GameObject root = Prefab(EGameWindow.wnd_settings.ToString());
        Window_Settings wnd = root.AddComponent<Window_Settings>();
        GameObject window = Child(root, "window");
        wnd.window = window.transform;

        Label(window, "Label (title)", "SETTINGS");
        wnd.checkboxMusic = SettingsCheckbox(window, "Checkbox (music)", "MUSIC", root, "OnCheckMusic");
        wnd.checkboxSound = SettingsCheckbox(window, "Checkbox (sound)", "SOUND", root, "OnCheckSound");
        Button(window, "Button (close settings)", wnd, "hide");
        return root;
    }

    static GameObject wnd_help()
    {
        GameObject root = Prefab(EGameWindow.wnd_help.ToString());
        Window_Help wnd = root.AddComponent<Window_Help>();
        GameObject window = Child(root, "window");
        wnd.window = window.transform;

        Label(window, "Label (title)", "HELP");
        Label(window, "Label (text)", "Line up three or more of a mark from the left on a played line to win.\n"
            + "Three scatters give free spins, three bonus marks a bonus game.");
        Button(window, "Button (close help)", wnd, "hide");
        return root;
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
