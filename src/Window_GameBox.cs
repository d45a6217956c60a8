/*
 * Box-pick bonus game. Init spreads six coin amounts, scaled by the player's last bet and line
 * count, over the boxes in random order, and fades the closed boxes in. Clicking a box locks every
 * box, opens all boxes after 1 s and hides the window 3 s later. Back is ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Window_GameBox : WindowBase
{
    public BoxItemController[] boxes;

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_bonus_game_box;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }

    public override void Init(object init_params)
    {
        InitGame();
    }

    void InitGame()
    {
		GenerateBonuses();
		
        for (int i = 0; i < boxes.Length; ++i)
        {
            // Both textures start almost invisible; then only the closed box fades to full alpha
            // over 1 s.
            boxes[i].texture_close_box.alpha = 0.01f;
            boxes[i].texture_open_box.alpha = 0.01f;

            TweenAlpha.Begin(boxes[i].texture_close_box.gameObject, 1f, 1f);
        }
    }

    public void OnClickBox(BoxItemController box)
    {
        for (int i = 0; i < boxes.Length; ++i)
        {
            // Every collider is turned off so only one pick counts.
            boxes[i].box_collider.enabled = false;
        }

        StartCoroutine(WaitAndShowOthers());
    }

    IEnumerator WaitAndShowOthers()
    {
        yield return new WaitForSeconds(1f);

        for (int i = 0; i < boxes.Length; ++i)
        {
            boxes[i].ShowBonus(false);
        }

        yield return new WaitForSeconds(3f);
        hide();
        yield return 0;
    }

    void GenerateBonuses()
    {
        // With a bet of 2 on 10 lines, coinsCount is 20, giving amounts 80, 160, 240, 120, 200 and
        // 280.
        float coinsCount = World.player.get_last_bet() * World.player.get_last_bet_lines();
        List<BoxBonus> list = new List<BoxBonus>();
        list.Add(new BoxBonus(coinsCount * 4));
        list.Add(new BoxBonus(coinsCount * 8));
        list.Add(new BoxBonus(coinsCount * 12));
        list.Add(new BoxBonus(coinsCount * 6));
        list.Add(new BoxBonus(coinsCount * 10));
        list.Add(new BoxBonus(coinsCount * 14));
        list = Randomize(list);

        // list[i] is read for each box, so boxes must hold at most six entries.
        for (int i = 0; i < boxes.Length; ++i )
        {
            boxes[i].Init(list[i]);
        }
    }

    List<BoxBonus> Randomize(List<BoxBonus> list)
    {
        List<BoxBonus> resultList = new List<BoxBonus>();

        // Draws a random remaining item each pass and removes it, which empties the input list.
        // Random.Range excludes its upper bound, so index stays within the list.
        while (list.Count > 0)
        {
            int index = Random.Range(0, list.Count);
            resultList.Add(list[index]);
            list.RemoveAt(index);
        }

        return resultList;
    }
	
	public override void OnBack() {
		
	}
	
}
