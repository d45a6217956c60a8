/*
 * Settings window for music and sound. Init seeds the checkboxes from the current SoundManager
 * flags, and the OnCheck handlers pass each toggle straight to SoundManager's setters, so each
 * change applies at once.
 */
using UnityEngine;

public class Window_Settings : WindowBase
{
    public UICheckbox checkboxMusic;
    public UICheckbox checkboxSound;

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_settings;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }

    public override void Init(System.Object init_params)
    {
        checkboxMusic.startsChecked = SoundManager.enable_music;
        checkboxSound.startsChecked = SoundManager.enable_sound;
    }

    void OnCheckMusic(bool isChecked)
    {
        SoundManager.set_enable_music(isChecked);
    }

    void OnCheckSound(bool isChecked)
    {
        SoundManager.set_enable_sound(isChecked);
    }

    public override void hide()
    {
        base.hide();
    }
}
