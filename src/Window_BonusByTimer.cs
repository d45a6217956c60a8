/// <summary>
/// Bonus-by-timer window: Init writes init_params.ToString() into labelBonus, and the window allows
/// the ad banner.
/// </summary>
public class Window_BonusByTimer : WindowBase
{
    public UILabel labelBonus;

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_bonus_by_timer;
    }

    public override void Init(object init_params)
    {
        labelBonus.text = init_params.ToString();
    }

    internal override bool CanShowBanner()
    {
        return true;
    }

    public override void hide()
    {
        base.hide();
    }
}
