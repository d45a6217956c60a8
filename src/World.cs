/*
 * Bootstraps the game from a scene component. Awake fixes landscape rotation, loads the config,
 * shows a spinner and starts player init. When the player is ready, resources load; once loaded,
 * the price manager is created, the spinner hides, the lobby opens, timers start, and the billing,
 * billing-event and ads objects are created. Static accessors go through instance, so they work
 * only after Awake. It also maps Escape to back and stores flags in PlayerPrefs.
 */
using UnityEngine;
using System;
public class World : MonoBehaviour
{

    public static World instance = null;

    public static Player player;
    public bool debug = false;
    static bool card = false;

    private PriceManager m_priceManager;
    public static PriceManager priceManager
    {
        // Null until resources finish loading, because m_priceManager is created only in
        // OnResLodaded.
        get { return instance.m_priceManager; }
    }
    public Font m_game_font;
    public static Font GameFont { get { return instance.m_game_font; } }

    public UIAtlas m_game_atlas;
    public static UIAtlas GameAtlas { get { return instance.m_game_atlas; } }

    public Transform spinner;

    private void Awake()
    {   
        InitLandscapeSupport();
        // Touching Instance loads the config file here, before anything reads its fields.
        PriceManager configPriceManager = GameConfData.Instance.m_priceManager;
        // Copied before any billing code logs, so Utils.debug follows the inspector toggle.
        Utils.debug = debug;
        // instance must be set before ShowSpinner, which reads it.
        instance = this;
        ShowSpinner();

        player = new PlayerMobile();
        // Startup continues in OnPlayerInited and then in OnResLodaded.
        player.init(OnPlayerInited);
    }

    private void Update()
    {
        // The phone's back key reaches the engine as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
            WindowManager.press_back();
    }

    public void Printf(string s)
    {
        print(s);
    }

    public static void SetBool(string name, bool value)
    {
        // Stored as 1 or 0; GetBool treats a missing key as false.
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }

    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name, 0) == 1;
    }

    private void OnPlayerInited(object sender, System.EventArgs e)
    {
        ResourcesManager.OnResourcesLoaded += OnResLodaded;
        ResourcesManager.instance.StartLoad();
    }

    private void OnResLodaded()
    {
        m_priceManager = new PriceManager();
        HideSpinner();
        ScreenManager.load_screen(EScreen.lobby);
        TimerManager.StartTimers(gameObject);
        InitComponents();
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            // The rotation lock can change while the app is paused, so the settings are reapplied
            // on resume.
            InitLandscapeSupport();
        }
    }

    void InitLandscapeSupport()
    {
        // Right landscape is allowed only when AllowAutorotation returns true; portrait is always
        // off.
        bool isLandscapeReverseRotationAllowed = AndroidRotationLockUtil.AllowAutorotation();

        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = isLandscapeReverseRotationAllowed;
    }

    private void InitComponents()
    {
        // -1 is SleepTimeout.NeverSleep, which keeps the screen on.
        Screen.sleepTimeout = -1;
        // Each object is looked up by name so a repeat call adds no duplicate, and
        // DontDestroyOnLoad keeps it across scene loads.
        if (GameObject.Find("OpenIAB") == null)
        {
            GameObject openIAB = new GameObject("OpenIAB");
            openIAB.AddComponent<OpenIABSlots>();
            DontDestroyOnLoad(openIAB);
        }

        if (GameObject.Find("OpenIABEventManager") == null)
        {
            GameObject eventManager = new GameObject("OpenIABEventManager");
            eventManager.AddComponent<OpenIABEventManager>();
            DontDestroyOnLoad(eventManager);
        }

        if (GameObject.Find("AdsManager") == null)
        {
            GameObject adsManager = new GameObject("AdsManager");
            adsManager.AddComponent<AdsManager>();
            DontDestroyOnLoad(adsManager);
        }

        Localization.Load(languageText);
    }

    public static EGameWindow GetRandomGame()
    {
        card = !card;
        // Alternates between games: the first call returns the card game, the next the box game,
        // and so on.
        if (card) return EGameWindow.wnd_bonus_game_card;
        else return EGameWindow.wnd_bonus_game_box;
    }

    /// показать иконку Success
    public static void ShowSpinner()
    {
        instance.spinner.gameObject.SetActive(true);
    }

    /// спрятать иконку Success
    public static void HideSpinner()
    {
        instance.spinner.gameObject.SetActive(false);
    }


    public string current_config_name = "default";

    public TextAsset languageText;

    bool appLovinInited = false;
}
