/// <summary>
/// A sprite on a reel that knows which mark it shows.
/// </summary>
public class UIBarabanSprite : UISprite
{
    public MarkInfo markInfo;
}
