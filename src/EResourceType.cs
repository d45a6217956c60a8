/// <summary>
/// Kinds of resource ResourcesDownloader hands out; only textures exist here.
/// </summary>
public enum EResourceType
{
    texture
}
