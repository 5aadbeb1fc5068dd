/// <summary>
/// Tutorial line: a step id is type * 10 + step; each type is one digit of the saved progress.
/// </summary>
public enum EHelperType
{
    NewPlayer = 0,
    LevelUp = 1,
    Achievement = 2,
    Chat = 3,
    Friend = 4
}
