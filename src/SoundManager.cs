using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sound effects and the background music by clip name, on AudioSources of the boot scene's
/// sound object. The sound and music switches are kept between runs in PlayerPrefs; nothing plays
/// while its switch is off.
/// </summary>
public class SoundManager : MonoBehaviour
{
    const string MUSIC_CLIP = "background_music";

    static SoundManager instance;

    // One source per effect name, so StopFX can stop one clip while the others play on.
    Dictionary<string, AudioSource> fx_sources = new Dictionary<string, AudioSource>();
    Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
    AudioSource music_source;

    // Both switches are on for a new player; each sound object reloads them from PlayerPrefs.
    public static bool enable_sound = true;
    public static bool enable_music = true;

    public static void set_enable_sound(bool enable)
    {
        enable_sound = enable;
        PlayerPrefs.SetInt("enable_sound", enable ? 1 : 0);
        PlayerPrefs.Save();

        if (!enable && instance != null)
        {
            foreach (AudioSource source in instance.fx_sources.Values)
                source.Stop();
        }
    }

    public static void set_enable_music(bool enable)
    {
        enable_music = enable;
        PlayerPrefs.SetInt("enable_music", enable ? 1 : 0);
        PlayerPrefs.Save();

        if (enable)
            PlayBackgroundMusic();
        else if (instance != null)
            instance.music_source.Stop();
    }

    public static void PlayFX(string name)
    {
        PlayFX(name, false, 1f, 1f);
    }

    public static void PlayFX(string name, bool loop, float pitch, float volume)
    {
        if (!enable_sound || instance == null)
            return;

        AudioSource source = instance.get_fx_source(name);
        source.loop = loop;
        source.pitch = pitch;
        source.volume = volume;
        source.Play();
        Debug.Log("SoundManager: play " + name + (loop ? " (loop)" : string.Empty));
    }

    /// <summary>
    /// A name that never played (null included, as before any feedback caption) stops nothing.
    /// </summary>
    public static void StopFX(string name)
    {
        AudioSource source;
        if (instance != null && name != null && instance.fx_sources.TryGetValue(name, out source))
            source.Stop();
    }

    /// <summary>
    /// Stops every looping effect; one-shot effects play to their end.
    /// </summary>
    public static void StopLongFX()
    {
        if (instance == null)
            return;

        foreach (AudioSource source in instance.fx_sources.Values)
        {
            if (source.loop)
                source.Stop();
        }
    }

    public static void PlayBackgroundMusic()
    {
        if (!enable_music || instance == null)
            return;

        AudioSource music = instance.music_source;
        if (!music.isPlaying)
        {
            music.Play();
            Debug.Log("SoundManager: play " + MUSIC_CLIP + " (loop)");
        }
    }

    void Awake()
    {
        instance = this;
        enable_sound = PlayerPrefs.GetInt("enable_sound", 1) == 1;
        enable_music = PlayerPrefs.GetInt("enable_music", 1) == 1;
        music_source = gameObject.AddComponent<AudioSource>();
        music_source.clip = get_clip(MUSIC_CLIP);
        music_source.loop = true;
        // The music starts with the sound object, as a scene's music source would.
        PlayBackgroundMusic();
    }

    AudioSource get_fx_source(string name)
    {
        AudioSource source;
        if (!fx_sources.TryGetValue(name, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = get_clip(name);
            fx_sources[name] = source;
        }
        return source;
    }

    // There are no sound files: each clip is a second of silence with the name the code asks for.
    AudioClip get_clip(string name)
    {
        AudioClip clip;
        if (!clips.TryGetValue(name, out clip))
        {
            clip = AudioClip.Create(name, 44100, 1, 44100, false);
            clips[name] = clip;
        }
        return clip;
    }
}
