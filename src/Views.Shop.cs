using UnityEngine;

/// <summary>
/// The shop windows: coins and boosters (wnd_add_found), gems (wnd_add_gems) and extra marks
/// (wnd_shop). The rows that the windows clone from their template are named price_20, price_19..
/// by the code, and a tap on such a row is the row's button: in the coin shop it chooses the pack
/// (then "Button (buy pack)" buys it), in the gem shop it buys the pack.
/// </summary>
public static partial class Views
{
    static GameObject wnd_add_found()
    {
        GameObject window;
        Window_BuyCoins wnd = Window<Window_BuyCoins>("wnd_add_found", out window);
        PriceManager prices = GameConfData.Instance.m_priceManager;

        Label(window, "Label (title)", "COINS");
        Button(window, "Button (coins tab)", wnd, "goToCoinsTab");
        Button(window, "Button (boosters tab)", wnd, "goToBoostersTab");
        Button(window, "Button (close coins)", wnd, "hide");

        // The coins tab shows first, above the boosters tab (51, or 53 once that tab is chosen).
        wnd.CoinsTab = Add<UIPanel>(window, "CoinsTab");
        wnd.CoinsTab.depth = 52;
        GameObject coins = wnd.CoinsTab.gameObject;
        wnd.gridCosts = Add<UIGrid>(coins, "Grid (costs)");

        BuyWindowLine line = Add<BuyWindowLine>(wnd.gridCosts.gameObject, "blankLine");
        GameObject row = line.gameObject;
        line.spriteBg = Sprite(row, "Sprite (bg)", "price_bar");
        line.spriteCoin = Sprite(row, "Sprite (coin)", "coin");
        line.labelCoins = Label(row, "Label (coins)", string.Empty);
        line.PercentBg = Sprite(row, "Sprite (percent bg)", "percent_bg");
        line.labelPercent = Label(row, "Label (percent)", string.Empty);
        line.labelTotal = Label(row, "Label (total)", string.Empty);
        line.labelCost = Label(row, "Label (cost)", string.Empty);
        RowButton(row, line, "on_select_purchase");
        wnd.blankLine = row.transform;

        Button(coins, "Button (buy pack)", wnd, "on_button_buy");
        wnd.watchForVideoBtn = Button(coins, "Button (watch video)", wnd, "WatchForCoins");
        Label(wnd.watchForVideoBtn.gameObject, "Label", "WATCH VIDEO FOR COINS");

        wnd.BoostersTab = Add<UIPanel>(window, "BoostersTab");
        wnd.BoostersTab.depth = 51;
        GameObject boosters = wnd.BoostersTab.gameObject;
        wnd.timerViews = new TimerView[3];
        wnd.tripleLevelBtn = Booster(boosters, wnd, "triple level", "tripleLevel", "TRIPLE LEVEL BONUS",
            prices.sufix + prices.price["triple_level_bonus"].cost, ETimer.triple_level_bonus, out wnd.timerViews[0]);
        wnd.doubleEarningsBtn = Booster(boosters, wnd, "double earnings", "doubleEarnings", "DOUBLE EARNINGS",
            prices.sufix + prices.price["double_earnings"].cost, ETimer.double_earnings, out wnd.timerViews[1]);
        wnd.doubleBonusesBtn = Booster(boosters, wnd, "double bonuses", "doubleBonuses", "DOUBLE BONUSES",
            prices.sufix + prices.price["double_bonuses"].cost, ETimer.double_bonuses, out wnd.timerViews[2]);

        WheelBonus(window, out wnd.wheelBonus, out wnd.labelBonusPercent, out wnd.labelBonusType);
        return wnd.gameObject;
    }

    static GameObject wnd_add_gems()
    {
        GameObject window;
        Window_BuyGems wnd = Window<Window_BuyGems>("wnd_add_gems", out window);

        Label(window, "Label (title)", "GEMS");
        Button(window, "Button (close gems)", wnd, "hide");
        wnd.gridCosts = Add<UIGrid>(window, "Grid (costs)");

        BuyGemsWindowLine line = Add<BuyGemsWindowLine>(wnd.gridCosts.gameObject, "blankLine");
        GameObject row = line.gameObject;
        line.spriteBg = Sprite(row, "Sprite (bg)", "win_tab");
        line.spriteCoin = Sprite(row, "Sprite (gem)", "crystal");
        line.labelCoins = Label(row, "Label (gems)", string.Empty);
        line.labelPercent = Label(row, "Label (percent)", string.Empty);
        line.labelTotal = Label(row, "Label (total)", string.Empty);
        line.labelCost = Label(row, "Label (cost)", string.Empty);
        line.buttonBuy = RowButton(row, line, "on_button_buy");
        wnd.blankLine = row.transform;

        WheelBonus(window, out wnd.wheelBonus, out wnd.labelBonusPercent, out wnd.labelBonusType);
        return wnd.gameObject;
    }

    static GameObject wnd_shop()
    {
        GameObject window;
        Window_ExtraShop wnd = Window<Window_ExtraShop>("wnd_shop", out window);
        PriceManager prices = GameConfData.Instance.m_priceManager;

        Label(window, "Label (title)", "EXTRA MARKS");
        Button(window, "Button (close extra shop)", wnd, "hide");

        wnd.labelBonusCount = ExtraMark(window, wnd, "bonus", prices);
        wnd.labelWildCount = ExtraMark(window, wnd, "wild", prices);
        wnd.labelScatterCount = ExtraMark(window, wnd, "scatter", prices);
        return wnd.gameObject;
    }

    /// <summary>
    /// Makes the row itself the button (UIButton and collider on the row's root), so a tap reaches
    /// a cloned row by the name the code gives it.
    /// </summary>
    static UIButton RowButton(GameObject row, MonoBehaviour target, string method)
    {
        UIButton button = row.AddComponent<UIButton>();
        row.AddComponent<BoxCollider>();
        button.onClick.Add(new EventDelegate(target, method));
        return button;
    }

    /// <summary>
    /// A booster's button with its caption and cost, and its timer view. The collider starts off:
    /// the coins tab shows first, and goToBoostersTab enables the boosters that have run out.
    /// </summary>
    static UIButton Booster(GameObject tab, Window_BuyCoins wnd, string name, string method, string caption,
        string cost, ETimer timer, out TimerView timerView)
    {
        UIButton button = Button(tab, "Button (" + name + ")", wnd, method);
        button.GetComponent<BoxCollider>().enabled = false;
        Label(button.gameObject, "Label", caption);
        Label(button.gameObject, "Label (cost)", cost);

        timerView = Add<TimerView>(tab, "Timer (" + name + ")");
        timerView.timer = timer;
        timerView.labelTime = Label(timerView.gameObject, "Label (time left)", string.Empty);
        return button;
    }

    /// <summary>
    /// The banner of the wheel's purchase bonus, hidden until a window with a bonus shows it.
    /// </summary>
    static void WheelBonus(GameObject window, out Transform wheelBonus, out UILabel labelBonusPercent, out UILabel labelBonusType)
    {
        GameObject banner = Child(window, "WheelBonus");
        banner.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
        Sprite(banner, "Sprite (bg)", "wheel_bonus_bg");
        labelBonusType = Label(banner, "Label (bonus type)", "WHEEL BONUS");
        labelBonusPercent = Label(banner, "Label (bonus percent)", string.Empty);
        banner.SetActive(false);
        wheelBonus = banner.transform;
    }

    /// <summary>
    /// One extra mark's count owned, price and buy button ("Button (buy wild)" -> buy_wild).
    /// </summary>
    static UILabel ExtraMark(GameObject window, Window_ExtraShop wnd, string sku, PriceManager prices)
    {
        Price price = prices.price[sku];
        GameObject group = Child(window, "Extra " + sku);
        UILabel labelCount = Label(group, "Label (" + sku + " owned)", string.Empty);
        Label(group, "Label (" + sku + " price)", prices.sufix + price.cost);
        UIButton button = Button(group, "Button (buy " + sku + ")", wnd, "buy_" + sku);
        Label(button.gameObject, "Label", "+" + price.count + " " + sku.ToUpperInvariant());
        return labelCount;
    }
}
