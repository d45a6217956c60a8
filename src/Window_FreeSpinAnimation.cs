/*
 * Free-spin award animation. Init takes the symbols that won, sets the spin count from how many
 * there are, and starts GenerateSprites. That coroutine clones the symbols into a centred row,
 * then scales each clone up. When a clone's scale ends, OnEndScale adds particles and sends it to
 * target. After about 1.3 s the spins are added to the player and the clones fade out, and at
 * about 1.7 s the window hides.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Window_FreeSpinAnimation : WindowBase
{
    public Material frame_material;
    public GameObject star_parcticales;
    public Transform target;

    private List<GameObject> sprites = new List<GameObject>();
    private int freespinsCount = 0;

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_free_spin_animation;
    }

    public override void Init(object init_params)
    {
        // Anything other than a symbol list closes the window at once.
        if (init_params == null || !(init_params is List<UIBarabanSprite>))
        {
            hide();
            return;
        }

        var list = init_params as List<UIBarabanSprite>;

        // Three symbols give 4 spins, four give 8 and five give 16. Any other count leaves 0, so
        // the player's total is unchanged.
        switch (list.Count)
        {
            case 3:
                freespinsCount = 4;
                break;
            case 4:
                freespinsCount = 8;
                break;
            case 5:
                freespinsCount = 16;
                break;
        }

        StartCoroutine(GenerateSprites(list));

        SoundManager.PlayFX("sfx_alchemy_game_over");
    }

    IEnumerator GenerateSprites(List<UIBarabanSprite> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            UIBarabanSprite sprite = list[i];
            CloneAndStartAnimation(i, list.Count, sprite);
        }

        // The 0.3 s wait matches the move tween in CloneAndStartAnimation, so scaling starts once
        // the clones are in place.
        yield return new WaitForSeconds(0.3f);

        ScaleToMinimum();

        yield return new WaitForSeconds(1f);

        if (World.player != null)
        {
            World.player.set_free_spins_count(World.player.get_free_spins_count() + freespinsCount);
        }
        HideSprites();

        yield return new WaitForSeconds(0.4f);

        hide();

        yield return 0;
    }

    void CloneAndStartAnimation(int index, int total, UIBarabanSprite sprite)
    {
        if (sprite == null)
            return;

        // The source symbol's world position is turned into this window's local space, so the
        // clone starts exactly over it.
        Vector3 startPos = transform.InverseTransformPoint(sprite.transform.position);
        Vector3 finishPos = GetFinishPosition(index, total);

        GameObject clone = NGUITools.AddChild(gameObject, sprite.gameObject);
        // The clone is set one unit back in z from the source symbol, then moves to its place in
        // the row before ScaleToMinimum.
        startPos.z += 1f;
        clone.transform.localPosition =startPos;

       TweenAlpha.Begin(clone.gameObject, 0.2f, 1f);
        TweenPosition.Begin(clone.gameObject, 0.3f, finishPos);

        sprites.Add(clone);
    }

    void ScaleToMinimum()
    {
        foreach (var sprite in sprites)
        {
            // Every clone's tween calls OnEndScale by name, so the particles and the flight to
            // target happen once for each clone.
            TweenScale tween = TweenScale.Begin(sprite.gameObject, 0.5f, new Vector3(40f, 40f , 1f));
            tween.eventReceiver = gameObject;
            tween.callWhenFinished = "OnEndScale";
        }
    }

    void CreateAndShowLabel()
    {
        UILabel label = NGUITools.AddWidget<UILabel>(gameObject, int.MaxValue);
        label.trueTypeFont = World.GameFont;
        label.transform.localScale = Vector3.one;
        label.text = "FREE SPINS: +" + freespinsCount.ToString();

        TweenScale.Begin(label.gameObject, 0.3f, new Vector3(60f, 80f, 1f));

        StartCoroutine(ShowEndHideLabel(label));
    }

    IEnumerator ShowEndHideLabel(UILabel label)
    {
        yield return new WaitForSeconds(1.5f);

        TweenAlpha.Begin(label.gameObject, 0.3f, 0f);

        Destroy(label.gameObject, 0.3f);

        yield return 0;
    }

    void OnEndScale(UITweener sender)
    {
        Transform tr = Instantiate(star_parcticales).transform;

        tr.parent = sender.transform;
        tr.localScale = Vector3.one;
        tr.localPosition = Vector3.zero;
        Vector3 pos = sender.transform.localPosition;
        // Moving the clone 3 units back in z changes its draw order for the flight to target.
        pos.z -= 3;
        sender.transform.localPosition = pos;

        TweenPosition.Begin(sender.gameObject, 0.8f, target.localPosition);
    }

    void HideSprites()
    {
        foreach (var sprite in sprites)
        {
            // Fades only the first child over 0.4 s; the clone is destroyed at 0.8 s.
            TweenAlpha.Begin(sprite.transform.GetChild(0).gameObject, 0.4f, 0f);
            Destroy(sprite, 0.8f);
        }
    }

    Vector3 GetFinishPosition(int index, int total)
    {
        float size = 170f;
        // Centres a row of 170-unit slots. With total 3: x = -255 + 85 + 170·index, giving -170, 0
        // and 170.
        float x = -(size * total) * 0.5f + size * 0.5f + size * index;
        return new Vector3(x, 0, 0);
    }

    /// <summary>
    /// Back is ignored, so the animation cannot be cut short.
    /// </summary>
    public override void OnBack()
    {
        
    }
}
