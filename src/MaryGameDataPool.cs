/*
 * Keeps the client state of the Mary mini-game: the bet per slot, payout odds in a normal and a
 * crazy-mode table, heat counters and the last spin result. SetAllBet, AddBetOne and SetMaxBetOne
 * each ask MaryGameController to refresh the bet amount after changing BetNum. SetBetNum and
 * SaveBetNumConfig load and save BetNum in PlayerPrefs. UpdateOdds and UpdateSpinResult apply
 * server responses 7001 and 7002, and both pass the heat data to updateHead first.
 */
using System;
using System.Text;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;


public static class MaryGameDataPool
{
    public static int[] BetOdds = new int[] { 2, 4, 8, 10, 15, 20, 30, 40, 50, 100, 200 };

    public static int[] BetOddsCZ = new int[] { 2, 4, 8, 10, 15, 20, 30, 40, 50, 100, 200 };
    
    public static ulong BetMoney;
    /// <summary>
    /// Bet count for each of the nine slots; AddBetOne cycles a slot through 0 to 9, and
    /// TotalAmount multiplies the sum of all slots by BetMoney.
    /// </summary>
    public static int[] BetNum = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 };
    public static int[] RollResult = new int[]{1};
    public static MaryWinType RollResultType = MaryWinType.Normal;
    public static ulong RollResultWinMoney = 0;


    public static int AutoSpin;
    public static bool isCrazyMode = false;
    public static int heatFree = 0;
    public const int MaxHeatFree = 3;
    public static int headVal = 0;
    public static ulong Fans = 0;
    public static ulong FansBetMoney = 0;
    public static bool isFull = false;
    public static bool isMultiWin = false;

    public static ulong RoundLastTotalWinMoney = 0;
    public static ulong RoundTotalWinMoney = 0;

    public static int GetBetOdds(int index) {
        if (isCrazyMode) {
           return BetOddsCZ[index];
        }
        return BetOdds[index];
    }

    //设置上一次下注成绩
    public static void SetBetNum() {
        // Reads at most nine comma-separated values. Convert.ToInt32 accepts the spaces in the
        // default string, and a shorter saved list leaves the remaining slots unchanged.
        string[] numStr = PlayerPrefs.GetString("MaryBet_BetNum", "1, 1, 1, 1, 1, 1, 1, 1, 1").Split(',');
        for (int i = 0; i < numStr.Length && i < 9; i++) {
            BetNum[i] = Convert.ToInt32(numStr[i]);
        }
    }

    public static void SaveBetNumConfig() {
        string numStr =string.Empty;
        foreach (int val in BetNum) {
            numStr+= val + ",";
        }
        numStr = numStr.TrimEnd(',');
        PlayerPrefs.SetString("MaryBet_BetNum", numStr);
    }

    public static bool IsWinJS() {
        // True only when the result is the two-element pair 0,0 and every slot holds the maximum
        // bet of 9.
        if (RollResult.Length == 2 && RollResult[0] == 0 && RollResult[1] == 0) {
            foreach (int bet in BetNum) {
                if (bet != 9) {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    public static ulong TotalAmount
    {
        get
        {
            int totalNum = 0;
            foreach (int val in BetNum) {
                totalNum += val;
            }
            return (ulong)totalNum * BetMoney;
        }
    }

    public static int TotalBetNum 
    {
        get
        {
            int totalNum = 0;
            foreach (int val in BetNum)
            {
                totalNum += val;
            }
            return totalNum;
        }
    }

    public static void SetMaxBet()
    {
        SetAllBet(9);
    }

    public static void SetAllBet(int val)
    {
        for (int i = 0; i < BetNum.Length; i++)
        {
            BetNum[i] = val;
        }
        AppPool.GetController<MaryGameController>().UpdateBetMoney();
    }

    public static void AddBetOne(int index)
    {
        // Wraps around, so a slot at 9 goes back to 0.
        if (BetNum[index] >= 9)
        {
            BetNum[index] = 0;
        }
        else
        {
            BetNum[index]++;
        }
        AppPool.GetController<MaryGameController>().UpdateBetMoney();
    }

    public static void SetMaxBetOne(int index)
    {
        BetNum[index] = 9;
        AppPool.GetController<MaryGameController>().UpdateBetMoney();
    }

    public static ulong GetSpinIndexMoney(int index)
    {
        // Bar100 and Bar200 share slot 8's bet, JS pays nothing, and every other symbol uses slot
        // type-1. Example: symbol 3 with a bet of 2, the default odds of 8 and BetMoney 100 pays
        // 2*8*100 = 1600.
        EMarySymbolType type = (EMarySymbolType)MaryGameMgr.SymbolMap[index];
        int num=0;
        switch (type)
        {
            case EMarySymbolType.Bar100:
            case EMarySymbolType.Bar200: 
                num = BetNum[8];
                break;
            case EMarySymbolType.JS:
                break;
            default:
                num = BetNum[(int)type - 1];
                break;
        }
        if (num == 0)
        {
            return 0;
        }
        return (ulong)(num * GetBetOdds((int)type - 1)) * BetMoney;
    }

    public static int getMoveStep() {
        // While free heat spins remain, the step is 4. Otherwise headVal sets it: 61 to 120 gives
        // 2, 121 to 199 gives 3, and 200 or more gives 4.
        if (heatFree > 0) {
            return 4;
        }
        int moveStep = 1;

        if (headVal > 60 && headVal <= 120)
        {
            moveStep = 2;
        }
        else if (headVal > 120 && headVal <= 199)
        {
            moveStep = 3;
        }
        else if (headVal >= 200)
        {
            moveStep = 4;
        }
        return moveStep;
    }

    public static void UpdateOdds(MaryGameOddsResponse_7001 data)
    {
        updateHead(data.heat);

        // Precondition: the list holds at most eleven entries, the size of BetOdds; a shorter list
        // leaves the tail of the array unchanged.
        for (int i = 0; i < data.list.Length; i++) {
            BetOdds[i] = data.list[i];
        }

        if (data.heat_list != null)
        {
            for (int i = 0; i < data.heat_list.Length; i++)
            {
                BetOddsCZ[i] = data.heat_list[i];
            }
        }
    }

    public static void UpdateSpinResult(MaryGameSpinResponse_7002 data)
    {
        updateHead(data.heat);

        int isWin = data.isWin;
        // A zero isWin is treated as 1 before the cast to MaryWinType.
        if (isWin == 0) {
            isWin = 1;
        }


        RollResultType = (MaryWinType)isWin;
        RollResult = data.symbol;
        isMultiWin = RollResult.Length > 2;

        // A Scatter result is reordered by drawing symbols at random from a copy and filling the
        // array from the end. List.Remove drops only the first equal value, so duplicate symbols
        // are kept.
        if (RollResultType == MaryWinType.Scatter) {
            List<int> scatterSymbol = RollResult.ToList<int>();
            RollResult = new int[scatterSymbol.Count];
            for (int i = scatterSymbol.Count; i-- > 0; ) {
                RollResult[i] = scatterSymbol[UnityEngine.Random.Range(0, scatterSymbol.Count)];
                scatterSymbol.Remove(RollResult[i]);
            }
        }

        // A two-symbol result is treated as Scatter, whatever type the server sent.
        if (RollResult.Length == 2) {
            RollResultType = MaryWinType.Scatter;
        }

        // Symbols arrive one-based and are stored zero-based.
        for (int i = 0; i < RollResult.Length; i++)
        {
            RollResult[i]-=1;
        }
        RollResultWinMoney = data.prize;
        RoundTotalWinMoney = 0;
        RoundLastTotalWinMoney = 0;
        AppPool.UpdateUserData(data.user, true);
    }

    static void updateHead(MaryGameHeatItemData data) {

        headVal = data.heat_val;
        Fans = data.fans;
        isFull = data.isFull;
        // When free heat spins start or are running, the fans value moves into FansBetMoney and
        // Fans is zeroed. heatFree is updated only after this check, so the previous count still
        // takes part in it.
        if (data.heat_free > 0 || heatFree > 0) {
            FansBetMoney = data.fans;
            Fans = 0;
        }
        heatFree = data.heat_free;

    }
}
