/*
 * Runs a pick-a-box bonus round. The closed and opened box textures load one after the other, and
 * six coin bonuses scaled by the last bet are dealt across the boxes in random order. Once a box
 * is chosen, all boxes are locked and the window hides after a short timed tween. Both materials
 * are created and owned here, so OnDestroy detaches them from the boxes, unloads their textures
 * and destroys them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[Obfuscation(Exclude = true)]
public class BoxGameController : MonoBehaviour
{
    /// <summary>
    /// Each box takes one of the six shuffled bonuses by index, so the array holds at most six
    /// boxes.
    /// </summary>
    public BoxItemController[] boxes;

    private Material opened_material;
    private Material closed_material;
    
    public WindowBase window;
    public Transform bonus_obj;

    void Awake()
    {
        // Two materials are needed because each carries its own main texture, shared by every box.
        opened_material = new Material(Shader.Find("Unlit/Transparent Colored"));
        closed_material = new Material(Shader.Find("Unlit/Transparent Colored"));

        // The opened texture is requested only from the closed texture's callback, so the two
        // downloads run in sequence.
        ResourcesDownloader.Download("game_box_1", EResourceType.texture, OnLoadClosedTexture);
        bonus_obj.gameObject.SetActive(false);
        GenerateBonuses();
    }

    private void OnLoadClosedTexture(System.Object sender, EventArgs e)
    {
        Texture2D texture = (Texture2D)sender;
        closed_material.mainTexture = texture;

        for (int i = 0; i < boxes.Length; i++)
        {
            boxes[i].texture_close_box.material = closed_material;
            // Closed boxes start fully transparent and fade in to full alpha over one second.
            boxes[i].texture_close_box.alpha = 0.0f;

            TweenAlpha.Begin(boxes[i].texture_close_box.gameObject, 1.0f, 1.0f);
        }

        ResourcesDownloader.Download("game_box_2", EResourceType.texture, OnLoadOpenedTexture);
    }

    private void OnLoadOpenedTexture(System.Object sender, EventArgs e)
    {
        Texture2D texture = (Texture2D)sender;
        opened_material.mainTexture = texture;

        for (int i = 0; i < boxes.Length; i++)
        {
            boxes[i].texture_open_box.material = opened_material;
            // Opened faces stay hidden until the box's AfterShowAnim sets their alpha to 1.
            boxes[i].texture_open_box.alpha = 0.0f;
        }
    }

    [Obfuscation(Exclude = true)]
    public void OnClickBox(BoxItemController box)
    {
        // The tween works only as a three-second timer: when it finishes, OnEndTweenClick hides
        // the window.
        TweenValue tween = TweenValue.Begin(this.gameObject, 3.0f, 10.0f);
        tween.eventReceiver = this.gameObject;
        tween.callWhenFinished = "OnEndTweenClick";

        for (int i = 0; i < boxes.Length; i++)
        {
            // Disabling every collider stops a second box from being picked during the wait.
            boxes[i].box_collider.enabled = false;
        }
    }

    private void GenerateBonuses()
    {
        // For example, a last bet of 5 on 10 lines gives 50, so the bonuses are 200, 400, 600,
        // 300, 500 and 700.
        float bet = World.player.get_last_bet() * World.player.get_last_bet_lines();
        List<BoxBonus> bonuses = new List<BoxBonus>();
        bonuses.Add(new BoxBonus(bet * 4.0f));
        bonuses.Add(new BoxBonus(bet * 8.0f));
        bonuses.Add(new BoxBonus(bet * 12.0f));
        bonuses.Add(new BoxBonus(bet * 6.0f));
        bonuses.Add(new BoxBonus(bet * 10.0f));
        bonuses.Add(new BoxBonus(bet * 14.0f));

        bonuses = Randomize(bonuses);

        for (int i = 0; i < boxes.Length; i++)
        {
            boxes[i].Init(bonuses[i]);
        }
    }

    /// <summary>
    /// Builds a new order by repeatedly drawing a random remaining element. The passed list is
    /// emptied in the process, so callers must use the return value.
    /// </summary>
    private List<BoxBonus> Randomize(List<BoxBonus> list)
    {
        List<BoxBonus> temp = new List<BoxBonus>();
        
        while (list.Count > 0)
        {
            // The int overload of Range excludes the upper bound, so the index is always 0 to
            // Count-1.
            int index_to_randomiez = UnityEngine.Random.Range(0, list.Count);
            temp.Add(list[index_to_randomiez]);
            list.RemoveAt(index_to_randomiez);
        }

        return temp;
    }

    [Obfuscation(Exclude = true)]
    private void OnEndTweenClick()
    {
        window.hide();
    }

    void OnDestroy()
    {
        for(int i = 0; i < boxes.Length; i++)
        {
            // The boxes are detached first so they hold no reference to materials destroyed below.
            boxes[i].texture_open_box.material = null;
            boxes[i].texture_close_box.material = null;
        }

        // A texture that has not loaded yet has nothing to unload.
        if (opened_material.mainTexture != null)
            ResourcesDownloader.Unload(opened_material.mainTexture.name, EResourceType.texture);
        if (closed_material.mainTexture != null)
            ResourcesDownloader.Unload(closed_material.mainTexture.name, EResourceType.texture);

        // Materials made with new Material are not freed along with the object, so they are
        // destroyed here explicitly.
        Destroy(opened_material);
        Destroy(closed_material);
        opened_material = null;
        closed_material = null;
    }
}
