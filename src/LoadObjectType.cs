/// <summary>
/// Kinds of resource a loader can request; each selects the callback signature and asset type.
/// </summary>
public enum LoadObjectType
{
    Bytes,
    Text,
    GameObject,
    Animation,
    Audio,
    Texture,
    Mesh,
    Animator,
    General,
}
