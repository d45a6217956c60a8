using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the four timers (the next timed bonus and the three boosts) going from the expiry times
/// the player stores. TimerStart re-reads one expiry; StartTimers puts this behaviour on the World
/// object, which ticks every timer and reports each new whole second left until it runs out.
/// </summary>
public class TimerManager : MonoBehaviour
{
    public delegate void EventTimer(ETimer timer, TimeSpan timeLeft);

    /// <summary>
    /// Raised when a timer's whole seconds left change, last with zero when it runs out.
    /// </summary>
    public static event EventTimer onTimerTick;

    static Dictionary<ETimer, DateTime> expireTimes = new Dictionary<ETimer, DateTime>();

    Dictionary<ETimer, long> reportedSeconds = new Dictionary<ETimer, long>();

    public static void StartTimers(GameObject owner)
    {
        foreach (ETimer timer in Enum.GetValues(typeof(ETimer)))
        {
            TimerStart(timer);
        }

        owner.AddComponent<TimerManager>();
    }

    /// <summary>
    /// World.player is set before its init runs, so the calls from init find it. Without a player
    /// there is nothing to read yet; StartTimers reads every timer later.
    /// </summary>
    public static void TimerStart(ETimer timer)
    {
        Player player = World.player;
        if (player == null)
        {
            return;
        }

        switch (timer)
        {
            case ETimer.bonus:
                expireTimes[timer] = player.get_next_bonus_time();
                break;
            case ETimer.triple_level_bonus:
                expireTimes[timer] = player.get_next_triple_level_bonus_time();
                break;
            case ETimer.double_earnings:
                expireTimes[timer] = player.get_next_double_earnings_time();
                break;
            case ETimer.double_bonuses:
                expireTimes[timer] = player.get_next_double_bonuses_time();
                break;
        }
    }

    /// <summary>
    /// Zero once the timer has run out, or if it was never started.
    /// </summary>
    public static TimeSpan TimeLeft(ETimer timer)
    {
        DateTime expire;
        if (!expireTimes.TryGetValue(timer, out expire))
        {
            return TimeSpan.Zero;
        }

        TimeSpan left = expire - DateTime.Now;
        return left > TimeSpan.Zero ? left : TimeSpan.Zero;
    }

    void Update()
    {
        foreach (ETimer timer in Enum.GetValues(typeof(ETimer)))
        {
            TimeSpan left = TimeLeft(timer);
            long seconds = (long)Math.Ceiling(left.TotalSeconds);
            long reported;
            if (reportedSeconds.TryGetValue(timer, out reported) && reported == seconds)
            {
                continue;
            }

            reportedSeconds[timer] = seconds;
            if (onTimerTick != null)
            {
                onTimerTick(timer, left);
            }
        }
    }
}
