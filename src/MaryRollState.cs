/// <summary>
/// Five states in declaration order, from Start through End.
/// </summary>
public enum MaryRollState
{
    Start,
    RollResult,
    AboutEnd,
    Finish,
    End
}
