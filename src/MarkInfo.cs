/// <summary>
/// One kind of reel mark: its type and the atlas sprite that draws it. Regular marks are
/// mark_01 to mark_12 of the marks atlas; wild, scatter and bonus come from their own atlases.
/// The sprite name identifies the mark, e.g. in SpinResult's pay table.
/// </summary>
public class MarkInfo
{
    public EExtraMarkType markType;
    public UIAtlas spriteAtlas;
    public string spriteName;

    public MarkInfo(EExtraMarkType markType, UIAtlas spriteAtlas, string spriteName)
    {
        this.markType = markType;
        this.spriteAtlas = spriteAtlas;
        this.spriteName = spriteName;
    }
}
