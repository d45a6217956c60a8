using System;
using UnityEngine;

/// <summary>
/// The lobby's timed-bonus button. It counts down to the player's next bonus time and can be
/// tapped only once that is due. A tap collects: every third collect opens the money wheel, the
/// others pay the bonus coins (doubled while double bonuses run) and show them. Each collect
/// restarts the timer.
/// </summary>
public class BonusByTimerButton : MonoBehaviour
{
    /// <summary>
    /// Which collect of the current round of three comes next (1 to 3; missing reads as 1). At 3
    /// the next bonus is the money wheel, as NotificationUtils reads it.
    /// </summary>
    const string KEY_BONUS_COUNTER = "BONUS COUNTER";

    public static BonusByTimerButton instance;

    public UILabel labelTime;
    public BoxCollider buttonCollider;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        TimerManager.onTimerTick += OnTimerTick;
        OnTimerTick(ETimer.bonus, TimerManager.TimeLeft(ETimer.bonus));
    }

    void OnDestroy()
    {
        TimerManager.onTimerTick -= OnTimerTick;
        if (instance == this)
        {
            instance = null;
        }
    }

    void OnTimerTick(ETimer timer, TimeSpan timeLeft)
    {
        if (timer != ETimer.bonus)
        {
            return;
        }

        bool due = timeLeft <= TimeSpan.Zero;
        buttonCollider.enabled = due;

        if (due)
        {
            labelTime.text = Localization.Get("lbl_collect");
        }
        else
        {
            // Rounded up, so a fresh timer reads 03:00:00 and the last second reads 00:00:01.
            TimeSpan shown = TimeSpan.FromSeconds(Math.Ceiling(timeLeft.TotalSeconds));
            labelTime.text = string.Format("{0:00}:{1:00}:{2:00}", (int)shown.TotalHours, shown.Minutes, shown.Seconds);
        }
    }

    void OnClick()
    {
        int counter = Math.Max(1, PlayerPrefs.GetInt(KEY_BONUS_COUNTER, 0));
        PlayerPrefs.SetInt(KEY_BONUS_COUNTER, counter == 3 ? 1 : counter + 1);
        // Saves the counter too, and restarts the timer, which disables the button on its tick.
        World.player.reset_next_bonus_time();

        if (counter == 3)
        {
            WindowManager.show_window(EGameWindow.wnd_wheel);
        }
        else
        {
            float coins = World.player.get_bonus_coins();
            showBonus(false, (int)(World.player.get_if_double_bonuses_expire() ? coins : coins * 2));
        }
    }

    /// <summary>
    /// Pays a collected bonus. The money wheel hands its win back with fromWheel set; it has shown
    /// the amount itself, so only the coin bonus opens the bonus window.
    /// </summary>
    public void showBonus(bool fromWheel, int amount)
    {
        World.player.update_monets(amount);

        if (!fromWheel)
        {
            WindowManager.show_window(EGameWindow.wnd_bonus_by_timer, amount);
        }
    }
}
