/*
 * A rank response holds a list of rows, each with rank, role name, face id, an unsigned 64-bit
 * integral, level and user id. The list comes with a moneyType and an award value.
 */
using System.Collections.Generic;

public class ThemeActivityRankDataResponse_5053
{
    public List<ThemeActivityRankItemData> list;
    public int moneyType;
    public int award;
}

public class ThemeActivityRankItemData
{
    public int rank;
    public string roleName;
    public int faceId;
    public ulong integral;
    public int level;
    public string userId;
}
