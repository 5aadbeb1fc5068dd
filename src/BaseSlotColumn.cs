/*
 * Animates one reel column of a five-column slot machine with HOTween. RollColumn starts a
 * coroutine that, on each step, runs the action for the current stage, waits, and restarts itself
 * until the stage becomes End. StartAction nudges the column and switches to Response. Each
 * Response or Expect step slides the column down one cell, adds a random symbol above it and
 * destroys the oldest one. Once ToEnd is set, the last three symbols added take the spin result
 * from ThemeDataPool and change the stage. EndAction then settles the column, lights bonus symbols
 * and, for column 4, asks the theme controller to show the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Holoville.HOTween;

/// <summary>
/// Stage of a column's roll; RepeatAction dispatches on it, and End stops the loop.
/// </summary>
public enum RollStage
{
    Start,
    Response,
    Expect,
    End,
}

public abstract class BaseSlotColumn : MonoBehaviour
{
    /// <summary>
    /// Cell spacing in local units: columns are CellWidth apart on x and symbols CellHeight apart
    /// on y.
    /// </summary>
    public const int CellWidth = 179;
    public const int CellHeight = 165;
    public SymbolIcon prefabSymbolIcon;
    /// <summary>
    /// Read by RepeatAction on each step; StartAction and the symbol adders change it to move the
    /// roll forward.
    /// </summary>
    public RollStage rollStage;
    /// <summary>
    /// Index in lstSymbolIcon of the oldest icon still alive; entries before it have been nulled by
    /// recycling.
    /// </summary>
    protected int delIndex;
    /// <summary>
    /// Number of symbols added above the column during this roll; the newest one sits at y =
    /// AddIndex * CellHeight.
    /// </summary>
    public int AddIndex;
    /// <summary>
    /// While false the column keeps rolling; once true, AddIndex is compared with the per-column
    /// target so the roll can stop.
    /// </summary>
    public bool ToEnd;
    /// <summary>
    /// Base of the stop target, which is endIndex plus 7, 11, 15, 19 or 23 for columns 0 to 4; it
    /// is overwritten with the response target when a column enters Expect.
    /// </summary>
    public int endIndex;
    /// <summary>
    /// Columns 2 to 4 whose index is at or above this value continue in Expect after Response, and
    /// EndAction gives any column at or above it the faster timing; int.MaxValue leaves every
    /// column on the normal path.
    /// </summary>
    public int quickenRollColumnIndex;
    public GameObject expectEffect;
    /// <summary>
    /// When true, column 4 skips EchoResult at the end of its settle.
    /// </summary>
    public bool isTimeOut;

    public int columnIndex;
    public List<SymbolIcon> lstSymbolIcon = new List<SymbolIcon>();

    /// <summary>
    /// 生成格子
    /// </summary>
    public abstract void GenegrateCell();

    /// <summary>
    /// Each call handles one step and then starts a fresh coroutine, so whatever stage the callback
    /// leaves behind picks the next step; the same four methods are passed every time. End runs
    /// EndAction without restarting, which ends the loop.
    /// </summary>
    private IEnumerator RepeatAction(Action startCallback, Action ResponseCallback, Action ExpectCallback, Action EndCallback)
    {
        switch (rollStage)
        {
            case RollStage.Start:
                startCallback();
                yield return new WaitForSeconds(startActionTime);
                StartCoroutine(RepeatAction(StartAction, ResponseAction, ExpectAction, EndAction));
                break;

            case RollStage.Response:
                ResponseCallback();
                // The wait equals the slide time in ResponseAction, so the column moves exactly
                // one cell per step.
                yield return new WaitForSeconds(responseTime);
                StartCoroutine(RepeatAction(StartAction, ResponseAction, ExpectAction, EndAction));
                break;
            case RollStage.Expect:
                ExpectCallback();
                yield return new WaitForSeconds(expectActionTime);
                StartCoroutine(RepeatAction(StartAction, ResponseAction, ExpectAction, EndAction));
                break;
            case RollStage.End:
                EndCallback();
                break;
        }
    }
    #region Action
    private const float startActionTime = 0.2f;
    private const float endActionTime = 0.15f;
    private const float responseTime = 0.1f;
    private const float expectActionTime = 0.05f;
    private const float speed = 1f;
    /// <summary>
    /// Lifts the column 30 units and drops it back, for no net movement, then sets Response at once
    /// so the next step, 0.2 s later, starts scrolling.
    /// </summary>
    private void StartAction()
    {
        SequenceParms seqParam = new SequenceParms();
        Sequence seq = new Sequence(seqParam);
        seq.Append(HOTween.To(gameObject.transform, startActionTime, new TweenParms().Prop("localPosition", new Vector3(0, 30f, 0), true).Ease(EaseType.EaseOutQuad)));
        seq.Append(HOTween.To(gameObject.transform, responseTime, new TweenParms().Prop("localPosition", new Vector3(0, -30f, 0), true).Ease(EaseType.Linear)));
        seq.Play();
        rollStage = RollStage.Response;
    }
    private void ResponseAction()
    {
        TweenParms tweenParms = new TweenParms();
        // Relative move of one cell down; these moves add up until EndAction replaces the position
        // with an absolute y.
        tweenParms.Prop("localPosition", new Vector3(0, -CellHeight, 0), true).Ease(EaseType.Linear);
        HOTween.To(gameObject.transform, responseTime, tweenParms);
        AddResponseSymbol();
    }
    private void ExpectAction()
    {
        TweenParms tweenParms = new TweenParms();
        tweenParms.Prop("localPosition", new Vector3(0, -CellHeight, 0), true).Ease(EaseType.Linear);
        HOTween.To(gameObject.transform, expectActionTime, tweenParms);
        if (expectEffect != null)
        {
            expectEffect.SetActive(true);
        }
        AddExpectSymbol();
    }
    private void EndAction()
    {
        // While the offline frame is open the column stops here: no settle tween, no bonus display
        // and no EchoResult.
        if (UIFrameUtil.GetFrame<OffLineFrame>(FrameID.OffLine).Actived)
        {
            return;
        }
        // Absolute landing y: for example, AddIndex 11 gives -11 * 165 + 165 = -1650; x and z are
        // kept.
        var pos = -AddIndex * CellHeight + CellHeight;
        var offsetPos = new Vector3(transform.localPosition.x, pos, transform.localPosition.z);

        SequenceParms seqParam = new SequenceParms();
        Sequence seq = new Sequence(seqParam);
        var actionTime = responseTime;
        // Columns at or above quickenRollColumnIndex use the 0.05 s timing, so the slide takes 0.2
        // s instead of 0.4 s.
        if (quickenRollColumnIndex <= columnIndex)
        {
            actionTime = expectActionTime;
        }
        // Plays the BnSc effect only from column 1, and only when quickenRollColumnIndex is at
        // most 4.
        if (quickenRollColumnIndex <= 4 && columnIndex == 1)
        {
            AudioHelper.PlayEffectAudio(EAudioEffect.BnSc);
        }

        // Slides to the landing y, dips 30 units, then eases back up 30 units over 0.15 s.
        seq.Append(HOTween.To(gameObject.transform, actionTime * 4, new TweenParms().Prop("localPosition", offsetPos).Ease(EaseType.Linear)));
        seq.Append(HOTween.To(gameObject.transform, actionTime, new TweenParms().Prop("localPosition", new Vector3(0, -30f, 0), true).Ease(EaseType.Linear)));
        seq.Append(HOTween.To(gameObject.transform, endActionTime, new TweenParms().Prop("localPosition", new Vector3(0, 30f, 0), true).Ease(EaseType.EaseOutQuad)));
        seq.AppendCallback(() =>
        {
            // Only column 4 triggers EchoResult, once its bounce has finished.
            if (columnIndex == 4 && !isTimeOut)
            {
                AppPool.GetController<OneThemeController>().EchoResult();
            }
        });
        seq.PlayForward();
        //修改Symbol状态
        //检查中奖线
        for (int i = 0; i < WayLineMgr.LineNumber; i++)
        {
            if (ThemeDataPool.lineBnNum[i] >= 2)
            {
                for (int j = 0; j < 5; j++)
                {
                    int value = WayLineMgr.WinLineMap[i, j];
                    // Positions are numbered row * 5 + column; for example, 7 is row 1, column 2.
                    // Only the column is used.
                    int row = value / 5;
                    int column = value % 5;
                    if (column == columnIndex)
                    {
                        if (ThemeDataPool.dicEchoSymbol[value].symbolType == SymbolType.BN)
                        {
                            ThemeDataPool.dicEchoSymbol[value].ShowBoon();
                        }
                    }
                }

            }

        }
        if (expectEffect != null)
        {
            vp_Timer.In(0.5f, () => { expectEffect.SetActive(false); });
        }
    }
    #endregion

    #region 添加slot
    /// <summary>
    /// Adds one random symbol above the column and recycles the oldest one. When ToEnd is set, it
    /// also assigns result rows and chooses the next stage.
    /// </summary>
    protected void AddResponseSymbol()
    {
        AddIndex += 1;
        SymbolIcon pres = GameObject.Instantiate(prefabSymbolIcon);
        pres.Initialize(this, AddIndex, GetRandomSymbol());
        // Placed one cell above the previous newest symbol, matching the one-cell slide of each
        // step.
        pres.LocalPosition = new Vector3(0f, AddIndex * CellHeight);
        lstSymbolIcon.Add(pres);
        //回收
        if (AddIndex >= 2)
        {
            // From the second addition on, each new symbol destroys the oldest. The slot is set to
            // null rather than removed, so delIndex stays valid.
            GameObject.DestroyImmediate(lstSymbolIcon[delIndex].gameObject);
            lstSymbolIcon[delIndex] = null;
            delIndex += 1;
        }
        if (ToEnd)
        {
            int index = 0;
            // The target is endIndex + 7 + 4 * columnIndex, so each column stops four cells after
            // the one to its left. The last three additions take rows 2, 1 and 0 of
            // dicSpinResultSymbol, with row 0 the top cell. For example, column 1 with endIndex 0:
            // AddIndex 9 gets row 2, 10 gets row 1, and 11 gets row 0 and sets End.
            switch (columnIndex)
            {
                case 0:

                    index = endIndex + 7;
                    index = (int)(index / speed);
                    // These are equality checks, so ToEnd has to be set before AddIndex passes
                    // index - 2 for all three rows to be filled.
                    if (AddIndex == index - 2)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[2][columnIndex];
                        ThemeDataPool.AddEchoSymbol(2, columnIndex, pres);
                    }
                    else if (AddIndex == index - 1)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[1][columnIndex];
                        ThemeDataPool.AddEchoSymbol(1, columnIndex, pres);
                    }
                    else if (AddIndex == index)
                    {

                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[0][columnIndex];
                        ThemeDataPool.AddEchoSymbol(0, columnIndex, pres);
                        rollStage = RollStage.End;
                    }
                    break;

                case 1:

                    index = endIndex + 11;
                    index = (int)(index / speed);
                    if (AddIndex == index - 2)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[2][columnIndex];
                        ThemeDataPool.AddEchoSymbol(2, columnIndex, pres);
                    }
                    else if (AddIndex == index - 1)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[1][columnIndex];
                        ThemeDataPool.AddEchoSymbol(1, columnIndex, pres);
                    }
                    else if (AddIndex == index)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[0][columnIndex];
                        ThemeDataPool.AddEchoSymbol(0, columnIndex, pres);
                        rollStage = RollStage.End;
                    }
                    break;
                case 2:
                    index = endIndex + 15;
                    index = (int)(index / speed);
                    if (AddIndex == index - 2)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[2][columnIndex];
                        ThemeDataPool.AddEchoSymbol(2, columnIndex, pres);
                    }
                    else if (AddIndex == index - 1)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[1][columnIndex];
                        ThemeDataPool.AddEchoSymbol(1, columnIndex, pres);
                    }
                    else if (AddIndex == index)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[0][columnIndex];
                        ThemeDataPool.AddEchoSymbol(0, columnIndex, pres);
                        // When quickenRollColumnIndex is 2 or less, this column saves its target
                        // in endIndex and keeps rolling in Expect, which stops 15 cells later;
                        // otherwise it ends here.
                        if (quickenRollColumnIndex != int.MaxValue && quickenRollColumnIndex <= 2)
                        {
                            endIndex = index;
                            rollStage = RollStage.Expect;
                        }
                        else
                        {
                            rollStage = RollStage.End;
                        }
                    }
                    break;

                case 3:
                    index = endIndex + 19;
                    index = (int)(index / speed);
                    if (AddIndex == index - 2)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[2][columnIndex];
                        ThemeDataPool.AddEchoSymbol(2, columnIndex, pres);
                    }
                    else if (AddIndex == index - 1)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[1][columnIndex];
                        ThemeDataPool.AddEchoSymbol(1, columnIndex, pres);
                    }
                    else if (AddIndex == index)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[0][columnIndex];
                        ThemeDataPool.AddEchoSymbol(0, columnIndex, pres);
                        if (quickenRollColumnIndex != int.MaxValue && quickenRollColumnIndex <= 3)
                        {
                            endIndex = index;
                            rollStage = RollStage.Expect;
                        }
                        else
                        {
                            rollStage = RollStage.End;
                        }
                    }
                    break;

                case 4:
                    index = endIndex + 23;
                    index = (int)(index / speed);
                    if (AddIndex == index - 2)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[2][columnIndex];
                        ThemeDataPool.AddEchoSymbol(2, columnIndex, pres);
                    }
                    else if (AddIndex == index - 1)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[1][columnIndex];
                        ThemeDataPool.AddEchoSymbol(1, columnIndex, pres);
                    }
                    else if (AddIndex == index)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[0][columnIndex];
                        ThemeDataPool.AddEchoSymbol(0, columnIndex, pres);
                        if (quickenRollColumnIndex != int.MaxValue && quickenRollColumnIndex <= 4)
                        {
                            endIndex = index;
                            rollStage = RollStage.Expect;
                        }
                        else
                        {
                            rollStage = RollStage.End;
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Expect-stage counterpart of AddResponseSymbol, reached only by columns 2 to 4; the target is
    /// the saved endIndex plus the same per-column count. For example, column 2 with a response
    /// target of 15 fills rows 2, 1 and 0 at AddIndex 28, 29 and 30, then ends, so the result rows
    /// are written to ThemeDataPool again for these newer icons.
    /// </summary>
    protected void AddExpectSymbol()
    {
        AddIndex += 1;
        SymbolIcon pres = GameObject.Instantiate(prefabSymbolIcon);
        pres.Initialize(this, AddIndex, GetRandomSymbol());
        pres.LocalPosition = new Vector3(0f, AddIndex * CellHeight);
        lstSymbolIcon.Add(pres);
        //回收
        if (AddIndex >= 2)
        {
            GameObject.DestroyImmediate(lstSymbolIcon[delIndex].gameObject);
            lstSymbolIcon[delIndex] = null;
            delIndex += 1;
        }
        if (ToEnd)
        {
            int index = 0;
            switch (columnIndex)
            {
                case 2:
                    index = endIndex + 15;
                    if (AddIndex == index - 2)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[2][columnIndex];
                        ThemeDataPool.AddEchoSymbol(2, columnIndex, pres);
                    }
                    else if (AddIndex == index - 1)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[1][columnIndex];
                        ThemeDataPool.AddEchoSymbol(1, columnIndex, pres);
                    }
                    else if (AddIndex == index)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[0][columnIndex];
                        ThemeDataPool.AddEchoSymbol(0, columnIndex, pres);
                        rollStage = RollStage.End;
                    }
                    break;

                case 3:
                    index = endIndex + 19;
                    if (AddIndex == index - 2)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[2][columnIndex];
                        ThemeDataPool.AddEchoSymbol(2, columnIndex, pres);
                    }
                    else if (AddIndex == index - 1)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[1][columnIndex];
                        ThemeDataPool.AddEchoSymbol(1, columnIndex, pres);
                    }
                    else if (AddIndex == index)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[0][columnIndex];
                        ThemeDataPool.AddEchoSymbol(0, columnIndex, pres);
                        rollStage = RollStage.End;
                    }
                    break;

                case 4:
                    index = endIndex + 23;
                    if (AddIndex == index - 2)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[2][columnIndex];
                        ThemeDataPool.AddEchoSymbol(2, columnIndex, pres);
                    }
                    else if (AddIndex == index - 1)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[1][columnIndex];
                        ThemeDataPool.AddEchoSymbol(1, columnIndex, pres);
                    }
                    else if (AddIndex == index)
                    {
                        pres.symbolType = ThemeDataPool.dicSpinResultSymbol[0][columnIndex];
                        ThemeDataPool.AddEchoSymbol(0, columnIndex, pres);
                        rollStage = RollStage.End;
                    }
                    break;
            }
        }
    }
    #endregion
    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so the last value in the array from
    /// Enum.GetValues, which is ordered by numeric value, is never picked.
    /// </summary>
    protected SymbolType GetRandomSymbol()
    {
        SymbolType[] values = Enum.GetValues(typeof(SymbolType)) as SymbolType[];
        return values[UnityEngine.Random.Range(0, values.Length - 1)];
    }

    /// <summary>
    /// 重置坐标
    /// </summary>
    public void RePosition()
    {
        // Columns are CellWidth apart and centred on x 0: column 0 sits at -358, column 2 at 0 and
        // column 4 at 358. y depends on InitColumnCellNumber; for example, 3 cells gives 165.
        gameObject.transform.localPosition = new Vector3(columnIndex * CellWidth - 358, AppSettings.InitColumnCellNumber * CellHeight - 330, 0);
    }

    public void RollColumn()
    {
        // Starts from the current rollStage; if it is already End, EndAction runs at once and
        // nothing rolls.
        StartCoroutine(RepeatAction(StartAction, ResponseAction, ExpectAction, EndAction));
    }

    /// <summary>
    /// 清空上次数据
    /// </summary>
    public void ClearData()
    {
        // Resets the counters and destroys every icon still alive, skipping entries already nulled
        // by recycling; rollStage, isTimeOut and quickenRollColumnIndex are left as they are.
        AddIndex = 0;
        delIndex = 0;
        endIndex = 0;
        ToEnd = false;
        for (int i = 0; i < lstSymbolIcon.Count; i++)
        {
            if (lstSymbolIcon[i] != null)
            {
                GameObject.DestroyImmediate(lstSymbolIcon[i].gameObject);
                lstSymbolIcon[i] = null;
            }
                
        }
        lstSymbolIcon.Clear();
    }

}
