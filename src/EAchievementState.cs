/// <summary>
/// Achievement.status; also the index of AchieveInfoItem.spStateBG.
/// </summary>
public enum EAchievementState
{
    NotDone = 0,
    CanGet = 1,
    GiveAward = 2
}
