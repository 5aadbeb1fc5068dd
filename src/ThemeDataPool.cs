/*
 * Holds shared static state for one slot theme's spin: the latest bet result, the symbol grid
 * shown after a spin, the symbols placed as reels stop, and BN counts per payline.
 * UpdateFrontSymbol fills the result grid and then recounts BN per line. ReplacePreFrontSymbol
 * copies result columns into the stopping grid, so it needs both grids to have rows already. Theme
 * lookups read ThemeConfig and fall back to defaults.
 */
using System;
using System.Collections.Generic;

//主题数据池
public static class ThemeDataPool {
    //当前主题ID
    public static int CurrentThemeId;
    //当前已开启主题List
    public static List<int> LstOpenTheme;
    //总下注
    public static ulong TotalAmount = 0;
    /// <summary>
    /// Cell indices used by AddEchoSymbol and WinLineMap pack position as row * 5 + column, so
    /// these sizes and the literal 5 used below must stay in step.
    /// </summary>
    public const int TotalRow = 3;
    public const int TotalColumn = 5;
    public const int TotalLine = 9;
    //每条线上BN图标的个数
    public static int[] lineBnNum = new int[TotalLine];
    //每行接触字符的个数 帅哥美女 不能超过一行5个
    public static Dictionary<int, SymbolIcon> dicEchoSymbol = new Dictionary<int, SymbolIcon>();
    //一次旋转中需要改变的图标 上面停止摆放的图标
    public static Dictionary<int, Dictionary<int, SymbolType>> dicPreFrontSymbol = new Dictionary<int, Dictionary<int, SymbolType>>();
    //界面里面的图片
    public static Dictionary<int, Dictionary<int, SymbolType>> dicSpinResultSymbol = new Dictionary<int, Dictionary<int, SymbolType>>();
    /// <summary>
    /// Winning lines from the latest bet result; UpdateBetResult clears and refills it on every
    /// call.
    /// </summary>
    public static List<Line_5008> lstLine = new List<Line_5008>();
    /// <summary>
    /// One shared instance whose fields UpdateBetResult overwrites in place, so code holding this
    /// reference sees each new result.
    /// </summary>
    public static Other_5008 betOtherInfo = new Other_5008();
    //自动Spin
    public static int AutoSpin;
    public static bool isFirstLoadSymbol = true;
    //小游戏场次
    public static int SmallGameScore = 100;
    //小游戏类型
    public static int SmallGameType = 0;

    public static void UpdateBetResult(LotteryDrawResponse_5008 data) {
        lstLine.Clear();
        if (null != data.line && data.line.Count > 0) {
            for(int i = 0; i < data.line.Count; i++) {
                // With fewer than 9 lines bet, a line of 5 BN symbols is left out of the kept
                // winning lines; with all 9 lines bet it is kept.
                if (WayLineMgr.LineNumber < TotalLine && data.line[i].symbol == (int)SymbolType.BN && data.line[i].num == TotalColumn) {
                    continue;
                }

                lstLine.Add(data.line[i]);
            }
        }

        betOtherInfo.point = data.other.point;
        betOtherInfo.prizeTotal = data.other.prizeTotal;
        betOtherInfo.free = data.other.free;
        betOtherInfo.maxBn = data.other.maxBn;
        betOtherInfo.wd = data.other.wd;

        AppPool.UpdateUserData(data.user, true);
    }

    /// <summary>
    /// True only when all 9 lines are bet and the result's wd field is above zero.
    /// </summary>
    public static bool IsWinJs() {
        if (WayLineMgr.LineNumber == TotalLine && betOtherInfo.wd > 0) {
            return true;
        }
        return false;
    }

    public static void AddEchoSymbol(int lineNum, int columnType, SymbolIcon symbolIcon) {
        symbolIcon.LineNum = lineNum;

        int columnIndex = lineNum * 5 + columnType;
        if (dicEchoSymbol.ContainsKey(columnIndex)) {
            dicEchoSymbol[columnIndex] = symbolIcon;
        } else {
            dicEchoSymbol.Add(columnIndex, symbolIcon);
        }
    }
    /// <summary>
    /// 添加当前主题每条线，每列 停止的符号
    /// </summary>
    /// <param name="lineNum"></param>
    /// <param name="columnType"></param>
    /// <param name="symbolType"></param>
    public static void AddPreFrontSymbol(int lineNum, int columnType, SymbolType symbolType) {
        // Creates the row's inner map on first use and overwrites an existing column, so repeated
        // calls never throw on duplicates.
        if (dicPreFrontSymbol.ContainsKey(lineNum)) {
            if (dicPreFrontSymbol[lineNum].ContainsKey(columnType)) {
                dicPreFrontSymbol[lineNum][columnType] = symbolType;
            } else {
                dicPreFrontSymbol[lineNum].Add(columnType, symbolType);
            }
        } else {
            dicPreFrontSymbol.Add(lineNum, new Dictionary<int, SymbolType>() { { columnType, symbolType } });
        }
    }

    /// <summary>
    /// Copies one column of the spin result into the stopping grid for every result row. Each row
    /// must already exist in dicPreFrontSymbol, and that column must exist in the result row, or
    /// the indexers throw KeyNotFoundException.
    /// </summary>
    public static void ReplacePreFrontSymbol(int columnIndex) {
        foreach(KeyValuePair<int, Dictionary<int, SymbolType>> kv in dicSpinResultSymbol) {
            dicPreFrontSymbol[kv.Key][columnIndex] = kv.Value[columnIndex];
        }
    }

    /// <summary>
    /// 更新旋转结果的符号
    /// </summary>
    /// <param name="symbolData"></param>
    public static void UpdateFrontSymbol(int[][] symbolData) {
        // Outer index is the row and inner index the column, matching what countBNNum reads back
        // as rindex / 5 and rindex % 5.
        for (int i = 0; i < symbolData.Length; i++) {
            for (int j = 0; j < symbolData[i].Length; j++) {

                SymbolType sType = (SymbolType)symbolData[i][j];

                if (dicSpinResultSymbol.ContainsKey(i)) {
                    if (dicSpinResultSymbol[i].ContainsKey(j)) {
                        dicSpinResultSymbol[i][j] = sType;
                    } else {
                        dicSpinResultSymbol[i].Add(j, sType);
                    }
                } else {
                    dicSpinResultSymbol.Add(i, new Dictionary<int, SymbolType>() { { j, sType } });
                }
            }
        }

        // Counting runs only after the whole grid is stored, because each payline reads cells from
        // every row.
        countBNNum();
    }

    /// <summary>
    /// 统计SpinResult每条线的 BulletsNum
    /// </summary>
    static void countBNNum() {
        // A new array is made each time, so an array reference taken before this call keeps the
        // old counts.
        lineBnNum = new int[TotalLine];

        for (int i = 0; i < TotalLine; i++) {
            for (int j = 0; j < 5; j++) {
                // For payline i and reel j, WinLineMap gives a cell index: 7 maps to row 7 / 5 = 1
                // and column 7 % 5 = 2.
                int rindex = WayLineMgr.WinLineMap[i, j];
                int r = rindex / 5;
                int c = rindex % 5;

                SymbolType symbolType = dicSpinResultSymbol[r][c];

                // BN in the last column (index 4) is not counted, so a line's count runs from 0 to
                // 4. A grid cell absent from dicSpinResultSymbol throws KeyNotFoundException.
                if (symbolType == SymbolType.BN && c != 4) {
                    lineBnNum[i]++;
                }
            }
        }

    }
    /// <summary>
    /// 根据主题ID获取主题名称
    /// </summary>
    /// <param name="themeid">Themeid.</param>
    public static string GetThemeName(int themeid)
    {
        // An unknown theme id gives an empty string here and in GetThemeMiniGameName, and Normal
        // from GetThemeType.
        ThemeConfig tc = ConfigDataPool.Select<ThemeConfig>(themeid);
        if (tc != null)
        {
            return tc.ThemeName;
        }
        return string.Empty;
    }
	 /// <summary>
    /// 根据主题ID获取小游戏名称
    /// </summary>
    /// <param name="themeid">Themeid.</param>
    public static string GetThemeMiniGameName(int themeid)
    {
        ThemeConfig tc = ConfigDataPool.Select<ThemeConfig>(themeid);
        if (tc != null)
        {
			return tc.MiniGameName;
        }
        return string.Empty;
    }
    /// <summary>
    /// 根据主题ID获取小游戏模式
    /// </summary>
    public static EThemeType GetThemeType(int themeid)
    {
        ThemeConfig tc = ConfigDataPool.Select<ThemeConfig>(themeid);
        if (tc != null)
        {
            return (EThemeType)tc.Type;
        }
        return EThemeType.Normal;
    }
}
