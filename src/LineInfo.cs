using UnityEngine;

/// <summary>
/// One payline: the row it takes on each reel (row 0 is the top) and the sprite that draws it over
/// the reels, made under the slot the first time the line shows.
/// </summary>
public class LineInfo
{
    public int id;
    public int[] rows;

    UISprite line;

    /// <summary>
    /// The won line that shows now; the next won line hides it, so they show one at a time.
    /// </summary>
    static LineInfo animated_line;

    public LineInfo(int id, int[] rows)
    {
        this.id = id;
        this.rows = rows;
    }

    public void HideLine()
    {
        if (line == null) return;

        TweenAlpha tween = line.GetComponent<TweenAlpha>();
        if (tween != null)
            tween.enabled = false;

        line.alpha = 1;
        line.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the line when its id is within the lines played, or when it is a won line. With a
    /// receiver the line fades in and then the receiver gets OnEndLineAnimation with the tweener.
    /// </summary>
    public void ShowLine(UISlotController controller, SpinResult.WonLineInfo won, GameObject receiver, int lines)
    {
        if (won == null && id > lines)
        {
            HideLine();
            return;
        }

        if (line == null)
        {
            GameObject obj = new GameObject("Line " + id);
            obj.transform.parent = controller.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;

            line = obj.AddComponent<UISprite>();
            line.atlas = controller.InterfaceAtlas;
            line.spriteName = "line_" + id.ToString("00");
            line.depth = 10;
        }

        HideLine();
        line.gameObject.SetActive(true);

        if (receiver == null) return;

        if (animated_line != null && animated_line != this)
            animated_line.HideLine();
        animated_line = this;

        line.alpha = 0.2f;
        TweenAlpha tween = TweenAlpha.Begin(line.gameObject, 1f, 1f);
        tween.eventReceiver = receiver;
        tween.callWhenFinished = "OnEndLineAnimation";
    }
}
