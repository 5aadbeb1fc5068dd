/// <summary>
/// A tutorial step (Id = EHelperType * 10 + step): text, the child named Highlight of frame FrameId
/// with an arrow at Offset turned by Rotate, and the step that follows.
/// </summary>
public class HelperConfig : IObject
{
    public int Id;
    public int NextId;
    public string Content;
    public string FrameId;
    public string Highlight = string.Empty;
    public float[] Offset;
    public float Rotate;
    public bool IsBlack;
    public bool IsAutoNext;

    public int UniqueID
    {
        get { return Id; }
    }
}
