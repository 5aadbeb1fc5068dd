/// <summary>
/// The three stages of a theme activity, in declared order: not started, preparing, started.
/// </summary>
public enum EThemeActivityState
{
    NotStarted,
    Prepare,
    Started
}
