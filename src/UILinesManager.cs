/*
 * Shows and hides payline overlays for the slot: every line allowed at the player's level, every
 * won line at once, or won lines one after another in a loop. Init must supply the model and
 * controller before any show or hide call. In the loop, AnimateNextWonLine shows the current won
 * line with this gameObject passed along, and OnEndLineAnimation advances the index and shows the
 * next one. Spins, lost doubles, and line-count or bet changes empty the won list, which ends the
 * loop at its next step.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILinesManager : MonoBehaviour
{
    public Texture winLines;

    List<SpinResult.WonLineInfo> won_lines = new List<SpinResult.WonLineInfo>();
    int current_animationLine;

    SlotModel m_slot;
    UISlotController m_slot_controller;

    void Awake()
    {
        WinDoubleManager.OnDoubleLoseEvent += ResetAnimation;
        UISlotController.OnSpinEvent += ResetAnimation;
        UISlotController.OnSpinEvent += HideAllLines;

        Player.onLinesCountUpdated += OnLinesCountChanged;
        Player.onPlayerBetChanged += OnBetChanged;
    }

    void OnLinesCountChanged(int lines_count)
    {
        ResetAnimation();
    }

    void OnBetChanged(float _old, float _new)
    {
        ResetAnimation();
    }

    public void Init(SlotModel model, UISlotController controller)
    {
        m_slot = model;
        m_slot_controller = controller;

    }

    internal void ResetAnimation()
    {
        won_lines = new List<SpinResult.WonLineInfo>();
    }

    internal void HideAllLines()
    {
        // lines_info is indexed from 1 up to and including the level's maximum line count.
        for (int i = 1; i <= GameData.max_lines(World.player.get_level()); i++)
        {
            m_slot.lines_info[i].HideLine();
        }
    }

    internal void ShowAllLines()
    {
        won_lines = m_slot.GetSpinResult().GetWonLines();
        foreach (SpinResult.WonLineInfo w in won_lines)
        {
            m_slot.lines_info[w.line_id].ShowLine(m_slot_controller, null, null, 30);
        }
    }

    internal void ShowWonLines()
    {
        current_animationLine = 0;
        won_lines = m_slot.GetSpinResult().GetWonLines();

        AnimateNextWonLine();
    }

    internal void ShowCurrentLines(int lines)
    {
        for (int i = 1; i <= GameData.max_lines(World.player.get_level()); i++)
        {
            m_slot.lines_info[i].ShowLine(m_slot_controller, null, null, lines);
        }
    }

    private void AnimateNextWonLine()
    {
        if (won_lines.Count > 0)
        {
            // Wraps to the first line after the last, so with 3 won lines the order runs 0, 1, 2,
            // 0 and so on until the list is emptied.
            if (current_animationLine >= won_lines.Count)
            {
                current_animationLine = 0;
            }

            SoundManager.PlayFX("win_line");

            m_slot.lines_info[won_lines[current_animationLine].line_id].ShowLine(m_slot_controller, won_lines[current_animationLine], this.gameObject, 30);
        }
    }

    void OnEndLineAnimation(UITweener sender)
    {
        current_animationLine++;

        AnimateNextWonLine();
    }

    void OnDestroy()
    {
        WinDoubleManager.OnDoubleLoseEvent -= ResetAnimation;
        UISlotController.OnSpinEvent -= ResetAnimation;
        UISlotController.OnSpinEvent -= HideAllLines;

        Player.onLinesCountUpdated -= OnLinesCountChanged;
        Player.onPlayerBetChanged -= OnBetChanged;
    }


}
