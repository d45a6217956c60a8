using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One reel. It holds one sprite more than it shows: at rest sprite 0 waits in the slot just
/// before the visible rows (clipped, so inactive) and the others stand in the visible rows, first
/// row first (top to bottom on a Down reel). While it turns the sprites move and wrap from the
/// finish edge to the start edge, taking random marks; once its time is up the drawn marks come in
/// and the reel stops with them in the visible rows.
/// </summary>
public class UIBaraban : MonoBehaviour
{
    public delegate void BarabanEvent(UIBaraban baraban);

    /// <summary>
    /// Raised once each time the reel comes to rest after a spin.
    /// </summary>
    public static event BarabanEvent OnBarababanStop;

    public int id;
    public ERotateDirection rotateDirection;
    public int sprite_count;
    public Vector2 visible_size;
    public Rect visible_rect;
    public Vector3 start_position;
    public Vector3 finish_position;

    /// <summary>
    /// Marks that pass a row each second while the reel turns.
    /// </summary>
    const float SPEED = 12f;

    List<UIBarabanSprite> sprites = new List<UIBarabanSprite>();
    List<MarkInfo> result;
    List<MarkInfo> blur_marks;
    Queue<MarkInfo> incoming = new Queue<MarkInfo>();
    bool is_spinning;
    bool landing;
    float landing_left;
    float time_left;

    /// <summary>
    /// Builds the sprites: marks[0] for the slot before the visible rows, then one mark a row,
    /// first row first.
    /// </summary>
    public void Generate(List<MarkInfo> marks)
    {
        UIBarabanTools.CalcProperties(this);

        for (int i = 0; i < marks.Count; i++)
            sprites.Add(UIBarabanTools.GenerateSprite(this, marks[i], marks.Count - i));

        result = marks.GetRange(1, sprite_count);
        Rest();
    }

    /// <summary>
    /// Starts turning; after time seconds the result marks (first row first) come in and the reel
    /// stops on them.
    /// </summary>
    internal void Spin(List<MarkInfo> result, List<MarkInfo> blur_marks, float time)
    {
        this.result = result;
        this.blur_marks = blur_marks;
        time_left = time;
        landing = false;
        is_spinning = true;

        // The mark that comes in first ends in the last row.
        incoming.Clear();
        for (int i = result.Count - 1; i >= 0; i--)
            incoming.Enqueue(result[i]);

        foreach (UIBarabanSprite spr in sprites)
            spr.gameObject.SetActive(true);
    }

    /// <summary>
    /// Brings a turning reel to rest at once on its result.
    /// </summary>
    internal void Stop()
    {
        if (!is_spinning) return;

        is_spinning = false;
        landing = false;
        Rest();

        if (OnBarababanStop != null) OnBarababanStop(this);
    }

    /// <summary>
    /// The sprites in the visible rows, first row first.
    /// </summary>
    public List<UIBarabanSprite> GetSpritesResult()
    {
        return sprites.GetRange(1, sprite_count);
    }

    void Update()
    {
        if (!is_spinning) return;

        time_left -= Time.deltaTime;

        float pitch = Pitch();
        float distance = SPEED * pitch * Time.deltaTime;

        while (distance > 0 && is_spinning)
        {
            // Moves in steps below a pitch so no sprite skips its wrap.
            float step = Mathf.Min(distance, pitch * 0.5f);
            bool was_landing = landing;
            if (was_landing) step = Mathf.Min(step, landing_left);
            distance -= step;

            foreach (UIBarabanSprite spr in sprites)
            {
                spr.transform.localPosition -= Upstream() * step;

                if (UIBarabanTools.CheckSpritePosition(spr, this))
                    OnWrap(spr);
            }

            // The landing distance counts from the step after the last mark came in.
            if (was_landing)
            {
                landing_left -= step;
                if (landing_left <= 0.01f)
                    Stop();
            }
        }
    }

    /// <summary>
    /// A sprite that wrapped takes the next result mark once the reel's time is up, else a random
    /// one. The last result mark lands when it reaches the first row.
    /// </summary>
    void OnWrap(UIBarabanSprite spr)
    {
        if (time_left <= 0 && incoming.Count > 0)
        {
            SetMark(spr, incoming.Dequeue());

            if (incoming.Count == 0)
            {
                landing = true;
                landing_left = Along(spr.transform.localPosition) - Along(Slot(sprite_count));
            }
        }
        else
        {
            SetMark(spr, blur_marks[Random.Range(0, blur_marks.Count)]);
        }
    }

    /// <summary>
    /// Puts the sprites back in their rest slots with the result in the visible rows.
    /// </summary>
    void Rest()
    {
        for (int k = 0; k < sprites.Count; k++)
        {
            sprites[k].transform.localPosition = Slot(sprites.Count - k);

            if (k > 0)
                SetMark(sprites[k], result[k - 1]);
        }

        sprites[0].gameObject.SetActive(false);
    }

    void SetMark(UIBarabanSprite spr, MarkInfo mark)
    {
        spr.markInfo = mark;
        spr.atlas = mark.spriteAtlas;
        spr.spriteName = mark.spriteName;
    }

    float Pitch()
    {
        if (rotateDirection == ERotateDirection.Left || rotateDirection == ERotateDirection.Right)
            return visible_size.x / sprite_count;

        return visible_size.y / sprite_count;
    }

    /// <summary>
    /// The unit vector against the turn, from the finish edge toward the start edge.
    /// </summary>
    Vector3 Upstream()
    {
        switch (rotateDirection)
        {
            case ERotateDirection.Up: return new Vector3(0, -1, 0);
            case ERotateDirection.Left: return new Vector3(1, 0, 0);
            case ERotateDirection.Right: return new Vector3(-1, 0, 0);
            default: return new Vector3(0, 1, 0);
        }
    }

    float Along(Vector3 v)
    {
        Vector3 u = Upstream();
        return v.x * u.x + v.y * u.y;
    }

    /// <summary>
    /// Slot idx as UIBarabanTools.GenerateSprite places it: idx pitches from the finish edge.
    /// </summary>
    Vector3 Slot(int idx)
    {
        return finish_position + Upstream() * (Pitch() * idx);
    }
}
