
/*
 * Runs a bonus prize wheel. initLabels sizes twelve prizes from the player's level limits and
 * writes them onto the wheel. speenWheel picks a weighted target sector and tweens the wheel there
 * through SetValue. OnRotationFinish reads the final angle back into a prize, counts it up and
 * hands it to BonusByTimerButton before closing. startAngle carries the total rotation from one
 * spin to the next.
 */
using System;
using UnityEngine;
using System.Collections;

public class Window_Wheel : WindowBase
{
    /// <summary>
    /// Cumulative upper bounds for a roll of 0 to 69; each sector's chance is its bound minus the
    /// one before, such as 6 in 70 for PURPLE1, 7 for CYAN1 and 8 for YELLOW2.
    /// </summary>
    public enum Chance
    {
        PURPLE1 = 6,
        CYAN1 = 13,
        ORANGE1 = 18,
        GREEN1 = 24,
        YELLOW1 = 29,
        RED1 = 35,
        PURPLE2 = 40,
        CYAN2 = 46,
        ORANGE2 = 51,
        GREEN2 = 57,
        YELLOW2 = 65,
        RED2 = 70
    }

    /// <summary>
    /// End angle of each 30 degree sector; getAngleWithChance subtracts 15 and a further 30 from
    /// it.
    /// </summary>
    public enum WheelWinAngle
    {
        PURPLE1 = 30,
        CYAN1 = 60,
        ORANGE1 = 90,
        GREEN1 = 120,
        YELLOW1 = 150,
        RED1 = 180,
        PURPLE2 = 210,
        CYAN2 = 240,
        ORANGE2 = 270,
        GREEN2 = 300,
        YELLOW2 = 330,
        RED2 = 360
    }

    public GameObject spiningWheel;
    public UILabel winLabel;
    public UILabel[] wheelNumbers;

    bool is_double_bonuses_expire;

    public BoxCollider2D arrowCollider;

    private int winAmount;

    public GameObject particles;

    int startAngle = 20;
    private int[] winAmounts;

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_wheel;
    }

    public override void Init(System.Object init_params)
    {
        base.Init(init_params);
        initLabels();
    }

    public override void OnWindowShow()
    {
        base.OnWindowShow();
        arrowCollider.enabled = true;
    }

    void initLabels()
    {
        double minWin = GameData.max_bet(World.player.get_level()) * GameData.max_lines(World.player.get_level());
        // Reduces to 1 + 10 / sqrt(minWin), which is then rounded and multiplied by ten times
        // minWin; with minWin 100 this gives 2, then 2000.
        double startWin = (minWin + 10 * Math.Sqrt(minWin)) * 10 / (minWin * 10);

        startWin = Math.Round(Math.Round(Math.Round(startWin) * (minWin * 10)));

        // Base prizes in wheel order as multiples of startWin; with 2000 they read 2000, 20000,
        // 10000, 2000 and so on up to 40000.
        winAmounts = new int[] { (int)startWin, (int)(startWin * 10), (int)(startWin * 5), (int)startWin, (int)(startWin * 5), (int)startWin, 
                                      (int)(startWin * 5), (int)startWin, (int)(startWin * 5), (int)startWin, (int)(startWin * 10), (int)(startWin * 20)};

        bool isDouble = !World.player.get_if_double_bonuses_expire();

        for (int i = 0; i < wheelNumbers.Length; i++)
        {
            int value = isDouble ? winAmounts[i] * 2 : winAmounts[i];

            // Values above 1000 are shown in thousands, so 4000 reads 4K and 2500 reads 2.5K,
            // while exactly 1000 stays 1000.
            if (value > 1000)
            {
                wheelNumbers[i].text = value / 1000.0f + "K";
            }
            else
            {
                wheelNumbers[i].text = value.ToString();
            }
        }
    }

    public void speenWheel(UIButton sender)
    {
        Destroy(gameObject.GetComponent<TweenAlpha>());
        winLabel.text = "0";

        // 2880 is eight full turns; at one second per 360 degrees, a 2875 degree spin takes about
        // eight seconds.
        int addAngle = 2880 + getAngleWithChance(startAngle);

        float time = addAngle / 360.0f;

        TweenValue tween = TweenValue.Begin(gameObject, time, startAngle + addAngle);
        tween.method = UITweener.Method.EaseOut;
        tween.target = this.transform;
        // SetValue is found by name on eventReceiver, so renaming it stops the wheel turning.
        tween.customFunction = "SetValue";
        tween.eventReceiver = this.gameObject;
        tween.SetOnFinished(() => OnRotationFinish(sender));
        sender.GetComponent<BoxCollider>().enabled = false;
        sender.SetState(UIButtonColor.State.Disabled, true);
        // startAngle keeps the unreduced total so the next tween starts where this one ended.
        startAngle += addAngle;
    }

    /// <summary>
    /// With startAngle 20 the reference is 20 + 30 = 50, and CYAN1 gives 60 - 15 - 50 = -5. The
    /// spin adds 2875 and stops at 2895, which is 15 degrees modulo 360. The wheel always stops at
    /// the sector angle minus 45, modulo 360.
    /// </summary>
    int getAngleWithChance(int startAngle)
    {
        startAngle = (startAngle % 360) + 30;

        WheelWinAngle result;
        // Integer Random.Range excludes 70, so rand runs from 0 to 69 and the twelve bands cover
        // all 70 values.
        int rand = UnityEngine.Random.Range(0, 70);

        if (rand < (int)Chance.PURPLE1)
        {
            result = WheelWinAngle.PURPLE1;  
        }
        else if (rand < (int)Chance.CYAN1)
        {
            result = WheelWinAngle.CYAN1;
        }
        else if (rand < (int)Chance.ORANGE1)
        {
            result = WheelWinAngle.ORANGE1;
        }
        else if (rand < (int)Chance.GREEN1)
        {
            result = WheelWinAngle.GREEN1;
        }
        else if (rand < (int)Chance.YELLOW1)
        {
            result = WheelWinAngle.YELLOW1;
        }
        else if (rand < (int)Chance.RED1)
        {
            result = WheelWinAngle.RED1;
        }
        else if (rand < (int)Chance.PURPLE2)
        {
            result = WheelWinAngle.PURPLE2;
        }
        else if (rand < (int)Chance.CYAN2)
        {
            result = WheelWinAngle.CYAN2;
        }
        else if (rand < (int)Chance.ORANGE2)
        {
            result = WheelWinAngle.ORANGE2;
        }
        else if (rand < (int)Chance.GREEN2)
        {
            result = WheelWinAngle.GREEN2;
        }
        else if (rand < (int)Chance.YELLOW2)
        {
            result = WheelWinAngle.YELLOW2;
        }
        else
        {
            result = WheelWinAngle.RED2;
        }

        print(result.ToString());
       
        int angle = (int)(result) - 15 - startAngle;

        return angle;
    }

    void SetValue(float val)
    {
        spiningWheel.transform.localEulerAngles = new Vector3(0, 0, val);
    }

    /// <summary>
    /// Reads the stopped angle in 30 degree bands. Because the wheel stops at the sector angle
    /// minus 45, the n-th WheelWinAngle sector returns winAmounts[n-1]. CYAN1 at 15 degrees gives
    /// winAmounts[1], and PURPLE1 at 345 falls through to the last branch and gives winAmounts[0].
    /// </summary>
    void OnRotationFinish(UIButton sender)
    {
        int amount = 0;
        if (spiningWheel.transform.localEulerAngles.z <= 30)
        {
            amount = winAmounts[1];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 60)
        {
            amount = winAmounts[2];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 90)
        {
            amount = winAmounts[3];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 120)
        {
            amount = winAmounts[4];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 150)
        {
            amount = winAmounts[5];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 180)
        {
            amount = winAmounts[6];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 210)
        {
            amount = winAmounts[7];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 240)
        {
            amount = winAmounts[8];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 270)
        {
            amount = winAmounts[9];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 300)
        {
            amount = winAmounts[10];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 330)
        {
            amount = winAmounts[11];
        }
        else
        {
            amount = winAmounts[0];
        }

        SoundManager.PlayFX("sfx_alchemy_game_over");
        particles.SetActive(true);
        // Same doubling as the labels, so the amount paid matches the number shown.
        winAmount = World.player.get_if_double_bonuses_expire() ? amount : amount * 2;
        TweenValue tween = TweenValue.BeginUILabel(winLabel.gameObject, winLabel.transform, 2, 0, winAmount, "{0:0}");
        tween.eventReceiver = this.gameObject;
        // After the two second count-up, closeWheel waits one more second, passes the amount to
        // BonusByTimerButton, hides and switches the particles off.
        tween.onFinished = new System.Collections.Generic.List<EventDelegate> { new EventDelegate(() => StartCoroutine(closeWheel())) };
    }

    IEnumerator closeWheel()
    {
        yield return new WaitForSeconds(1.0f);
        BonusByTimerButton.instance.showBonus(true, winAmount);
        hide();
        particles.SetActive(false);
    }
}
