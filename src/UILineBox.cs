using UnityEngine;

/// <summary>
/// A column of line numbers beside the reels, from first_line on; only the numbers of the lines
/// that the player's level unlocks (GameData.max_lines) show.
/// </summary>
public class UILineBox : MonoBehaviour
{
    public int first_line = 1;
    public UILabel[] labels;

    void Start()
    {
        UpdateUnlockLines();
    }

    public void UpdateUnlockLines()
    {
        int max_lines = GameData.max_lines(World.player.get_level());

        for (int i = 0; i < labels.Length; i++)
            labels[i].gameObject.SetActive(first_line + i <= max_lines);
    }
}
