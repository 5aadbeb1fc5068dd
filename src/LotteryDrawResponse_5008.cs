/*
 * Draw result: jagged symbol grid, Line_5008 list, extra data, user and rank data.
 */
using System.Collections.Generic;

public class LotteryDrawResponse_5008
{
    public int[][] symbol;
    public List<Line_5008> line;
    public Other_5008 other;
    public UserDataResponse_5003 user;
    public ThemeActivityRankDataResponse_5053 rank;
}
