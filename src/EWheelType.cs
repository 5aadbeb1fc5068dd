/// <summary>
/// Wheel kinds named Money, Diamond and Free, numbered 0 to 2 in declared order.
/// </summary>
public enum EWheelType
{
    Money,
    Diamond,
    Free
}
