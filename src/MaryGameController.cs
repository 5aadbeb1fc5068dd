/*
 * Connects the Mary fruit-machine screen to the game server. The request methods build the
 * 7001–7003 messages from the player's role name and id and send them, and the other public
 * methods pass results on to one cached MaryGameFrame. Most of those forwarding calls run only
 * while the frame is active, so results that arrive after it closes are dropped. A local region
 * below draws a spin outcome by weighted random choice, prices it, updates the heat counters and
 * settles gold directly in the shared pools.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using LitJson;

public class MaryGameController : AbsController
{
    private MaryGameFrame _frame;
    public MaryGameController()
    {
        // The frame is looked up once here, so every later call acts on this same instance.
        _frame = UIFrameUtil.GetFrame<MaryGameFrame>(FrameID.MaryGame);
    }

    /// <summary>
    /// 是否可以下注
    /// </summary>
    public void SetIsBet(bool isEnabled)
    {
        if (_frame.Actived)
        {
            _frame.SetIsBet(isEnabled, false);
        }
    }

    /// <summary>
    /// 滚动下注结果
    /// </summary>
    public void SpinBet()
    {
        if (_frame.Actived)
        {
            _frame.SpinBet();
        }
    }

    /// <summary>
    /// 显示水果机结果
    /// </summary>
    public void EchoResult()
    {
        if (_frame.Actived)
        {
            _frame.EchoResult();
        }
    }

    /// <summary>
    /// 更新下注额度
    /// </summary>
    public void UpdateBetMoney()
    {
        if (_frame.Actived)
        {
            _frame.UpdateBetMoney();
        }
    }

    /// <summary>
    /// 更新赔率
    /// </summary>
    public void UpdateBetOdds()
    {
        if (_frame.Actived)
        {
            _frame.UpdateBetOdds();
            // The out-money state is recomputed right after the odds are refreshed, in that order.
            _frame.SetOutMoneyState();
        }
    }

    public void RequestBetOdds()
    {
        MaryGameOddsRequest_7001 data = new MaryGameOddsRequest_7001()
        {
            roleName = AppPool.GData.RoleName,
            roleId = AppPool.GData.RoleId
        };

        AppPool.HttpGameAction.SendToGameServer<MaryGameOddsRequest_7001>(WebProtocol.MaryGameOdds_7001, data, 0);
    }

    public void RequestOutMoney()
    {
        MaryGameOutMoneyRequest_7003 data = new MaryGameOutMoneyRequest_7003()
        {
            roleName = AppPool.GData.RoleName,
            roleId = AppPool.GData.RoleId
        };
        AppPool.HttpGameAction.SendToGameServer<MaryGameOutMoneyRequest_7003>(WebProtocol.MaryGameOutMoney_7003, data, 0);
    }

    public void ShowOutMoney()
    {
        if (_frame.Actived)
        {
            _frame.ShowOutMoney();
        }
    }

    public void RequestSpinBet()
    {
        // The spin request takes the selection in MaryGameDataPool.BetNum and the stake in
        // BetMoney as they stand at call time, so set both before calling.
        MaryGameSpinRequest_7002 data = new MaryGameSpinRequest_7002()
        {
            roleName = AppPool.GData.RoleName,
            roleId = AppPool.GData.RoleId,
            list = MaryGameDataPool.BetNum,
            bet = MaryGameDataPool.BetMoney
        };

        AppPool.HttpGameAction.SendToGameServer<MaryGameSpinRequest_7002>(WebProtocol.MaryGameSpin_7002, data, 0);
    }

    public void ReceiveSpinResult()
    {
        if (_frame.Actived)
        {
            _frame.RollBetResult();
        }
    }

    public void ReceiveSpinErrorResult()
    {
        if (_frame.Actived)
        {
            _frame.ReceiveSpinErrorResult();
        }
    }

    public void AddWinMoney()
    {
        // Unlike the other forwarders, this one does not check Actived first.
        _frame.AddWinMoney();
    }

    #region 本地模块

    /// <summary>
    /// Picks one of three outcome kinds with weights 90/5/5 (normal, train, free), fills RollResult
    /// with 1-based positions, converts them to 0-based, then pays out and updates heat and gold.
    /// </summary>
    private void setSpinResult()
    {
        //机率初始化
        int[] oddsList = { 90, 5, 5 };
        //随机获得结果类型
        int rollResultTypeIntex = getRandomIndex(oddsList);
        //结果类型数组
        int[] rollTypeOdds;

        //普通结果
        if (rollResultTypeIntex == 0)
        {
            rollTypeOdds = new int[] { 10000, 110, 28, 40, 10, 15, 100, 22, 80, 48, 80, 15, 12, 60, 32, 40, 80, 4, 1, 2, 80, 60, 24, 100 };
            // Index 0 has weight 10000 out of 11043 in total, so a normal outcome lands on it
            // about 91% of the time.
            int randSYmbolIntex = getRandomIndex(rollTypeOdds);
            if (randSYmbolIntex == 0)
            {
                // Position 1 comes with a second draw from the same table, so this result has two
                // entries and is marked Scatter.
                MaryGameDataPool.RollResult = new int[] { randSYmbolIntex + 1, getRandomIndex(rollTypeOdds) + 1 };
                MaryGameDataPool.RollResultType = MaryWinType.Scatter;
            }
            else
            {
                MaryGameDataPool.RollResult = new int[] { randSYmbolIntex + 1 };
                MaryGameDataPool.RollResultType = MaryWinType.Normal;
            }
        }
        //集市结果
        else if (rollResultTypeIntex == 1)
        {
            MaryGameDataPool.RollResultType = MaryWinType.Train;
            MaryGameDataPool.RollResult = new int[UnityEngine.Random.Range(3, 8)];
            int[] startSymbol = { 3, 4, 5, 12, 6, 7, 15, 17, 11, 13, 14, 16, 10, 8, 9, 2, 18, 19, 1, 22, 20, 4, 23, 24 };
            int[] startSymbolOdds = { 100, 100, 9, 9, 9, 9, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 1, 1, 1, 1, 1, 1, 1 };

            MaryGameDataPool.RollResult = new int[7];
            int rollStartSymbol = startSymbol[getRandomIndex(startSymbolOdds)];
            for (int i = 0; i < MaryGameDataPool.RollResult.Length; i++)
            {
                // Walks backward around the 24-position ring, wrapping from 1 to 24: start 3 gives
                // 3, 2, 1, 24, 23, 22, 21.
                MaryGameDataPool.RollResult[i] = (24 + rollStartSymbol - i - 1) % 24 + 1;
            }
        }
        //免费
        else if (rollResultTypeIntex == 2)
        {
            MaryGameDataPool.RollResultType = MaryWinType.Scatter;
            List<int[]> curSYmbols = new List<int[]>();
            curSYmbols.Add(new int[] { 2, 7, 9, 11, 14, 17, 21, 24 });
            curSYmbols.Add(new int[] { 14, 16, 21, 22 });
            curSYmbols.Add(new int[] { 2, 4, 9, 11, 14, 17, 21, 24 });
            curSYmbols.Add(new int[] { 2, 7, 10, 14, 17, 21, 23, 24 });
            curSYmbols.Add(new int[] { 3, 4, 11, 14, 16, 21, 22, 24 });
            curSYmbols.Add(new int[] { 2, 4, 8, 9, 11, 15, 21, 23 });
            curSYmbols.Add(new int[] { 2, 7, 9, 13, 14, 16, 17, 22 });
            curSYmbols.Add(new int[] { 2, 4, 5, 7, 9, 11, 16, 24 });
            curSYmbols.Add(new int[] { 2, 4, 6, 10, 16, 17, 21, 22 });
            curSYmbols.Add(new int[] { 3, 4, 7, 9, 10, 11, 15, 23 });
            curSYmbols.Add(new int[] { 6, 7, 9, 12, 14, 15, 17, 22 });
            curSYmbols.Add(new int[] { 5, 10, 14, 17, 18, 21, 22, 24 });
            curSYmbols.Add(new int[] { 2, 8, 14, 15, 16, 20, 21, 23 });
            curSYmbols.Add(new int[] { 7, 11, 16, 17, 19, 21, 22, 24 });
            int[] curSYmbolOdds = { 100, 90, 50, 50, 40, 40, 30, 30, 30, 5, 5, 3, 2, 1 };

            List<int> rollSymbol = curSYmbols[getRandomIndex(curSYmbolOdds)].ToList();
            MaryGameDataPool.RollResult = new int[rollSymbol.Count];
            int i = rollSymbol.Count;

            // Fills the array from the end by drawing a random remaining value and removing it, so
            // the result is a shuffled copy of the chosen set with no repeats.
            while (i-- > 0)
            {
                MaryGameDataPool.RollResult[i] = rollSymbol[UnityEngine.Random.Range(0, rollSymbol.Count)];
                rollSymbol.Remove(MaryGameDataPool.RollResult[i]);
            }
        }

        for (int i = 0; i < MaryGameDataPool.RollResult.Length; i++)
        {
            // Shifts every entry from a 1-based position to a 0-based index before
            // GetSpinIndexMoney prices it.
            MaryGameDataPool.RollResult[i]--;
        }

        ulong rollResultWinMoney = 0;

        //isWinJs
        if (MaryGameDataPool.IsWinJS())
        {
            rollResultWinMoney = 5000000ul;
        }
        else
        {
            foreach (var item in MaryGameDataPool.RollResult)
            {
                rollResultWinMoney += MaryGameDataPool.GetSpinIndexMoney(item);
            }
        }

        //系统信息
        if (MaryGameDataPool.heatFree > 0)
        {
            // While free heat spins remain, each spin only uses one up; otherwise heat rises by 2
            // per spin, and on reaching 200 the free counter is refilled to MaxHeatFree.
            MaryGameDataPool.heatFree--;
        }
        else
        {
            MaryGameDataPool.headVal += 2;
            // The offset is an integer from -500 to 499, since the upper bound is exclusive.
            MaryGameDataPool.Fans = 2000ul + (ulong)UnityEngine.Random.Range(-500, 500);
            if (MaryGameDataPool.headVal >= 200)
            {
                MaryGameDataPool.heatFree = MaryGameDataPool.MaxHeatFree;
            }
        }

        MaryGameDataPool.RollResultWinMoney = rollResultWinMoney;
        // The full stake is debited and the win credited before the lobby refreshes its money
        // display.
        AppPool.MData.Gold1 -= MaryGameDataPool.TotalAmount;
        AppPool.MData.Gold1 += rollResultWinMoney;
        AppPool.GetController<LobbyController>().UpdateMoney(false, false, false);
        MaryGameDataPool.RoundTotalWinMoney = 0;
        MaryGameDataPool.RoundLastTotalWinMoney = 0;

    }

    /// <summary>
    /// 
    /// 按概率比例随机获得索引
	/// 数组元素值总和为基数
	/// 元素值为百分比概率值
	/// 元素值区域所对应的索引即为所得随机索引
    /// </summary>
    int getRandomIndex(int[] oddslist)
    {
        // Draws r in [0, sum) and returns the first index whose running total exceeds r: for {90,
        // 5, 5}, r from 0 to 89 gives 0, 90 to 94 gives 1, and 95 to 99 gives 2.
        int allOdds = 0;

        foreach (var item in oddslist)
        {
            allOdds += item;
        }

        int randomNum = UnityEngine.Random.Range(0, allOdds);
        int addNum = 0;

        for (int i = 0; i < oddslist.Length; i++)
        {
            addNum += oddslist[i];
            if (randomNum < addNum)
            {
                return i;
            }
        }

        // Reached only when no running total exceeds the draw, for example when every weight is
        // zero.
        return 0;
    }

    #endregion
}
