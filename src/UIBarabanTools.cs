/*
 * Static helpers that lay out a UIBaraban and its sprites in local coordinates and wrap sprites as
 * they scroll. CalcProperties derives the visible rectangle, centred on the origin, and the start
 * and finish positions along the rotation axis. GenerateSprite places sprites relative to
 * finish_position using those values, and CheckSpritePosition moves a sprite that has passed
 * finish_position back to start_position. GenerateBaraban creates the UIBaraban object under a
 * UISlotController and passes it the initial marks through Generate.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBarabanTools
{
    public static UIBarabanSprite GenerateSprite(UIBaraban baraban, MarkInfo markInfo, int idx)
    {
        GameObject spriteObj = new GameObject("BarabanSprite");
        spriteObj.transform.parent = baraban.transform;
        spriteObj.transform.localScale = Vector3.one;
        spriteObj.transform.localPosition = Vector3.zero;

        UIBarabanSprite spr = spriteObj.AddComponent<UIBarabanSprite>();

        spr.markInfo = markInfo;
        spr.atlas = markInfo.spriteAtlas;
        spr.spriteName = markInfo.spriteName;
        spr.MakePixelPerfect();

        // Sprites sit one cell apart (visible length divided by sprite_count), starting at
        // finish_position and stepping back toward start_position; a direction matching no case
        // leaves the sprite at the origin. Example: Down, visible height 300 and 3 sprites give a
        // cell of 100 and a finish y of -200, so idx 0, 1 and 2 land at -200, -100 and 0.
        Vector3 pos = Vector3.zero;

        switch (baraban.rotateDirection)
        {
            case ERotateDirection.Down:
                float y = baraban.visible_size.y / baraban.sprite_count;
                pos.y = baraban.finish_position.y + y * idx;
                break;

            case ERotateDirection.Up:
                float y1 = baraban.visible_size.y / baraban.sprite_count;
                pos.y = baraban.finish_position.y - y1 * idx;
                break;

            case ERotateDirection.Left:
                float x = baraban.visible_size.x / baraban.sprite_count;
                pos.x = baraban.finish_position.x + x * idx;
                break;

            case ERotateDirection.Right:
                float x1 = baraban.visible_size.x / baraban.sprite_count;
                pos.x = baraban.finish_position.x - x1 * idx;
                break;
        }

        spr.transform.localPosition = pos;

        return spr;
    }

    /// <summary>
    /// Only the component of start_position and finish_position along the rotation axis is written;
    /// the other component keeps its old value. Both ends lie half a cell beyond the visible edges.
    /// Example: Down, height 300 and 3 sprites give a cell of 100, a start y of 150 + 50 = 200 and
    /// a finish y of -150 - 50 = -200.
    /// </summary>
    public static void CalcProperties(UIBaraban baraban)
    {
        Rect visible_rect = new Rect();
        visible_rect.xMin = -baraban.visible_size.x * 0.5f;
        visible_rect.yMin = -baraban.visible_size.y * 0.5f;
        visible_rect.xMax = baraban.visible_size.x * 0.5f;
        visible_rect.yMax = baraban.visible_size.y * 0.5f;
        baraban.visible_rect = visible_rect;

        float offset_y = 0.0f;
        float offset_x = 0.0f;

        switch (baraban.rotateDirection)
        {
            case ERotateDirection.Down:
                offset_y = baraban.visible_size.y / baraban.sprite_count;
                baraban.start_position.y = baraban.visible_size.y / 2.0f + offset_y * 0.5f;
                baraban.finish_position.y = -baraban.visible_size.y / 2.0f - offset_y * 0.5f;
                break;

            case ERotateDirection.Up:
                offset_y = baraban.visible_size.y / baraban.sprite_count;
                baraban.start_position.y = -baraban.visible_size.y / 2.0f - offset_y * 0.5f;
                baraban.finish_position.y = baraban.visible_size.y / 2.0f + offset_y * 0.5f;
                break;

            case ERotateDirection.Left:
                offset_x = baraban.visible_size.x / baraban.sprite_count;
                baraban.start_position.x = baraban.visible_size.x / 2.0f + offset_x * 0.5f;
                baraban.finish_position.x = -baraban.visible_size.x / 2.0f - offset_x * 0.5f;
                break;

            case ERotateDirection.Right:
                offset_x = baraban.visible_size.x / baraban.sprite_count;
                baraban.start_position.x = -baraban.visible_size.x / 2.0f - offset_x * 0.5f;
                baraban.finish_position.x = baraban.visible_size.x / 2.0f + offset_x * 0.5f;
                break;
        }
    }

    /// <summary>
    /// Returns how much of the transform sticks out below and above the visible rectangle, as
    /// fractions of its scaled height. Only Down is handled; every other direction, or a null
    /// argument, yields an all-zero Rect. Example: localPosition.y -140, localScale.y 40 and
    /// visible yMin -150 give a bottom edge of -160, so yMin = 10 / 40 = 0.25.
    /// </summary>
    public static Rect GetVisibleCoeffs(UIBaraban baraban, Transform trans)
    {
        Rect result = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
        if (baraban == null || trans == null)
            return result;

        switch (baraban.rotateDirection)
        {
            case ERotateDirection.Down:
                float y1 = trans.localPosition.y - trans.localScale.y * 0.5f;
                float y2 = trans.localPosition.y + trans.localScale.y * 0.5f;

                if (y1 <= baraban.visible_rect.yMin)
                    result.yMin = (baraban.visible_rect.yMin - y1) / trans.localScale.y;

                if (y2 >= baraban.visible_rect.yMax)
                    result.yMax = (y2 - baraban.visible_rect.yMax) / trans.localScale.y;

                Debug.LogWarning(result.yMin);

                break;
        }

        return result;
    }

    public static UIBaraban GenerateBaraban(BarabanInfo bi, UISlotController parent, List<MarkInfo> initMarks)
    {
        GameObject obj = new GameObject("Baraban" + bi.id);
        obj.transform.parent = parent.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = bi.pos;

        UIBaraban baraban = obj.AddComponent<UIBaraban>();
        baraban.id = bi.id;
        baraban.rotateDirection = bi.rotate_direction;
        baraban.sprite_count = bi.marks_on_screen;
        // The width is fixed at 170, while the height comes from the panel on
        // UISlotController.instance, so that singleton must be set and must carry a UIPanel before
        // this runs.
        baraban.visible_size = new Vector2(170, UISlotController.instance.GetComponent<UIPanel>().GetViewSize().y);

        baraban.Generate(initMarks);

        return baraban;
    }

    /// <summary>
    /// When a sprite reaches or passes finish_position along the direction, it is moved to
    /// start_position plus its overshoot, which keeps the spacing between sprites. The method
    /// returns true only when a wrap happened. Example: Down, start y 200, finish y -200, and a
    /// sprite at -205 moves to 195.
    /// </summary>
    public static bool CheckSpritePosition(UIBarabanSprite sprite, UIBaraban baraban)
    {
        bool result = false;

        switch (baraban.rotateDirection)
        {
            case ERotateDirection.Down:
                if (sprite.transform.localPosition.y <= baraban.finish_position.y)
                {
                    sprite.transform.localPosition = baraban.start_position + (sprite.transform.localPosition - baraban.finish_position);
                    result = true;
                }
                break;

            case ERotateDirection.Up:
                if (sprite.transform.localPosition.y >= baraban.finish_position.y)
                {
                    sprite.transform.localPosition = baraban.start_position + (sprite.transform.localPosition - baraban.finish_position);
                    result = true;
                }
                break;

            case ERotateDirection.Left:
                if (sprite.transform.localPosition.x <= baraban.finish_position.x)
                {
                    sprite.transform.localPosition = baraban.start_position + (sprite.transform.localPosition - baraban.finish_position);
                    result = true;
                }
                break;

            case ERotateDirection.Right:
                if (sprite.transform.localPosition.x >= baraban.finish_position.x)
                {
                    sprite.transform.localPosition = baraban.start_position + (sprite.transform.localPosition - baraban.finish_position);
                    result = true;
                }
                break;
        }

        return result;
    }
}
