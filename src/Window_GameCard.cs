/*
 * Runs a card-guessing double-up round. Init checks the spin data and InitGame sets the starting
 * stake and deals a random face onto the first card. Each bet button starts WaitAndShowCard, which
 * flips the current card, compares its sprite with the bet, and either grows winAmount or counts
 * it down to zero and closes. Coins reach the player only through take_win, after five won cards
 * or when it is called directly.
 */
using UnityEngine;
using System.Collections;

public class Window_GameCard : WindowBase
{
    public AudioClip clickSound;

    /// <summary>
    /// Card faces; WaitAndShowCard compares against indices 0 to 3, so at least four are needed,
    /// and any face past index 3 loses every bet.
    /// </summary>
    public Sprite[] cardsSprites;
    private UI2DSprite cardFront;

    private Animator cardAnimator;
    public GameObject[] cards;

    public GameObject starsParticles;
    public GameObject coinsParticles;

    public UILabel winAmountLabel;
    public UILabel x2AmountLabel;
    public UILabel x4AmountLabel;
    public UILabel betTimesLabel;

    /// <summary>
    /// Template for the remaining-guesses label: &amp;bet_times becomes cards.Length - cardIndex,
    /// and the NGUI colour tags around it stay as they are.
    /// </summary>
    const string betString = "BET UP TO\n[d00000] &bet_times[-] TIMES";

    public float winAmount;
    private int cardIndex;
    private bool isLose;

    private GameObject panel;

    public delegate void Event();

    /// <summary>
    /// Raised at the start of each flip and in take_win; OnFinishRevealEvent is raised only after a
    /// won card has been moved aside and the next card dealt, never after a loss.
    /// </summary>
    public static event Event OnStartRevealEvent;
    public static event Event OnFinishRevealEvent;

    public float volume = 1.0f;
    public float pitch = 1.0f;

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_bonus_game_card;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }

    /// <summary>
    /// Black and Red are colour bets that pay double; the four suit bets each match one face and
    /// pay four times.
    /// </summary>
    enum ECardBet
    {
        Black = 0,
        Red,
        Diamond,
        Leaf,
        Heart,
        Clover
    }

    public override void Init(System.Object init_params)
    {
        print("Init");
        // Anything other than a list of reel sprites hides the window at once, so no round starts.
        if (init_params == null || !(init_params is System.Collections.Generic.List<UIBarabanSprite>))
        {
            hide();
            return;
        }
        InitGame(init_params as System.Collections.Generic.List<UIBarabanSprite>);
    }

    void InitGame(System.Collections.Generic.List<UIBarabanSprite> init_params)
    {
        cardAnimator = cards[0].GetComponent<Animator>();
        cardFront = cards[0].transform.GetChild(1).GetComponent<UI2DSprite>();
        cardFront.sprite2D = cardsSprites[Random.Range(0, cardsSprites.Length)];

        // Stake is the last bet times the last line count, then scaled by how many sprites the
        // list holds.
        float bet = World.player.get_last_bet() * World.player.get_last_bet_lines();

        // Three sprites keep the stake, four double it and five quadruple it; a bet of 10 on 20
        // lines with four sprites starts at 400. Any other count leaves winAmount at its current
        // value.
        switch (init_params.Count)
        {
            case 3:
                winAmount = bet;
                break;
            case 4:
                winAmount = bet * 2.0f;
                break;
            case 5:
                winAmount = bet * 4.0f;
                break;
        }

        winAmountLabel.text = winAmount.ToString();
        x2AmountLabel.text = (winAmount * 2.0f).ToString();
        x4AmountLabel.text = (winAmount * 4.0f).ToString();
        betTimesLabel.text = betString.Replace("&bet_times", (cards.Length - cardIndex).ToString());
    }
    /// <summary>
    /// Each bet handler plays the click sound when sound is enabled and passes its bet to
    /// WaitAndShowCard; the handlers differ only in that bet.
    /// </summary>
    public void OnClickRed()
    {
        if (SoundManager.enable_sound)
        {
            // play sound
            NGUITools.PlaySound(clickSound, volume, pitch);
        }

        StartCoroutine(WaitAndShowCard(ECardBet.Red));
    }

    public void OnClickBlack()
    {
        if (SoundManager.enable_sound)
        {
            // play sound
            NGUITools.PlaySound(clickSound, volume, pitch);
        }

        StartCoroutine(WaitAndShowCard(ECardBet.Black));
    }

    public void OnClickDiamond()
    {
        if (SoundManager.enable_sound)
        {
            // play sound
            NGUITools.PlaySound(clickSound, volume, pitch);
        }

        StartCoroutine(WaitAndShowCard(ECardBet.Diamond));
    }

    public void OnClickLeaf()
    {
        if (SoundManager.enable_sound)
        {
            // play sound
            NGUITools.PlaySound(clickSound, volume, pitch);
        }

        StartCoroutine(WaitAndShowCard(ECardBet.Leaf));
    }

    public void OnClickHeart()
    {
        if (SoundManager.enable_sound)
        {
            // play sound
            NGUITools.PlaySound(clickSound, volume, pitch);
        }

        StartCoroutine(WaitAndShowCard(ECardBet.Heart));
    }

    public void OnClickClover()
    {
        if (SoundManager.enable_sound)
        {
            // play sound
            NGUITools.PlaySound(clickSound, volume, pitch);
        }

        StartCoroutine(WaitAndShowCard(ECardBet.Clover));
    }

    /// <summary>
    /// Tweens the win label from the old stake to the doubled one over 0.8 seconds, then updates
    /// the stake and both previews: 100 becomes 200, with previews of 400 and 800.
    /// </summary>
    private void winX2()
    {
        starsParticles.SetActive(true);
        SoundManager.PlayFX("Cards Win");
        TweenValue.BeginUILabel(winAmountLabel.gameObject, winAmountLabel.transform, 0.8f, winAmount, winAmount * 2.0f, "{0:0}");
        winAmount *= 2.0f;
        x2AmountLabel.text = (winAmount * 2.0f).ToString();
        x4AmountLabel.text = (winAmount * 4.0f).ToString();
    }

    /// <summary>
    /// Same as winX2 with a factor of four, so 100 becomes 400 and the previews read 800 and 1600.
    /// </summary>
    private void winX4()
    {
        starsParticles.SetActive(true);
        SoundManager.PlayFX("Cards Win");
        TweenValue.BeginUILabel(winAmountLabel.gameObject, winAmountLabel.transform, 0.8f, winAmount, winAmount * 4f, "{0:0}");
        winAmount *= 4.0f;
        x2AmountLabel.text = (winAmount * 2.0f).ToString();
        x4AmountLabel.text = (winAmount * 4.0f).ToString();
    }

    /// <summary>
    /// Counts the label down to zero and never credits winAmount. The tween calls OnEndTweenMoney
    /// by name, which hides the window one second later, so renaming that method breaks the close.
    /// </summary>
    private void lose()
    {
        SoundManager.PlayFX ("double_loose");
        TweenValue tween = TweenValue.BeginUILabel(winAmountLabel.gameObject, winAmountLabel.transform, 0.8f, winAmount, 0.0f, "{0:0}");
        x2AmountLabel.text = "0";
        x4AmountLabel.text = "0";

        tween.eventReceiver = this.gameObject;
        tween.callWhenFinished = "OnEndTweenMoney";
    }

    private void OnEndTweenMoney()
    {
        StartCoroutine(hideWithDelay());
    }

    private IEnumerator hideWithDelay()
    {
        yield return new WaitForSeconds(1);
        hide();
    }

    /// <summary>
    /// Pays out the stake: raises the start event, shows coins, and after five seconds adds
    /// winAmount to the player's coins and hides.
    /// </summary>
    public void take_win()
    {
        OnStartRevealEvent();
        coinsParticles.SetActive(true);
        SoundManager.PlayFX("get_bonus");
        StartCoroutine(take_win_delay());
    }

    IEnumerator take_win_delay()
    {
        yield return new WaitForSeconds(5);
        World.player.update_monets(winAmount);
        hide();
    }

    /// <summary>
    /// Flip sequence: a one second turn to 180 degrees with a 0.5 second scale-up to 1.2. The front
    /// depth is raised by two so the dealt face draws over the back.
    /// </summary>
    IEnumerator WaitAndShowCard(ECardBet bet)
    {
        OnStartRevealEvent();
        starsParticles.SetActive(false);
        SoundManager.PlayFX("Card Flip");

        TweenRotation.Begin(cards[cardIndex], 1.0f, Quaternion.Euler(0, 180, 0));
        TweenScale.Begin(cards[cardIndex], 0.5f, new Vector3(cards[cardIndex].transform.localScale.x * 1.2f, cards[cardIndex].transform.localScale.y * 1.2f, cards[cardIndex].transform.localScale.z));
        yield return new WaitForSeconds(0.25f);

        var back = cards[cardIndex].transform.GetChild(0).GetComponent<UIWidget>();
        var front = cards[cardIndex].transform.GetChild(1).GetComponent <UIWidget>();

        front.depth += 2;

        yield return new WaitForSeconds(0.25f);

        // The 0.5 second scale-up has finished by now, so the scale is 1.2 times the original and
        // 0.833 returns it to about 0.9996 of it.
        TweenScale.Begin(cards[cardIndex], 0.5f, new Vector3(cards[cardIndex].transform.localScale.x * 0.833f, cards[cardIndex].transform.localScale.y * 0.833f, cards[cardIndex].transform.localScale.z));

        yield return new WaitForSeconds(0.5f);

        // Each wrong guess calls lose and ends the coroutine, leaving cardIndex as it was and
        // skipping OnFinishRevealEvent.
        switch (bet)
        {
            case ECardBet.Red:
                {
                    if (cardFront.sprite2D == cardsSprites[0] || cardFront.sprite2D == cardsSprites[2])
                    {
                        winX2();
                    }
                    else
                    {
                        lose();
                        yield break;
                    }
                }
                break;
            case ECardBet.Black:
                {
                    if (cardFront.sprite2D == cardsSprites[1] || cardFront.sprite2D == cardsSprites[3])
                    {
                        winX2();
                    }
                    else
                    {
                        lose();
                        yield break;
                    }
                }
                break;
            case ECardBet.Diamond:
                {
                    if (cardFront.sprite2D == cardsSprites[0])
                    {
                        winX4();
                    }
                    else
                    {
                        lose();
                        yield break;
                    }
                }
                break;
            case ECardBet.Leaf:
                {
                    if (cardFront.sprite2D == cardsSprites[1])
                    {
                        winX4();
                    }
                    else
                    {
                        lose();
                        yield break;
                    }
                }
                break;
            case ECardBet.Heart:
                {
                    if (cardFront.sprite2D == cardsSprites[2])
                    {
                        winX4();
                    }
                    else
                    {
                        lose();
                        yield break;
                    }
                }
                break;
            case ECardBet.Clover:
                {
                    if (cardFront.sprite2D == cardsSprites[3])
                    {
                        winX4();
                    }
                    else
                    {
                        lose();
                        yield break;
                    }
                }
                break;
        }

        // A won card slides right by 70 units times the cards still in play, takes a z of -10 per
        // card played and shrinks to 0.6, so earlier cards line up beside the deck.
        TweenPosition.Begin(cards[cardIndex], 0.5f, new Vector3(cards[cardIndex].transform.position.x + 70 * (cards.Length - cardIndex), cards[0].transform.position.y + (cards[cardIndex].transform.localScale.y * 0.6f) / 4.0f, -10 * (cardIndex + 1)));
        TweenScale.Begin(cards[cardIndex], 0.5f, new Vector3(cards[cardIndex].transform.localScale.x * 0.6f, cards[cardIndex].transform.localScale.y * 0.6f, cards[cardIndex].transform.localScale.z));

        yield return new WaitForSeconds(0.5f);

        // Depths stack later cards over earlier ones: card 0 gets back 60 and front 61, card 1
        // gets 70 and 71.
        back.depth = 50 + 10 * (cardIndex + 1);
        front.depth = back.depth + 1;

        yield return new WaitForSeconds(0.5f);

        cardIndex += 1;
        betTimesLabel.text = betString.Replace("&bet_times", (cards.Length - cardIndex).ToString());

        // Five won cards end the round with an automatic payout; the next lines index
        // cards[cardIndex], so cards needs at least five entries.
        if (cardIndex == 5)
        {
            take_win();
            yield break;
        }

        cardAnimator = cards[cardIndex].GetComponent<Animator>();
        cardFront = cards[cardIndex].transform.GetChild(1).GetComponent<UI2DSprite>();
        cardFront.sprite2D = cardsSprites[Random.Range(0, cardsSprites.Length)];
        
        OnFinishRevealEvent();
    }

    /// <summary>
    /// Empty override, so the back action does nothing while the game is open.
    /// </summary>
    public override void OnBack()
    {
    }
}
