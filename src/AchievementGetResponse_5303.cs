/// <summary>
/// Response 5303: the achievement id and the resulting GoldData.
/// </summary>
public class AchievementGetResponse_5303
{
    public int aid;
    public GoldData gold;
}
