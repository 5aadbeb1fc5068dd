/// <summary>
/// Chat channel, sent and received as the int type of 5004/6004.
/// </summary>
public enum EChatType
{
    None = 0,
    World = 1,
    Friend = 2,
    Private = 3,
    System = 4
}
