using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// The prefabs, built in code in their plainest working form. Each prefab is the static method of
/// this class named like it (the boot scene "World", the screen "lobby", each EGameWindow name;
/// the windows, shop, wheels, slot and settings parts live in the other Views.*.cs files). A
/// prefab is built once under an inactive holder, so nothing in it wakes up until it is
/// instantiated.
/// </summary>
public static partial class Views
{
    static GameObject holder = null;
    static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    static Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();

    /// <summary>
    /// Returns the prefab of that name, building it on first use; null when there is none.
    /// </summary>
    public static GameObject Build(string name)
    {
        GameObject prefab;
        if (prefabs.TryGetValue(name, out prefab) && prefab != null)
            return prefab;

        MethodInfo method = typeof(Views).GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (method == null || method.ReturnType != typeof(GameObject))
        {
            Debug.Log("Views: no prefab " + name);
            return null;
        }

        prefab = (GameObject)method.Invoke(null, null);
        prefabs[name] = prefab;
        return prefab;
    }

    #region ------------------------- Builder helpers -------------------------

    static Transform Holder()
    {
        if (holder == null)
        {
            holder = new GameObject("Views");
            holder.SetActive(false);
        }
        return holder.transform;
    }

    static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = Holder();
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    static UILabel Label(GameObject parent, string name, string text)
    {
        UILabel label = Add<UILabel>(parent, name);
        label.text = text;
        return label;
    }

    static UISprite Sprite(GameObject parent, string name, string spriteName)
    {
        UISprite sprite = Add<UISprite>(parent, name);
        sprite.atlas = Atlas("GameAtlas");
        sprite.spriteName = spriteName;
        return sprite;
    }

    /// <summary>
    /// A tap on it calls target's method by name (a private handler works too).
    /// </summary>
    static UIButton Button(GameObject parent, string name, MonoBehaviour target, string method)
    {
        UIButton button = Add<UIButton>(parent, name);
        button.gameObject.AddComponent<BoxCollider>();
        button.onClick.Add(new EventDelegate(target, method));
        return button;
    }

    static UIAtlas Atlas(string name)
    {
        UIAtlas atlas;
        if (atlases.TryGetValue(name, out atlas) && atlas != null)
            return atlas;

        atlas = Add<UIAtlas>(Holder().gameObject, name);
        atlases[name] = atlas;
        return atlas;
    }

    /// <summary>
    /// A window prefab: the root holds the window component, and `window` is the content child
    /// that the show/hide tween scales.
    /// </summary>
    static T Window<T>(string name, out GameObject content) where T : WindowBase
    {
        T window = Prefab(name).AddComponent<T>();
        content = Child(window.gameObject, "window");
        window.window = content.transform;
        return window;
    }

    /// <summary>
    /// Fills a private [SerializeField] field, as the inspector would.
    /// </summary>
    static void SetSerialized(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static Material Blank(string name)
    {
        Material material = new Material(Shader.Find("Unlit/Transparent Colored"));
        material.name = name;
        return material;
    }

    static Texture2D Texture(string name)
    {
        Texture2D texture = new Texture2D(2, 2);
        texture.name = name;
        return texture;
    }

    #endregion

    #region ------------------------- Hooks of the other Views files -------------------------

    static partial void SlotArea(GameObject lobby);
    static partial void BonusButtons(GameObject lobby);
    static partial void BootExtras(GameObject world);

    #endregion

    #region ------------------------- Boot scene and lobby -------------------------

    /// <summary>
    /// The boot scene: ResourcesManager comes first so it is awake before World asks for it.
    /// UI Root / Camera holds the spinner, the "Screens" holder, the "Anchor" of the windows and
    /// the FPS label.
    /// </summary>
    static GameObject World()
    {
        GameObject world = Prefab("World");
        world.AddComponent<ResourcesManager>();
        global::World component = world.AddComponent<global::World>();
        component.languageText = (TextAsset)Resources.Load("localization", typeof(TextAsset));
        component.m_game_font = new Font("GameFont");
        component.m_game_atlas = Atlas("GameAtlas");

        GameObject root = Child(world, "UI Root");
        root.AddComponent<UIRoot>();
        GameObject camera = Child(root, "Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();

        Child(camera, "Screens");
        Child(camera, "Anchor");

        UISprite spinner = Sprite(camera, "Spinner", "spinner");
        spinner.gameObject.AddComponent<UISpinner>();
        component.spinner = spinner.transform;

        UILabel fps = Label(camera, "FPS", string.Empty);
        fps.gameObject.AddComponent<FPSCounter>().label = fps;

        BootExtras(world);
        return world;
    }

    static GameObject lobby()
    {
        GameObject lobby = Prefab("lobby");

        GameObject hud = Child(lobby, "Hud");
        LobbyHudHandler handler = hud.AddComponent<LobbyHudHandler>();
        handler.labelLevel = Label(hud, "Label (level)", string.Empty);
        handler.labelMoneyCount = Label(hud, "Label (coins)", string.Empty);
        handler.expProgress = Add<UISlider>(hud, "Slider (experience)");
        handler.sliderSpatkes = Add<ParticleSystem>(handler.expProgress.gameObject, "Sparkles");
        Button(hud, "Button (buy coins)", handler, "on_button_buy");
        Button(hud, "Button (gems)", handler, "on_button_gems");
        Button(hud, "Button (shop)", handler, "on_button_shop");
        Button(hud, "Button (settings)", handler, "on_button_settings");
        Button(hud, "Button (help)", handler, "on_button_help");

        GameObject bet = Child(lobby, "Bet");
        BetCountManager bets = bet.AddComponent<BetCountManager>();
        bets.labelBet = Label(bet, "Label (bet)", string.Empty);
        bets.labelBetTotal = Label(bet, "Label (bet total)", string.Empty);
        Button(bet, "Button (bet plus)", bets, "on_button_bet");
        Button(bet, "Button (bet minus)", bets, "on_button_bet_minus");
        Button(bet, "Button (bet max)", bets, "on_button_bet_max");
        Button(bet, "Button (bet min)", bets, "on_button_bet_min");

        GameObject strip = Child(lobby, "Other games");
        GameObject games = Child(strip, "Games");
        games.AddComponent<UIScrollView>();
        OtherGamesScroller scroller = games.AddComponent<OtherGamesScroller>();
        Sprite(games, "Game 1", "other_game_1");
        Sprite(games, "Game 2", "other_game_2");
        Button(strip, "Button (games left)", scroller, "moveLeft");
        Button(strip, "Button (games right)", scroller, "moveRight");

        SlotArea(lobby);
        BonusButtons(lobby);
        return lobby;
    }

    #endregion
}
