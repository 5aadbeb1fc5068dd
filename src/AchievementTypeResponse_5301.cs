/*
 * Response 5301: the category list plus a default Achievement list.
 */
using System.Collections.Generic;

public class AchievementTypeResponse_5301
{
    public List<AchievementType> list;
    public List<Achievement> defaultList;
}
