/*
 * Shows the stored per-line bet and the total stake (bet times line count) in two labels, and lets
 * buttons change the bet. Each button handler asks GameData for a new value from the current bet
 * or level, stores it on World.player, then redraws both labels. Level-up and line-count events
 * from Player also trigger a redraw. The subscriptions made in Start are removed in OnDestroy.
 */
using UnityEngine;

public class BetCountManager : MonoBehaviour
{
    public UILabel labelBet;
    public UILabel labelBetTotal;

    void Start()
    {
        SetBetContent();

        Player.onLevelUpdated += OnLevelUp;
        Player.onLinesCountUpdated += OnLinesCountChanged;
    }

    void OnLevelUp(int level)
    {
        // A level-up overwrites the chosen bet and line count with the new level's maximums.
        World.player.set_last_bet(GameData.max_bet(level));
        World.player.set_last_bet_lines(GameData.max_lines(level));

        SetBetContent();
    }

    void OnLinesCountChanged(int count)
    {
        SetBetContent();
    }

    void SetBetContent()
    {
        float bet = World.player.get_last_bet();
        float lines = World.player.get_last_bet_lines();
        // Example: a bet of 0.5 on 20 lines gives a total of 10, shown as "0.5" and "10"; the 0.##
        // format drops trailing zeros and keeps at most two decimals.
        float total = bet * lines;

        if (labelBet != null)
            labelBet.text = string.Format("{0:0.##}", bet);

        if (labelBetTotal != null)
            labelBetTotal.text = string.Format("{0:0.##}", total);
    }

    public void on_button_bet()
    {
        float bet = GameData.next_bet(World.player.get_last_bet(), World.player.get_level());

        World.player.set_last_bet(bet);

        SetBetContent();
    }


    public void on_button_bet_minus()
    {
        float bet = GameData.previous_bet(World.player.get_last_bet(), World.player.get_level());

        World.player.set_last_bet(bet);

        SetBetContent();
    }


    public void on_button_bet_max()
    {
        float bet = GameData.max_bet(World.player.get_level());

        World.player.set_last_bet(bet);

        SetBetContent();
    }


    public void on_button_bet_min()
    {
        float bet = GameData.min_bet(World.player.get_level());

        World.player.set_last_bet(bet);

        SetBetContent();
    }

    void OnDestroy()
    {
        Player.onLevelUpdated -= OnLevelUp;
        Player.onLinesCountUpdated -= OnLinesCountChanged;
    }
}
