/*
 * Runs a slot spin round and reports its stages through static events. Spin checks the stake
 * against the player's coins, charges it unless a free spin is pending, starts the model and
 * raises OnSpinEvent. When the UIBaraban with the last index stops, OnAllBarabansStop scores the
 * result, applies the multipliers, pays out and queues windows. It then shows win lines or
 * schedules the next auto spin. The static isPlaying flag blocks a new Spin until that handler
 * clears it.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UISlotController : MonoBehaviour
{
    public delegate void Event();
    public delegate void EventGameMark(EExtraMarkType markFound, int count);
    public delegate void EventWin(WinInfo winInfo);

    public static event Event OnSpinEvent;
    public static event Event OnSpinCancelEvent;
    public static event Event OnStopEvent;
    public static event Event AnimateBonusEvent;
    public static event Event AnimateScatterEvent;
    public static event Event OnCanStopEvent;
    public static event EventWin OnWinEvent;
    public static event EventGameMark OnGameMarkFound;

    /// <summary>
    /// Filled from GameConfData in OnStart; CheckBigMegaWin picks a random entry from it, so it
    /// must be non-empty when a feedback-level win occurs.
    /// </summary>
    public static string[] feedbackClipNames;

    public TextMeshPro feedbackLabel;
    public UIBaraban[] barabans;
    public UIAtlas InterfaceAtlas;
    public UIAtlas marksAtlas;
    public UIAtlas bonusAtlas;
    public UIAtlas scatAtlas;
    public UIAtlas wildAtlas;
    public UILinesManager m_lines_manager;
    public UILineBox lineBoxRight;
    public UILineBox lineBoxLeft;
    /// <summary>
    /// Static, so it is shared by every instance; OnDestroy clears it so that a later instance can
    /// spin.
    /// </summary>
    public static bool isPlaying;

    
    SlotModel m_slot;
    Player m_player;
    bool auto_spin_mode;
	internal bool last_spin_is_free;

	string feedbackName;
    int handleFeedbackCount;



    public class WinInfo
    {
        public float coins;
        public bool auto_spin_mode;
    }

    public static UISlotController instance = null;
    void Awake()
    {
        instance = this;
        m_player = World.player;
    }

    public void OnStart()
    {
        feedbackClipNames = GameConfData.Instance.m_FeedbacksArray;

        m_slot = new SlotModel();
        m_slot.InitAtlases(OnInitedSlotModel);
      
		m_lines_manager.Init(m_slot, this);

        m_player.set_free_spins_count(m_player.get_free_spins_count(), true);
        // Applies the extra bonus, wild and scatter marks the player still holds to the new model.
        m_slot.checkExtra(EExtraMarkType.bonus, m_player.get_extra_bonus_count());
        m_slot.checkExtra(EExtraMarkType.wild, m_player.get_extra_wild_count());
        m_slot.checkExtra(EExtraMarkType.scatter, m_player.get_extra_scatter_count());

        Player.onFreeSpinCountChanged += OnFreespinsCountChanged;
        Player.onExtraMarksCountChanged += OnExtraMarkCountChanged;
        Player.onLinesCountUpdated += OnLinesCountChanged;

        UIBaraban.OnBarababanStop += OnBarababanStop;
    }

    void OnFreespinsCountChanged(int count, bool start)
    {
        SoundManager.PlayBackgroundMusic();
    }

    void OnLinesCountChanged(int lines_count)
    {
        m_lines_manager.ShowCurrentLines(lines_count);
    }

    void OnExtraMarkCountChanged(EExtraMarkType markType, int count)
    {
        m_slot.checkExtra(markType, count);
    }

    void OnInitedSlotModel()
    {
        m_slot.GenerateBarabans(this);
    }

    internal void Spin()
    {
        // These two steps run before the isPlaying guard, so they also happen when Spin is called
        // during a spin.
        m_lines_manager.ResetAnimation();
        auto_spin_mode = UISpinButton.AutoMode;

        if (isPlaying) return;

        bool is_free = m_player.get_free_spins_count() > 0;

        // The stake is the bet per line times the lines, so 0.5 on 20 lines costs 10. Without
        // enough coins and no free spin, auto mode is switched off, OnSpinCancelEvent fires and
        // the out-of-coins window opens.
        float spin_pot = m_player.get_last_bet() * m_player.get_last_bet_lines();

        if (spin_pot > m_player.get_monets() && !is_free)
        {
            SetAutoSpinMode(false);

            if (OnSpinCancelEvent != null) OnSpinCancelEvent();

            WindowManager.show_window(EGameWindow.wnd_out_of_coins, null, null);

            return;
        }

        SoundManager.PlayFX("Spin Button");

        isPlaying = true;

        if (!is_free)
        {
            m_player.update_monets(-spin_pot);
        }

        // Experience and total bets grow by the full stake even on a free spin, where no coins are
        // taken.
        m_player.update_experience(spin_pot);
        m_player.update_total_bets(spin_pot);

        m_slot.Spin(m_player.get_last_bet(), m_player.get_last_bet_lines(), barabans, is_free? 0.2f : 1.0f);

        if (OnSpinEvent != null) OnSpinEvent();

        StartCoroutine(RunStopEvent());
    }

    /// <summary>
    /// OnCanStopEvent fires 0.2 s after the spin starts.
    /// </summary>
    IEnumerator RunStopEvent()
    {
        yield return new WaitForSeconds(0.2f);

        if (OnCanStopEvent != null) OnCanStopEvent();
    }

    void OnBarababanStop(UIBaraban baraban)
    {
        // Completion is tied to the UIBaraban whose id equals the last array index; stops of the
        // others are ignored here.
        if (baraban.id == barabans.Length - 1)
            OnAllBarabansStop();
    }

    internal void Stop()
    {
        if (isPlaying)
        {
            m_slot.Stop(barabans);

            SoundManager.PlayFX("stop_button");
        }
    }

    void OnAllBarabansStop()
    {
		// Read before CheckFreeSpins spends a free spin, so it tells whether the finished spin
		// itself was free.
		last_spin_is_free = m_player.get_free_spins_count() > 0;
		SoundManager.StopLongFX();

        auto_spin_mode = UISpinButton.AutoMode;

		float win_sum = m_slot.GetSpinResult().CalculateWonResult();

        // Multipliers apply in order: a free spin triples the win, then a positive boost counter
        // multiplies it and resets to 0. Example: a raw win of 10 on a free spin with a boost of 2
        // credits 60.
        win_sum = CheckFreeSpins(win_sum);

		if (win_sum > 0)
		{
			win_sum = CheckBoostCounter(win_sum);
			m_player.update_monets(win_sum);
			m_player.update_total_wins(win_sum);
		}

		// Extra marks expire before new ones are checked. The windows these checks queue decide,
		// below, whether win lines and auto spins wait for those windows.
		CheckExtraMarksExpire();
		CheckExtraMarksFound();
		CheckBigMegaWin(win_sum);
		CheckExperience();

		// Cleared before any auto spin is scheduled, because Spin returns early while it is set.
		isPlaying = false;

		if (win_sum == 0)
		{
			if (auto_spin_mode)
			{
				// A follow-up auto spin is scheduled only when no windows are queued; otherwise
				// OnCloseWindowList restarts spinning once the queue has been shown.
				if (WindowManager.WindowsCountInList == 0)
					StartCoroutine("wait_for_second", 0.8f);

				SoundManager.PlayFX("cut_4_nojny");
			}
		}
		else
		{
			SoundManager.PlayFX("cash");

			if (auto_spin_mode)
			{
				m_lines_manager.ShowAllLines();

				StartCoroutine("wait_and_hide_win_lines", 0.5f);

				if (WindowManager.WindowsCountInList == 0)
					StartCoroutine("wait_for_second", 1f);
			}
			else
			{
				// Outside auto mode, the won lines loop one by one until the next spin or reset.
				m_lines_manager.ShowWonLines();
			}
		}

		if (WindowManager.WindowsCountInList > 0)
        {
            SoundManager.StopFX(feedbackName);
            WindowManager.show_windows_list(OnCloseWindowList);
        }

		if (OnStopEvent != null) OnStopEvent();
		if (OnWinEvent != null)
		{
			WinInfo info = new WinInfo();
			info.auto_spin_mode = auto_spin_mode;
			info.coins = win_sum;
			OnWinEvent(info);
		}

        SoundManager.StopFX("bonus_rotation");

        SpinCounter.AddSpin();
    }

    private void OnCloseWindowList()
    {
        if (UISpinButton.AutoMode)
            Spin();
    }

    /// <summary>
    /// Each extra mark type with a positive count loses one per finished spin.
    /// </summary>
    void CheckExtraMarksExpire()
    {
        if (m_player.get_extra_bonus_count() > 0)
            m_player.update_extra_bonus_count(-1);

        if (m_player.get_extra_wild_count() > 0)
            m_player.update_extra_wild_count(-1);

        if (m_player.get_extra_scatter_count() > 0)
            m_player.update_extra_scatter_count(-1);
    }

    void CheckExtraMarksFound()
    {
        Dictionary<EExtraMarkType, int> marks = m_slot.GetSpinResult().CheckExtraMark();

        // Scatter and bonus counts can open windows, mark and wild are ignored, and any other type
        // is forwarded through OnGameMarkFound.
        foreach (KeyValuePair<EExtraMarkType, int> item in marks)
        {
            switch (item.Key)
            {
                case EExtraMarkType.mark:

                    break;
                case EExtraMarkType.wild:
                    break;
                case EExtraMarkType.scatter:
                    CheckScatters(item.Value);
                    break;
                case EExtraMarkType.bonus:
                    CheckBonus(item.Value);
                    break;
                default:
                    if (OnGameMarkFound != null) OnGameMarkFound(item.Key, item.Value);
                    break;
            }
        }
    }

    /// <summary>
    /// Consumes one free spin per finished spin while any remain, and triples the score on that
    /// spin.
    /// </summary>
    float CheckFreeSpins(float score)
    {
        if (m_player.get_free_spins_count() > 0)
        {
            score *= 3;
            m_player.set_free_spins_count(m_player.get_free_spins_count() - 1, false);
        }

        return score;
    }

	/// <summary>
	/// The boost counter is used once: a positive value multiplies the win and is then reset to 0,
	/// so a boost of 1 leaves the win unchanged but is still spent.
	/// </summary>
	float CheckBoostCounter (float score)
	{
		if (m_player.get_boost_counter () > 0)
		{
			score *= m_player.get_boost_counter();
			m_player.set_boost_counter(0);
		}

		return score;
	}

    void CheckScatters(int scatter_count)
    {
        // Three or more scatters queue the free-spin animation window with the scatter sprites.
        if (scatter_count >= 3)
        {
            WindowManager.add_window_to_show_list(EGameWindow.wnd_free_spin_animation, m_slot.GetSpinResult().GetMarksByType(EExtraMarkType.scatter, this), null);
            if (AnimateScatterEvent != null) AnimateScatterEvent();
        }
    }

    void CheckBonus(int bonus_count)
    {
        if (bonus_count >= 3)
        {
            // Three or more bonus marks queue a randomly chosen game window; if it is
            // wnd_bonus_game, auto mode is switched off first.
            EGameWindow gameType = World.GetRandomGame();

            if (gameType == EGameWindow.wnd_bonus_game)
                SetAutoSpinMode(false);

            WindowManager.add_window_to_show_list(gameType, m_slot.GetSpinResult().GetMarksByType(EExtraMarkType.bonus, this), null);
            if (AnimateBonusEvent != null) AnimateBonusEvent();
        }
    }

    void CheckBigMegaWin(float win_sum)
    {
        if (win_sum == 0) return;

        float spin_pot = m_player.get_last_bet() * m_player.get_last_bet_lines();

        // The win-to-stake ratio is checked against the model's mega, big and feedback thresholds
        // in that order, and only the first match acts. Example: a stake of 10 and a win of 250
        // give a ratio of 25.
        if ((win_sum / spin_pot) >= m_slot.megawin)
        {
            WindowManager.add_window_to_show_list(EGameWindow.wnd_mega_win, null, null);
        }
        else if ((win_sum / spin_pot) >= m_slot.bigwin)
        {
            WindowManager.add_window_to_show_list(EGameWindow.wnd_big_win, null, null);
        }
        else if ((win_sum / spin_pot) >= m_slot.feedback)
        {
            feedbackName = feedbackClipNames[Random.Range(0, feedbackClipNames.Length)];
            SoundManager.PlayFX(feedbackName);

			string fb_name = feedbackName.Replace('_',' ').ToUpper();
			feedbackLabel.text = fb_name;

			// The caption is still inactive here, so its label is looked up among inactive children.
			feedbackLabel.GetComponentInChildren<UILabel>(true).text = fb_name;

			// The caption starts tiny, then over 0.5 s fades in, rises 90 units and grows to 0.76;
			// when the alpha tween finishes, it calls handleFeedback.
			feedbackLabel.transform.localScale = new Vector3(0.01f, 0.01f, 1);

			feedbackLabel.gameObject.SetActive (true);
			TweenAlpha ta = TweenAlpha.Begin(feedbackLabel.gameObject, 0.5f, 1);
			TweenAlpha.Begin (feedbackLabel.transform.GetChild(0).gameObject, 0.5f, 1);
			
			TweenPosition.Begin(feedbackLabel.gameObject, 0.5f, feedbackLabel.transform.localPosition + new Vector3 ( 0, 90));
			TweenScale.Begin(feedbackLabel.gameObject, 0.5f, new Vector3 (0.760f, 0.760f, 1f));

			ta.eventReceiver = this.gameObject;
			ta.callWhenFinished = "handleFeedback";
        }
    }

    /// <summary>
    /// Only the main label's alpha tween calls back, once per stage. Stage 1 holds full alpha for 1
    /// s. Stage 2 fades out, rises another 90 units and scales back to 1. Stage 3 hides the
    /// caption, moves it down 180 units to its start and resets the counter.
    /// </summary>
    public void handleFeedback(UITweener sender)
    {
		handleFeedbackCount++;

		switch( handleFeedbackCount )
		{
		case 1:
			TweenAlpha ta1 = TweenAlpha.Begin(feedbackLabel.gameObject, 1f, 1);
			TweenAlpha.Begin (feedbackLabel.transform.GetChild(0).gameObject, 1f, 1);

			ta1.eventReceiver = this.gameObject;
			ta1.callWhenFinished = "handleFeedback";
			break;
		case 2:
			TweenAlpha ta = TweenAlpha.Begin(feedbackLabel.gameObject, 0.5f, 0);
			TweenAlpha.Begin (feedbackLabel.transform.GetChild(0).gameObject, 0.5f, 0);

			TweenPosition.Begin(feedbackLabel.gameObject, 0.5f, feedbackLabel.transform.localPosition + new Vector3 ( 0, 90));
			TweenScale.Begin(feedbackLabel.gameObject, 0.5f, Vector3.one);

			ta.eventReceiver = this.gameObject;
			ta.callWhenFinished = "handleFeedback";
			break;
		case 3:
			feedbackLabel.gameObject.SetActive (false);

			feedbackLabel.transform.localPosition -= new Vector3(0,180);
			handleFeedbackCount = 0;

			break;
		}
    }
		

    public void CheckExperience()
    {
        // On reaching the level's experience threshold, the bet count and experience drop to zero,
        // ceil_monets runs and the level rises. The bet is raised to the new level's minimum if it
        // is below it, and both line boxes refresh their unlocked lines.
        if (m_player.get_experience() >= GameData.experience_for_levelup(m_player.get_level()))
        {
			m_player.update_num_bets(-m_player.num_bets());
			m_player.update_experience(-m_player.get_experience());
            m_player.ceil_monets();

            int level = m_player.update_level();
            float new_min_bet = GameData.min_bet(level);

            if (m_player.get_last_bet() < new_min_bet)
            {
                m_player.set_last_bet(new_min_bet);
            }

            m_player.set_last_bet_lines(m_player.get_last_bet_lines());

            lineBoxLeft.UpdateUnlockLines();
            lineBoxRight.UpdateUnlockLines();

            WindowManager.add_window_to_show_list(EGameWindow.wnd_level_up, null, null);

            if (level == Player.LEVEL_5)
                WindowManager.add_window_to_show_list(EGameWindow.wnd_rate_us, null, null);
        }
    }

    IEnumerator wait_and_hide_win_lines(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        m_lines_manager.ResetAnimation();
    }

    /// <summary>
    /// Started by name through StartCoroutine, so renaming it stops auto spins from being
    /// scheduled. AutoMode is checked again because it can be switched off during the wait.
    /// </summary>
    IEnumerator wait_for_second(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        if (UISpinButton.AutoMode)
            Spin();

        yield return 0;
    }

    void OnDestroy()
    {
        isPlaying = false;
        Player.onFreeSpinCountChanged -= OnFreespinsCountChanged;
        Player.onExtraMarksCountChanged -= OnExtraMarkCountChanged;
        Player.onLinesCountUpdated -= OnLinesCountChanged;
        UIBaraban.OnBarababanStop -= OnBarababanStop;
    }

    internal void SetAutoSpinMode(bool auto_spin)
    {
        UISpinButton.AutoMode = auto_spin;
    }

    internal List<UIBarabanSprite> GetSpritesByType(EExtraMarkType markType)
    {
        List<UIBarabanSprite> result = new List<UIBarabanSprite>();

        for (int i = 0; i < barabans.Length; i++)
        {
            foreach (UIBarabanSprite spr in barabans[i].GetSpritesResult())
            {
                if (spr.markInfo.markType == markType)
                    result.Add(spr);
            }
        }

        return result;
    }


}
