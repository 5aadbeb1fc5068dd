/*
 * Drives the light that runs around the 24-cell ring of the Mary game. StartRoll arms a repeating
 * vp_Timer tick that moves a lit trail one cell per step and speeds it up. Once ShowResult
 * switches the state to RollResult, the tick slows the trail until it lands on each index in
 * MaryGameDataPool.RollResult. Each landing calls oneSpinEnd to credit winnings and pauses for the
 * select effect; a Scatter result reverses direction and rolls again for its next index, while
 * other results finish. After the last pause, spinEnd stops the timer through StopRoll, which
 * saves the landing cell as the next StartIndex, then shows a win notice or schedules the next
 * automatic spin. All state lives in static fields shared by these methods and the tick closure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaryGameMgr
{
    /// <summary>
    /// Cell count of the ring; every cell index below is reduced modulo this value.
    /// </summary>
    public const int SpinNum = 24;
    /// <summary>
    /// Compared in MarySymbolBetItem as the ceiling for one symbol's bet; BetSymbolMap has the same
    /// number of entries.
    /// </summary>
    public const int BetNum = 9;
    /// <summary>
    /// One entry per ring cell, 24 in all to match SpinNum.
    /// </summary>
    public static int[] SymbolMap = new[] {
        12, 2, 5, 4, 8, 7, 2, 6, 1, 3, 2, 7,
        8, 2, 5, 4, 1, 9, 11, 10, 2, 3, 6, 1
    };
    public static int[] BetSymbolMap = new[] {
        1, 2, 3, 4, 5, 6, 7, 8, 9
    };
    /// <summary>
    /// Cell views of the ring. The code indexes this list by cell number and also reads each item's
    /// Index, so position i must hold the item whose Index is i.
    /// </summary>
    public static List<MarySymbolItem> RollSymbolItems = new List<MarySymbolItem>();

    /// <summary>
    /// Cell the next roll starts from; StopRoll sets it to the cell where the last roll landed.
    /// </summary>
    public static int StartIndex = 0;
    /// <summary>
    /// Position in MaryGameDataPool.RollResult of the landing being rolled for; only Scatter
    /// results move it past 0.
    /// </summary>
    private static int resultCurrIndex = 0;
    private static vp_Timer.Handle _rollHandle = new vp_Timer.Handle();
    /// <summary>
    /// Goes Start, then RollResult (via ShowResult), AboutEnd, Finish and End; a Scatter landing
    /// that is not the last sends it back to RollResult.
    /// </summary>
    private static MaryRollState _rollState = MaryRollState.Start;

    #region 老虎机滚动
    public static void StartRoll()
    {
        MaryGameDataPool.RollResultType = MaryWinType.Normal;
        int eachStartIndex = 0;
        int eachRollTotal = 0;
        // The RollResult count must pass 36 before deceleration can start, so the light runs about
        // one and a half laps after the result arrives.
        int leastRollTotal = 3 * SpinNum / 2;
        // Ticks to skip before the first step. It drops by one per step, so steps come after 7, 6,
        // 5 … skipped ticks until the light moves on every tick.
        int speedStartFps = 7;
        // Look-ahead of 6 to 9 cells (the integer Range excludes its max); deceleration begins
        // when the target is this far ahead.
        int aboutEndFps = UnityEngine.Random.Range(6, 10);
        int slowEndFps = 0;
        int waitFpsNum = 0;
        MarySymbolItem lastSelectItme = null;
        int rollResultTotal = 0;
        int selectWaitNum = 0;
        bool isForward = true;
        resultCurrIndex = 0;
        int rollIndex = 0;    //当前滚动下标
        int lastRollIndex = 0;//上次滚动下标
        DateTime lastPlayAudioTime = DateTime.Now;
        _rollState = MaryRollState.Start;
        eachStartIndex = StartIndex;
        // Clears selections left from the previous roll and lights only the starting cell.
        foreach (var item in RollSymbolItems)
        {
            item.Selected = false;
            item.SetTrail(item.Index == StartIndex);
        }
        // First tick after 0.01 s, then one every 0.02 s on _rollHandle until StopRoll cancels it.
        vp_Timer.In(0.01f, delegate ()
        {
            if (_rollState == MaryRollState.End)
                return;
            // Landing pause of 40 ticks: the select effect turns on after 10 ticks and off at 0,
            // and the light does not move meanwhile.
            if (selectWaitNum > 0)
            {
                selectWaitNum--;
                if (selectWaitNum == 30)
                {
                    setLastSelectEffect(lastSelectItme.Index, true);
                }

                if (selectWaitNum == 0)
                {
                    setLastSelectEffect(lastSelectItme.Index, false);
                }

                // The roll ends, and spinEnd runs, only after the final landing's pause.
                if (selectWaitNum == 0 && _rollState == MaryRollState.Finish)
                {
                    _rollState = MaryRollState.End;
                    vp_Timer.In(0.1f, delegate ()
                    {
                        spinEnd();
                    });
                }
                return;
            }
            //如果速度大于0，则进行等待
            if (waitFpsNum < speedStartFps)
            {
                // Skipped tick: the light steps only when waitFpsNum reaches speedStartFps, and
                // each step resets waitFpsNum to 0.
                waitFpsNum++;
                return;
            }
            if (speedStartFps > 0)
            {
                speedStartFps--;
            }
            //滚动结果出来后 等待一圈后减速滚动
            if (_rollState == MaryRollState.RollResult)
            {
                // Counts ticks only after ShowResult, measuring how long the light has run since
                // the result arrived.
                rollResultTotal++;
            }
            int tempIndex = 0;
            if (isForward)
            {
                // Cell aboutEndFps steps ahead; e.g. start 20, 10 steps taken and look-ahead 7
                // give (20+10+7)%24 = 13.
                tempIndex = (eachStartIndex + eachRollTotal + aboutEndFps) % SpinNum;
            }
            else
            {
                // Adding 100 laps keeps the operand positive, because C# % returns negatives for
                // negative operands. E.g. start 3, 10 steps and look-ahead 5 give 2388 % 24 = 12,
                // the same as -12 mod 24.
                tempIndex = (100 * SpinNum + eachStartIndex - eachRollTotal - aboutEndFps) % SpinNum;
            }
            // Deceleration starts once enough ticks have passed and the target sits exactly
            // aboutEndFps cells ahead.
            if (rollResultTotal > leastRollTotal && MaryGameDataPool.RollResult[resultCurrIndex] == tempIndex)
            {
                _rollState = MaryRollState.AboutEnd;
            }
            //如果接近了切换速度慢慢减慢
            if (_rollState == MaryRollState.AboutEnd && waitFpsNum < slowEndFps)
            {
                waitFpsNum++;
                return;
            }
            // In AboutEnd each step waits slowEndFps ticks, and slowEndFps grows by one per step,
            // so the gaps run 0, 1, 2 … up to the cap.
            if (_rollState == MaryRollState.AboutEnd)
            {
                if (MaryGameDataPool.RollResultType == MaryWinType.Scatter && resultCurrIndex != 0)
                {
                    // Scatter landings after the first cap the slowdown at 3 ticks per step; all
                    // other cases cap it at 8.
                    slowEndFps = Mathf.Min(slowEndFps + 1, 3);
                }
                else
                {
                    slowEndFps = Mathf.Min(slowEndFps + 1, 8);
                }
            }
            // rollIndex is the cell the light moves onto; lastRollIndex is the cell it leaves.
            rollIndex = (eachStartIndex + eachRollTotal + 1) % SpinNum;
            lastRollIndex = (eachStartIndex + eachRollTotal) % SpinNum;
            if (MaryGameDataPool.RollResultType == MaryWinType.Train)
            {
                RollSymbolItems[rollIndex].SetTrail(true);
                // Train keeps a tail of RollResult.Length lit cells. With length 3 and rollIndex
                // 5, cell (24+5-3)%24 = 2 goes dark, leaving 3, 4 and 5 lit.
                if (eachRollTotal >= MaryGameDataPool.RollResult.Length - 1)
                    RollSymbolItems[(SpinNum + rollIndex - MaryGameDataPool.RollResult.Length) % SpinNum].SetTrail(false);
            }
            else if (MaryGameDataPool.RollResultType == MaryWinType.Scatter)
            {
                if (isForward)
                {
                    RollSymbolItems[rollIndex].SetTrail(true);
                    RollSymbolItems[lastRollIndex].SetTrail(false);
                }
                else
                {
                    // Backward Scatter steps recompute both indices going down, using the same
                    // 100-lap offset against negative remainders.
                    rollIndex = (100 * SpinNum + eachStartIndex - eachRollTotal - 1) % SpinNum;
                    lastRollIndex = (100 * SpinNum + eachStartIndex - eachRollTotal) % SpinNum;
                    RollSymbolItems[rollIndex].SetTrail(true);
                    RollSymbolItems[lastRollIndex].SetTrail(false);
                }
            }
            else
            {
                RollSymbolItems[rollIndex].SetTrail(true);
                RollSymbolItems[lastRollIndex].SetTrail(false);
            }

            // The step is counted and the skip counter reset before the landing check, which tests
            // the cell just lit.
            eachRollTotal++;
            waitFpsNum = 0;
            if (_rollState == MaryRollState.AboutEnd && rollIndex == MaryGameDataPool.RollResult[resultCurrIndex])
            {
                lastSelectItme = RollSymbolItems[MaryGameDataPool.RollResult[resultCurrIndex]];
                lastSelectItme.Selected = true;
                oneSpinEnd(lastSelectItme.Index, resultCurrIndex == (MaryGameDataPool.RollResult.Length - 1));
                // A Scatter with more targets rolls again from the landed cell in the opposite
                // direction, with a fixed 5-cell look-ahead. rollResultTotal restarts at 24, so 13
                // more counted ticks suffice before deceleration.
                if (MaryGameDataPool.RollResultType == MaryWinType.Scatter && resultCurrIndex < MaryGameDataPool.RollResult.Length - 1)
                {
                    _rollState = MaryRollState.RollResult;
                    rollResultTotal = SpinNum;
                    aboutEndFps = 5;
                    isForward = !isForward;
                    eachStartIndex = MaryGameDataPool.RollResult[resultCurrIndex];
                    eachRollTotal = 0;
                    resultCurrIndex++;
                    slowEndFps = 0;
                }
                else
                {
                    _rollState = MaryRollState.Finish;
                }

                // 40 ticks at 0.02 s give roughly 0.8 s of pause.
                selectWaitNum = 40;
            }

            // Plays the step sound at most once per 0.05 s, whatever the tick rate.
            if ((DateTime.Now - lastPlayAudioTime).TotalSeconds > 0.05f)
            {
                AudioHelper.PlayMultiAudio(EAudioMulit.Add);
                lastPlayAudioTime = DateTime.Now;
            }
        }, 0, 0.02f, _rollHandle);
    }

    /// <summary>
    /// Credits one landing. A Scatter landing that is not the last adds that cell's amount to the
    /// running total and keeps the previous total in RoundLastTotalWinMoney. The final landing, or
    /// any non-Scatter one, replaces the total with RollResultWinMoney when that is positive.
    /// </summary>
    private static void oneSpinEnd(int rollIndex, bool isEndIndex)
    {
        if (!isEndIndex && MaryGameDataPool.RollResultType == MaryWinType.Scatter)
        {
            ulong result = MaryGameDataPool.GetSpinIndexMoney(rollIndex);
            if (result > 0)
            {
                MaryGameDataPool.RoundLastTotalWinMoney = MaryGameDataPool.RoundTotalWinMoney;
                MaryGameDataPool.RoundTotalWinMoney += result;
                AppPool.GetController<MaryGameController>().AddWinMoney();
            }
        }
        else if (MaryGameDataPool.RollResultWinMoney > 0)
        {
            MaryGameDataPool.RoundTotalWinMoney = MaryGameDataPool.RollResultWinMoney;
            AppPool.GetController<MaryGameController>().AddWinMoney();
        }
    }

    /// <summary>
    /// Stops the tick and shows the result after 0.1 s, then either announces a large win or
    /// schedules the next spin; a heatFree of 3 skips the win notices.
    /// </summary>
    private static void spinEnd()
    {
        StopRoll();

        vp_Timer.In(0.1f, delegate ()
        {
            AppPool.GetController<MaryGameController>().EchoResult();
        });

        if (MaryGameDataPool.heatFree != 3)
        {
            if (MaryGameDataPool.IsWinJS())
            {
                //中了JS
                AppPool.GetController<CommUIController>().NoticeWinEffect(EWinEffectType.JackpotWin, FrameID.MaryGame);
                return;
            }
            else
            {
                // Bet base for the win multiples: TotalBetNum times FansBetMoney in crazy mode,
                // otherwise TotalAmount.
                ulong totalBetMoney = MaryGameDataPool.isCrazyMode
                    ? (ulong)MaryGameDataPool.TotalBetNum * MaryGameDataPool.FansBetMoney
                    : MaryGameDataPool.TotalAmount;
                // With a bet of 100, a win of 1000 or more is a SuperWin and 500 to 999 a BigWin.
                // Both return early, skipping the auto spin and SetIsBet below.
                if (MaryGameDataPool.RollResultWinMoney >= totalBetMoney * 10ul)
                {
                    AppPool.GetController<CommUIController>().NoticeWinEffect(EWinEffectType.SuperWin, FrameID.MaryGame);
                    return;
                }
                else if (MaryGameDataPool.RollResultWinMoney >= totalBetMoney * 5ul)
                {
                    AppPool.GetController<CommUIController>().NoticeWinEffect(EWinEffectType.BigWin, FrameID.MaryGame);
                    return;
                }
            }
        }

        if (MaryGameDataPool.AutoSpin > 0 || (MaryGameDataPool.heatFree > 0 && MaryGameDataPool.heatFree != 3))
        {
            // The condition is checked again after the 2 s wait, since the counts can change in
            // between.
            vp_Timer.In(2f, delegate ()
            {            //自动旋转
                if (MaryGameDataPool.AutoSpin > 0 || (MaryGameDataPool.heatFree > 0 && MaryGameDataPool.heatFree != 3))
                {
                    AppPool.GetController<MaryGameController>().SpinBet();
                }
            }); //自动或正在加免费的时候  
        }
        AppPool.GetController<MaryGameController>().SetIsBet(true);
    }

    /// <summary>
    /// Train highlights the landed cell and the RollResult.Length - 1 cells behind it with effect
    /// type 1. Other results highlight one cell, using type 2 for multi-wins and 0 otherwise.
    /// </summary>
    private static void setLastSelectEffect(int index, bool isSel)
    {
        if (MaryGameDataPool.RollResultType == MaryWinType.Train)
        {
            for (int i = 0; i < MaryGameDataPool.RollResult.Length; i++)
            {
                RollSymbolItems[(SpinNum + index - i) % SpinNum].SetSelectEffect(isSel, 1);
            }
        }
        else
        {
            RollSymbolItems[index].SetSelectEffect(isSel, MaryGameDataPool.isMultiWin ? 2 : 0);
        }
    }

    /// <summary>
    /// Switching to RollResult starts the count toward deceleration in the running tick.
    /// </summary>
    public static void ShowResult()
    {
        _rollState = MaryRollState.RollResult;
    }

    /// <summary>
    /// Saves the landing cell so the next StartRoll begins where this roll stopped, then cancels
    /// the repeating tick.
    /// </summary>
    public static void StopRoll()
    {
        StartIndex = MaryGameDataPool.RollResult[resultCurrIndex];
        if (_rollHandle != null)
        {
            _rollHandle.Cancel();
        }
    }
    #endregion
}
