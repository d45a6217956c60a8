/// <summary>
/// Every pop-up window; the prefab of each has the same name. The order is the queue's priority:
/// lower values show first.
/// </summary>
public enum EGameWindow
{
    wnd_invalid = -1,
    wnd_free_spin_animation,
    wnd_bonus_game,
    wnd_bonus_game_card,
    wnd_bonus_game_box,
    wnd_big_win,
    wnd_mega_win,
    wnd_level_up,
    wnd_rate_us,
    wnd_extra_marks_present,
    wnd_bonus_by_timer,
    wnd_wheel,
    wnd_wheel_fortune,
    wnd_win_wheel_fortune,
    wnd_out_of_coins,
    wnd_add_found,
    wnd_add_gems,
    wnd_shop,
    wnd_settings,
    wnd_help
}
