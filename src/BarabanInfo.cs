using UnityEngine;

/// <summary>
/// What UIBarabanTools.GenerateBaraban needs to build one reel: its id, its place under the slot,
/// the way it turns and how many marks it shows.
/// </summary>
public class BarabanInfo
{
    public int id;
    public Vector3 pos;
    public ERotateDirection rotate_direction;
    public int marks_on_screen;

    public BarabanInfo(int id, Vector3 pos, ERotateDirection rotate_direction, int marks_on_screen)
    {
        this.id = id;
        this.pos = pos;
        this.rotate_direction = rotate_direction;
        this.marks_on_screen = marks_on_screen;
    }
}
