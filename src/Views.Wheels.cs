/*
 * Builds the lobby's timed-bonus and prize-wheel buttons and four window prefabs: the timed bonus
 * window, the money wheel, the prize wheel and its result window. Each window starts from Window,
 * which puts the Window_* component on the root and returns the content child that the parts hang
 * under. BonusButtons runs from lobby through its partial hook. Build finds the window methods by
 * their names through reflection, so those names must stay as they are.
 */
using UnityEngine;

/// <summary>
/// The timed bonus and the two wheels: the lobby's bonus and prize-wheel buttons, the bonus
/// window, the money wheel (wnd_wheel), the prize wheel (wnd_wheel_fortune) and its result window.
/// </summary>
public static partial class Views
{
    /// <summary>
    /// Without this body the partial call in lobby would compile to nothing and the lobby would get
    /// no bonus or wheel buttons.
    /// </summary>
    static partial void BonusButtons(GameObject lobby)
    {
        BonusByTimerButton bonus = Add<BonusByTimerButton>(lobby, "Button (timed bonus)");
        bonus.buttonCollider = bonus.gameObject.AddComponent<BoxCollider>();
        bonus.labelTime = Label(bonus.gameObject, "Label (timed bonus)", string.Empty);

        WheelOfFortuneButton wheel = Add<WheelOfFortuneButton>(lobby, "Button (wheel of fortune)");
        wheel.button = wheel.gameObject.AddComponent<UIButton>();
        wheel._collider = wheel.gameObject.AddComponent<BoxCollider>();
    }

    static GameObject wnd_bonus_by_timer()
    {
        GameObject content;
        Window_BonusByTimer wnd = Window<Window_BonusByTimer>("wnd_bonus_by_timer", out content);
        wnd.labelBonus = Label(content, "Label (timed bonus coins)", string.Empty);
        // The button calls the window's hide method by name through its EventDelegate.
        Button(content, "Button (close timed bonus)", wnd, "hide");
        return wnd.gameObject;
    }

    /// <summary>
    /// The money wheel: twelve sector labels on the turning wheel; the spin button hands itself to
    /// speenWheel as its click's bound parameter.
    /// </summary>
    static GameObject wnd_wheel()
    {
        GameObject content;
        Window_Wheel wnd = Window<Window_Wheel>("wnd_wheel", out content);

        // The sector labels hang under this child, so they turn with the wheel. Their names count
        // from 1, while the array index starts at 0.
        wnd.spiningWheel = Child(content, "Money wheel");
        wnd.wheelNumbers = new UILabel[12];
        for (int i = 0; i < wnd.wheelNumbers.Length; i++)
            wnd.wheelNumbers[i] = Label(wnd.spiningWheel, "Label (wheel number " + (i + 1) + ")", string.Empty);

        wnd.winLabel = Label(content, "Label (wheel win)", "0");
        wnd.arrowCollider = Add<BoxCollider2D>(content, "Arrow");
        wnd.particles = Add<ParticleSystem>(content, "Particles (wheel win)").gameObject;
        // The win particles start switched off.
        wnd.particles.SetActive(false);

        UIButton spin = Button(content, "Button (spin wheel)", wnd, "speenWheel");
        // Button gives a new button exactly one delegate, so index 0 is that delegate. Setting its
        // parameter makes speenWheel receive this button.
        spin.onClick[0].parameter = spin;
        return wnd.gameObject;
    }

    /// <summary>
    /// The prize wheel. WheelWinManager's labels go in the order its Awake maps them: crystals,
    /// treasury, magic box, wild, bonus, scatter.
    /// </summary>
    static GameObject wnd_wheel_fortune()
    {
        GameObject content;
        Window_WheelOfFortune wnd = Window<Window_WheelOfFortune>("wnd_wheel_fortune", out content);
        // The shadow sits on the root rather than on content, so the show/hide tween that scales
        // content leaves it unscaled.
        wnd.backgound_shadow = Sprite(wnd.gameObject, "Shadow (wheel of fortune)", "shadow");

        GUIWheelOfFortuneHandler handler = Add<GUIWheelOfFortuneHandler>(content, "Wheel of fortune");
        handler.window = wnd;

        GameObject wheel = Child(handler.gameObject, "Prize wheel");
        wheel.AddComponent<BoxCollider>();
        handler.wheel = wheel.transform;
        handler.wheelHandler = wheel.AddComponent<FortuneWheelHandler>();

        WheelWinManager prizes = wheel.AddComponent<WheelWinManager>();
        // These follow the same order as the six values of the WheelWin enum.
        string[] names = { "crystals", "treasury", "magic box", "wild", "bonus", "scatter" };
        UILabel[] labels = new UILabel[names.Length];
        for (int i = 0; i < names.Length; i++)
            labels[i] = Label(wheel, "Label (prize " + names[i] + ")", string.Empty);
        // SetSerialized looks these private fields up by their exact names. If GetField finds no
        // field it returns null, and the SetValue call then throws.
        SetSerialized(prizes, "m_WinLbls", labels);
        SetSerialized(prizes, "m_WBS", Add<UITexture>(wheel, "Texture (extra pack)"));
        SetSerialized(handler, "m_WinMngr", prizes);

        handler.buttonPush = Button(content, "Button (push wheel)", handler, "WheelGo").gameObject;
        return wnd.gameObject;
    }

    static GameObject wnd_win_wheel_fortune()
    {
        GameObject content;
        Window_WheelOfFortuneResult wnd = Window<Window_WheelOfFortuneResult>("wnd_win_wheel_fortune", out content);

        wnd.labelWinDescription = Label(content, "Label (prize won)", string.Empty);
        wnd.spriteWin = Sprite(content, "Sprite (prize won)", string.Empty);
        wnd.textureWin = Add<UITexture>(content, "Texture (prize won)");
        // Atlas caches each atlas by name, so repeated calls share a single atlas.
        wnd.crystal = Blank("wheel_crystal");
        wnd.gift = Blank("wheel_gift");
        wnd.gold = Blank("wheel_gold");
        wnd.bonus_anim = Atlas("bonus_anim");
        wnd.wild_anim = Atlas("wild_anim");
        wnd.scatt_anim = Atlas("scatt_anim");

        Button(content, "Button (prize ok)", wnd, "on_button_ok");
        Button(content, "Button (prize again)", wnd, "wheel_again");
        return wnd.gameObject;
    }
}
