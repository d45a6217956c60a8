/*
 * Drives one box of the bonus round. Init stores the box's coin bonus and hides its reward label
 * and sprite. A click locks every box of the parent window and plays the closing animation. When
 * that animation ends, the box swaps to its opened face, credits the coins and pops the reward.
 * ShowBonus can also reveal the reward without a win, and it does nothing on the box that already
 * won.
 */
using System.Reflection;
using UnityEngine;

[Obfuscation(Exclude = true)]
public class BoxItemController : MonoBehaviour
{
    public UITexture texture_close_box;
    public UITexture texture_open_box;
    public BoxCollider box_collider;
    /// <summary>
    /// OnClick reads this parent's boxes array to lock all boxes at once.
    /// </summary>
    public Window_GameBox parent_controller;

    private BoxBonus bonus;

    public Transform wonObject;
    private UILabel wonLabel;
    private UISprite wonSprite;

    private bool this_win = false;

    public void Init(BoxBonus bonus)
    {
        this.bonus = bonus;
        // The label and sprite are looked up on each Init, taking the first one found under
        // wonObject.
        wonLabel = wonObject.GetComponentInChildren<UILabel>();
        wonSprite = wonObject.GetComponentInChildren<UISprite>();
        FillBonus();
        wonLabel.alpha = 0;
        wonSprite.alpha = 0;
        // Starts at a tenth of full size so that ShowBonus can scale it up.
        wonObject.transform.localScale = new Vector3(0.1f,0.1f,1);
    }

    [Obfuscation(Exclude = true)]
    private void OnClick()
    {
        // Every box is locked at the tap, so no other box opens while this one's animation plays.
        for (int i = 0; i < parent_controller.boxes.Length; i++)
            parent_controller.boxes[i].box_collider.enabled = false;

        ActiveAnimation anim = ActiveAnimation.Play(texture_close_box.GetComponent<Animation>(), AnimationOrTween.Direction.Forward);
        anim.eventReceiver = this.gameObject;
        // callWhenFinished names the method as a string, so renaming AfterShowAnim breaks this
        // callback.
        anim.callWhenFinished = "AfterShowAnim";
    }

    private void AfterShowAnim()
    {
        texture_close_box.alpha = 0.0f;
        texture_open_box.alpha = 1.0f;
        ActiveAnimation anim = ActiveAnimation.Play(texture_open_box.GetComponent<Animation>(), AnimationOrTween.Direction.Forward);

        // ShowBonus(true) runs before this_win is set, so the winning reveal passes the guard. Any
        // later ShowBonus call on this box returns early.
        parent_controller.OnClickBox(this);
        ShowBonus(true);
        AddBonus();
        this_win = true;
    }

    internal void ShowBonus(bool win)
    {
        if (this_win)
            return;

        if (win)
        {
            wonSprite.MakePixelPerfect();
            TweenAlpha.Begin(wonLabel.gameObject, 0.5f, 1.0f);
            TweenAlpha.Begin(wonSprite.gameObject, 0.5f, 1.0f);
            // On a win, the reward fades in over 0.5 s, grows to 1.6 times its size and moves to y
            // = 60.
            TweenScale.Begin(wonObject.gameObject, 0.5f, new Vector3(1.6f, 1.6f, 1.0f));
            TweenPosition.Begin(wonObject.gameObject, 0.5f, new Vector3(0.0f, 60.0f, -4.0f));
            SoundManager.PlayFX("sfx_alchemy_game_over");
        }
        else
        {
            // A non-winning reveal appears at once at normal size and sits higher, at y = 100.
            wonLabel.alpha = 1;
            wonSprite.alpha = 1;
            wonSprite.MakePixelPerfect();
            TweenScale.Begin(wonObject.gameObject, 0.5f, new Vector3(1f, 1f, 1f));
            TweenPosition.Begin(wonObject.gameObject, 0.5f, new Vector3(0.0f, 100.0f, -4.0f));
        }
    }
    private void FillBonus()
    {
        wonSprite.spriteName = "coin _icon";
        // For example, a count of 200 shows "+ 200".
        wonLabel.text = "+ " + bonus.count.ToString();
    }

    private void AddBonus()
    {
        // Coins are credited once per win, from AfterShowAnim.
        World.player.update_monets(bonus.count);
    }
}

public class BoxBonus
{
    public float count;

    public BoxBonus(float count)
    {
        this.count = count;
    }
}
