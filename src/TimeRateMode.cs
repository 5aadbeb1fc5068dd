/// <summary>
/// Time rate mode, either Linear or Exp.
/// </summary>
public enum TimeRateMode
{
    Linear,
    Exp,
}
