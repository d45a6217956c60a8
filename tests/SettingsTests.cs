/*
 * Tests the settings window's sound and music checkboxes and the reminder scheduled on quit,
 * driving the game through TestGame's boots, clicks and frames and reading the scene and the log.
 * The switch test boots a second time keeping PlayerPrefs, so only what was saved there can carry
 * the choices over. The quit test finds the reminder by the log line of the Android notification
 * call.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 13 and 14: the sound and music switches of the settings window, and the bonus reminder
/// on quit.
/// </summary>
public class SettingsTests
{
    /// <summary>
    /// True if any audio source on the SoundManager object has a clip of this name and is playing.
    /// </summary>
    static bool Playing(string clip)
    {
        return GameObject.Find("SoundManager").GetComponents<AudioSource>()
            .Any(source => source.clip.name == clip && source.isPlaying);
    }

    static bool Checked(string name)
    {
        return GameObject.Find(name).GetComponent<UICheckbox>().isChecked;
    }

    [Fact]
    public void SwitchesAreKeptForTheNextRun()
    {
        TestGame.Boot();
        Assert.True(Playing("background_music"));
        Assert.True(TestGame.Click("Button (settings)"));
        Assert.True(Checked("Checkbox (music)"));
        Assert.True(TestGame.Click("Checkbox (music)"));
        Assert.True(TestGame.Click("Checkbox (sound)"));
        // With both switches off, the music that was playing has stopped.
        Assert.False(Playing("background_music"));

        // A new run starts with the switches' defaults; only PlayerPrefs carry them over.
        SoundManager.enable_music = SoundManager.enable_sound = true;
        TestGame.Boot(keepPrefs: true);
        // Music stays off after the second boot, so it was read back from PlayerPrefs.
        Assert.False(Playing("background_music"));
        Assert.True(TestGame.Click("Button (settings)"));
        Assert.False(Checked("Checkbox (music)"));
        Assert.False(Checked("Checkbox (sound)"));
        Assert.True(TestGame.Click("Checkbox (music)"));
        Assert.True(Playing("background_music"));
    }

    [Fact]
    public void ClipsPlayOnlyWhileSoundIsOn()
    {
        TestGame.Boot();
        Assert.True(TestGame.Click("Button (settings)"));
        Assert.True(Playing("window-open"));
        Assert.True(TestGame.Click("Checkbox (sound)"));
        // Turning sound off also stops a clip that is already playing.
        Assert.False(Playing("window-open"));
        Assert.True(TestGame.Click("Button (close settings)"));
        Assert.False(Playing("window-close"));
        TestGame.Frames(1f);

        Assert.True(TestGame.Click("Button (settings)"));
        Assert.True(TestGame.Click("Checkbox (sound)"));
        Assert.True(TestGame.Click("Button (close settings)"));
        Assert.True(Playing("window-close"));
    }

    /// <summary>
    /// The prefix of the log lines that the Android notification calls write; Quit and the asserts
    /// find calls by it.
    /// </summary>
    const string Android = "AndroidJavaClass net.agasper.unitynotification.UnityNotificationManager.";

    // The reminder is scheduled at most once per process; each quit here stands for a new run.
    static string Quit()
    {
        // Resets the private static flag by reflection, so that this quit schedules the reminder
        // again.
        typeof(NotificationUtils).GetField("notificationAdded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        PlayerLoop.Quit();
        // The latest SetNotification line; Last throws if quitting logged none.
        return Debug.log.Last(line => line.StartsWith(Android + "SetNotification("));
    }

    [Fact]
    public void QuitSchedulesTheBonusReminderAndTheNextStartCancelsIt()
    {
        TestGame.Boot();
        // Each start cancels the reminder with id 1.
        Assert.Contains(Android + "CancelNotification(1)", Debug.log);
        object notice = null;
        EventTimerData data = null;
        OpenIABSlots.instance.m_QuitEvent += (sender, args) => { notice = sender; data = (EventTimerData)args; };

        string call = Quit();
        DateTime next = World.player.get_next_bonus_time();
        // The call's arguments are split on ", " and the second is the delay in milliseconds: with
        // the bonus 3600.4 s away, the lower bound is 3600 * 1000 - 2000 = 3,598,000; the upper
        // bound is three hours.
        long ms = long.Parse(call.Split(", ")[1]);
        Assert.InRange(ms, (long)(next - DateTime.Now).TotalSeconds * 1000 - 2000, 3 * 3600 * 1000);
        string coins = World.player.get_bonus_coins().ToString("0");
        Assert.Contains(", Your free bonus of " + coins + " coins is ready!, ", call);
        Assert.Equal("Your bonus of " + coins + " coins is waiting!", notice);
        Assert.Equal(next, data.m_Time);

        PlayerPrefs.SetInt("BONUS COUNTER", 3);
        // Three on the bonus counter switches the reminder to the wheel of fortune text.
        Assert.Contains(", The wheel of fortune is ready: come and spin it!, ", Quit());
    }
}
