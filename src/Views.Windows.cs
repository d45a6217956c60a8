using UnityEngine;

/// <summary>
/// The windows that come up after a spin: free spins, the card and box bonus games, big and mega
/// win, level up, rate us, out of coins. Each root holds its Window_* component; `window` is the
/// content child that the show/hide tween scales.
/// </summary>
public static partial class Views
{
    /// <summary>
    /// The scatter clones fly to target, each with a copy of the star particles (a prefab of its
    /// own, like an asset the window points at).
    /// </summary>
    static GameObject wnd_free_spin_animation()
    {
        GameObject content;
        Window_FreeSpinAnimation window = Window<Window_FreeSpinAnimation>("wnd_free_spin_animation", out content);

        window.frame_material = Blank("frame_material");
        Add<UITexture>(content, "Texture (frame)").material = window.frame_material;
        Label(content, "Label (free spins)", "FREE SPINS");

        window.star_parcticales = Prefab("star_parcticales");
        window.star_parcticales.AddComponent<ParticleSystem>();

        window.target = Child(window.gameObject, "Target").transform;
        window.target.localPosition = new Vector3(0, 300, 0);
        return window.gameObject;
    }

    /// <summary>
    /// Card faces in the order the guesses check them: 0 red diamond, 1 black leaf, 2 red heart,
    /// 3 black clover.
    /// </summary>
    static GameObject wnd_bonus_game_card()
    {
        GameObject content;
        Window_GameCard window = Window<Window_GameCard>("wnd_bonus_game_card", out content);

        window.clickSound = AudioClip.Create("card_click", 4410, 1, 44100, false);
        window.cardsSprites = new UnityEngine.Sprite[4];
        string[] faces = { "card_diamond", "card_leaf", "card_heart", "card_clover" };
        for (int i = 0; i < faces.Length; i++)
            window.cardsSprites[i] = new UnityEngine.Sprite { name = faces[i] };

        window.cards = new GameObject[5];
        for (int i = 0; i < window.cards.Length; i++)
        {
            GameObject card = Add<Animator>(content, "Card " + (i + 1)).gameObject;
            card.transform.localPosition = new Vector3(-200 + 100 * i, 0, 0);
            // The back draws over the face until the flip raises the face's depth.
            Sprite(card, "Back", "card_back").depth = 2;
            Add<UI2DSprite>(card, "Front").depth = 1;
            window.cards[i] = card;
        }

        window.winAmountLabel = Label(content, "Label (card win)", "0");
        window.x2AmountLabel = Label(content, "Label (card x2)", "0");
        window.x4AmountLabel = Label(content, "Label (card x4)", "0");
        window.betTimesLabel = Label(content, "Label (card bet times)", string.Empty);

        CardButton(content, "Button (red)", window, "OnClickRed");
        CardButton(content, "Button (black)", window, "OnClickBlack");
        CardButton(content, "Button (diamond)", window, "OnClickDiamond");
        CardButton(content, "Button (leaf)", window, "OnClickLeaf");
        CardButton(content, "Button (heart)", window, "OnClickHeart");
        CardButton(content, "Button (clover)", window, "OnClickClover");
        // take_win locks the buttons for good, this one too, so the win is taken once.
        CardButton(content, "Button (take win)", window, "take_win");

        window.starsParticles = Add<ParticleSystem>(content, "Particles (stars)").gameObject;
        window.starsParticles.SetActive(false);
        window.coinsParticles = Add<ParticleSystem>(content, "Particles (coins)").gameObject;
        window.coinsParticles.SetActive(false);
        return window.gameObject;
    }

    static void CardButton(GameObject parent, string name, Window_GameCard window, string method)
    {
        UIButton button = Button(parent, name, window, method);
        Label(button.gameObject, "Label", name.Substring(8, name.Length - 9).ToUpper());
        button.gameObject.AddComponent<UICardsButtonLocker>();
    }

    /// <summary>
    /// A tap on a box goes to BoxItemController.OnClick on the box's own object and collider.
    /// </summary>
    static GameObject wnd_bonus_game_box()
    {
        GameObject content;
        Window_GameBox window = Window<Window_GameBox>("wnd_bonus_game_box", out content);

        window.boxes = new BoxItemController[6];
        for (int i = 0; i < window.boxes.Length; i++)
        {
            BoxItemController box = Add<BoxItemController>(content, "Box " + (i + 1));
            box.transform.localPosition = new Vector3(-250 + 250 * (i % 3), i < 3 ? 120 : -120, 0);
            box.box_collider = box.gameObject.AddComponent<BoxCollider>();
            box.parent_controller = window;

            box.texture_close_box = Add<UITexture>(box.gameObject, "Texture (closed)");
            box.texture_close_box.mainTexture = Texture("game_box_1");
            box.texture_close_box.gameObject.AddComponent<Animation>();
            box.texture_open_box = Add<UITexture>(box.gameObject, "Texture (open)");
            box.texture_open_box.mainTexture = Texture("game_box_2");
            box.texture_open_box.gameObject.AddComponent<Animation>();

            box.wonObject = Child(box.gameObject, "Prize").transform;
            Label(box.wonObject.gameObject, "Label (prize " + (i + 1) + ")", string.Empty);
            Sprite(box.wonObject.gameObject, "Coin", "coin _icon");
            window.boxes[i] = box;
        }
        return window.gameObject;
    }

    static GameObject wnd_big_win()
    {
        GameObject content;
        Window_WinBigWin window = Window<Window_WinBigWin>("wnd_big_win", out content);
        window.bigWinText = WinText(content, "big win", "BIG WIN");
        window.myAnim = WinAnimation(content, "big_win");
        WinParticles(window.gameObject, false);
        return window.gameObject;
    }

    static GameObject wnd_mega_win()
    {
        GameObject content;
        Window_WinMegaWin window = Window<Window_WinMegaWin>("wnd_mega_win", out content);
        window.megaWinText = WinText(content, "mega win", "MEGA WIN");
        window.myAnim = WinAnimation(content, "mega_win");
        WinParticles(window.gameObject, true);
        return window.gameObject;
    }

    /// <summary>The caption and its sprite, hidden until the window has been up 3 s.</summary>
    static GameObject[] WinText(GameObject content, string name, string text)
    {
        GameObject[] objects = { Label(content, "Label (" + name + ")", text).gameObject, Sprite(content, "Sprite (" + name + ")", name.Replace(' ', '_')).gameObject };
        foreach (GameObject go in objects)
            go.SetActive(false);
        return objects;
    }

    static Animation WinAnimation(GameObject content, string clip)
    {
        Animation animation = content.AddComponent<Animation>();
        animation.clip = new AnimationClip { name = clip, length = 2f };
        return animation;
    }

    /// <summary>
    /// Straight under the window root, where Destroy looks for the window; the mega win's mesh
    /// particles stay longer.
    /// </summary>
    static void WinParticles(GameObject root, bool mesh)
    {
        GameObject coins = Add<ParticleSystem>(root, "Particles (coins)").gameObject;
        coins.AddComponent<Destroy>();
        if (mesh)
            coins.GetComponent<ParticleSystemRenderer>().renderMode = ParticleSystemRenderMode.Mesh;

        Add<ParticleSystem>(root, "Particles (sparks)").gameObject.AddComponent<DestroyAdative>();
    }

    static GameObject wnd_level_up()
    {
        GameObject content;
        Window_LevelUp window = Window<Window_LevelUp>("wnd_level_up", out content);
        window.labelsLevel = new UILabel[] { Label(content, "Label (new level)", string.Empty) };
        // The text is three numbers, one a line; the captions say what they are.
        Label(content, "Label (level up captions)", "MAX LINES\nMAX BET\nTIMED BONUS");
        window.labelText = Label(content, "Label (level up text)", string.Empty);
        window.labelsBonus = new UILabel[] { Label(content, "Label (level up bonus)", string.Empty) };
        return window.gameObject;
    }

    static GameObject wnd_rate_us()
    {
        GameObject content;
        Window_RateUs window = Window<Window_RateUs>("wnd_rate_us", out content);
        Label(content, "Label (rate us)", "RATE US");
        Button(content, "Button (rate)", window, "on_rate");
        Button(content, "Button (close rate us)", window, "hide");
        return window.gameObject;
    }

    /// <summary>The video button is switched by the window's Start from the ad service.</summary>
    static GameObject wnd_out_of_coins()
    {
        GameObject content;
        Window_OutOfCoins window = Window<Window_OutOfCoins>("wnd_out_of_coins", out content);
        Label(content, "Label (out of coins)", "OUT OF COINS");
        Button(content, "Button (out of coins buy)", window, "OpenBuyCoins");
        window.watchForVideoBtn = Button(content, "Button (watch video)", window, "WatchForCoins");
        Button(content, "Button (close out of coins)", window, "hide");
        return window.gameObject;
    }
}
