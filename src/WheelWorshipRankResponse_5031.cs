/*
 * Response holding a list of ranking rows and a last-worship time value.
 */
using System.Collections.Generic;

public class WheelWorshipRankResponse_5031
{
    public List<ThemeActRankingData> list;
    public int lastWorshipTime;
}
