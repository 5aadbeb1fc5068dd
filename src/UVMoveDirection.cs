/// <summary>
/// Names the axis a UV movement runs along: vertical or horizontal.
/// </summary>
public enum UVMoveDirection
{
    Vertical,
    Horizontal,
}
