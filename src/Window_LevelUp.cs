/*
 * Shows and pays the level-up reward. Start fills the labels with the new level, that level's line
 * and bet limits and the bonus coins, and OnWindowShow credits the coins and closes the window
 * after ten seconds.
 */
using UnityEngine;
using System.Collections;

public class Window_LevelUp : WindowBase {

    public UILabel[] labelsLevel;
    public UILabel  labelText;
    public UILabel[] labelsBonus;

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_level_up;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }

    void Start()
    {

        int level = World.player.get_level();
        // The placeholders are replaced one by one with max lines, max bet and bonus coins, giving
        // three lines of text.
        string tekstbonus = "&max_lines\n&max_bet\n&spetial_bonus";
        tekstbonus = tekstbonus.Replace("&max_lines", GameData.max_lines(level).ToString());
        tekstbonus = tekstbonus.Replace("&max_bet",  GameData.max_bet(level).ToString());
        tekstbonus = tekstbonus.Replace("&spetial_bonus", World.player.get_bonus_coins().ToString());

        if (labelsLevel != null)
        {
            foreach (UILabel label in labelsLevel)
            {
                label.text = level.ToString();
            }
        }

        if (labelText != null)
        {
            labelText.text = tekstbonus;
        }

        if (labelsBonus != null)
        {
            foreach (UILabel label in labelsBonus)
            {
                // Shows three times levelup_bonus while the triple bonus has not expired and the
                // plain amount after it has, matching what OnWindowShow credits.
                label.text = "+" + (World.player.get_if_triple_level_bonus_expire() ? GameData.levelup_bonus(level).ToString() : (GameData.levelup_bonus(level) * 3).ToString()) + " " + Localization.Get("lbl_coins");
            }
        }

	}

    public override void OnWindowShow()
    {
        base.OnWindowShow();
        int level = World.player.get_level();
        float bonus = World.player.get_if_triple_level_bonus_expire() ? GameData.levelup_bonus(level) : GameData.levelup_bonus(level) * 3;
        World.player.update_monets(bonus);
        StartCoroutine(hiheWithDelay(10));
    }

    private IEnumerator hiheWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        hide();
    }
}
