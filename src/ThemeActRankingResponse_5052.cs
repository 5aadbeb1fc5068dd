/*
 * A ranking response holds a list of ThemeActRankingData rows, one separate user row and a type.
 * Each row carries rank, country, name, face and level, an unsigned 64-bit integral, prize, image,
 * user id and description.
 */
using System.Collections.Generic;

public class ThemeActRankingResponse_5052
{
    public List<ThemeActRankingData> list;
    public ThemeActRankingData user;
    public int type;
}

public class ThemeActRankingData
{
    public int rank;
    public string country;
    public string roleName;
    public int faceId;
    public int level;
    public ulong integral;
    public int type;
    public int prize;
    public string image;
    public string userId;
    public string description;
}
