using UnityEngine;

/// <summary>
/// Counts the spins played, kept in PlayerPrefs under Player.AD_EVERY_SPIN.
/// </summary>
public class SpinCounter
{
    public static void AddSpin()
    {
        PlayerPrefs.SetInt(Player.AD_EVERY_SPIN, PlayerPrefs.GetInt(Player.AD_EVERY_SPIN, 0) + 1);
        PlayerPrefs.Save();
    }
}
