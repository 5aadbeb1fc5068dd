/*
 * Response 5302: the requested type and its Achievement entries.
 */
using System.Collections.Generic;

public class AchievementListResponse_5302
{
    public int type;
    public List<Achievement> list;
}
