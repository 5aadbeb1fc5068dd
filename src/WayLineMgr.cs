/*
 * Draws the winning pay lines over a 3-row, 5-column symbol grid and picks the win feedback after
 * a spin. EchoBetResult starts a repeating vp_Timer on the shared showLine handle that calls
 * DrawLines, and then runs ProcessBalanceResult. The first tick shows every winning line at once.
 * The middle ticks show one line at a time and light its matching symbols. The last tick restarts
 * the cycle through TimerDrawLines until StopDrawLines pauses it. All state is static: the line
 * box tween, the timer handle, and the ThemeDataPool spin results.
 */
using UnityEngine;

// 画赢钱线
public class WayLineMgr
{
    /// <summary>
    /// The number of rows of WinLineMap that GetSpeedUpColumnIndex checks.
    /// </summary>
    public static int LineNumber;    // 线的个数

    /// <summary>
    /// Its children are the line objects, named by two-digit line number, and each line holds
    /// cell_1 to cell_5 children. It must be assigned before any drawing method runs.
    /// </summary>
    public static TweenScale tsLineBox;
    /*
       0  1  2  3  4
       5  6  7  8  9
       10 11 12 13 14
    */
	/// <summary>
	/// 全部线列表     123456789
	/// </summary>
	public static int[,] WinLineMap = new int[,]{
        {5,6,7,8,9  },		// 1
		{0,1,2,3,4  },		// 2
        {10,11,12,13,14},	// 3
        {0,6,12,8,4 }, 		// 4
		{10,6,2,8,14},		// 5
        {5,1,2,3,9  },		// 6
        {5,11,12,13,9},		// 7
		{0,1, 7,13,14},		// 8
		{10,11,7 ,3,4}		// 9
	};
    /// <summary>
    /// Shared by every draw cycle, so starting a new cycle or calling StopDrawLines affects the one
    /// already running.
    /// </summary>
    private static vp_Timer.Handle showLine = new vp_Timer.Handle();
	
	/// <summary>
	/// 获取雪人第一列的索引
	/// </summary>
	/// <returns>The speed up column index.</returns>
	public static int GetSpeedUpColumnIndex()
	{
		// 10 stays as the result when no checked line holds two BN symbols.
		int speedUpIndex=10;
		int count=0;
		for(int i=0;i<LineNumber;i++){
			count=0;
			for(int j=0;j<5;j++){
				int lineIndex=WinLineMap[i,j];
				// Cell numbers run row by row across five columns, e.g. cell 12 is row 2, column
				// 2.
				int row=lineIndex/5;
				int column=lineIndex%5;
				SymbolType type=ThemeDataPool.dicSpinResultSymbol[row][column];
				if(type==SymbolType.BN)
				{
					count++;
					if(count==2)
					{
						// The result is one past the leftmost column where any line reaches its
						// second BN. For example, a line with BN at columns 1 and 3 gives 4.
						speedUpIndex=Mathf.Min(speedUpIndex,column+1);
						break;
					}
				}
			}
		}
		return speedUpIndex;
	}
    /// <summary>
    /// 画赢钱的线
    /// </summary>
    public static void EchoBetResult()
    {
        // Drawing is scheduled before ProcessBalanceResult runs, so the lines cycle while the win
        // feedback plays.
        TimerDrawLines(0.01f);
        ProcessBalanceResult();
    }
	
	/// <summary>
	/// Times the draw lines.
	/// </summary>
	/// <param name="delay">Delay.</param>
    private static void TimerDrawLines(float delay = 0f)
    {
        // With no winning lines nothing is drawn, and the previous cycle is left as it is.
        if (ThemeDataPool.lstLine.Count > 0)
        {
			
			StopDrawLines();
			tsLineBox.gameObject.SetActive(true);
			foreach (SymbolIcon symbol in ThemeDataPool.dicEchoSymbol.Values)
			{
				symbol.HindBoon();
			}

            // The handle runs lstLine.Count + 2 ticks, 2 seconds apart. With 3 lines it runs 5
            // ticks: at IterationsLeft 5 all lines show, at 4, 3 and 2 lstLine[0], [1] and [2]
            // show in turn, and at 1 the cycle restarts.
            vp_Timer.In(delay, () =>
            {
                DrawLines();
            }, ThemeDataPool.lstLine.Count + 2, 2, showLine);
            tsLineBox.ResetToBeginning();
			tsLineBox.PlayForward();
        }
    }

    /// <summary>
    /// 画线
    /// </summary>
    private static void DrawLines()
    {
        if (ThemeDataPool.lstLine.Count == 0)
        {
            return;
        }
		// A cycle left running after the box was hidden by StopDrawLines does nothing.
		if(tsLineBox == null||(!tsLineBox.gameObject.activeSelf))
		{
			return;
		}
		// 最后次执行
        if (showLine.IterationsLeft == 1)
        {
            // On the last tick this starts a fresh cycle with no delay, so the lines keep cycling
            // until stopped.
            TimerDrawLines();
        }
        else if (showLine.IterationsLeft == showLine.IterationsTotal)
        {
            LinesReset();
			for(int i=0;i<ThemeDataPool.lstLine.Count;i++)
			{
				Line_5008 lin=ThemeDataPool.lstLine[i];
				string lineIndex=lin.line.ToString("00");
				Transform temp=tsLineBox.transform.FindChild(lineIndex);
				
				foreach (Transform n in tsLineBox.transform)
				{
					if(n.name==lineIndex)
					{
						n.gameObject.SetActive(true);
					}
				}
			}
		}
        else if (AppPool.GData.Free==0&& ThemeDataPool.AutoSpin==0||ThemeDataPool.betOtherInfo.maxBn>=3)// 只闪奖励线
        {
            // The condition reads as (no free spins and no auto spin) or maxBn at least 3. When it
            // fails, the middle ticks change nothing, and the lines from the first tick stay
            // visible.
            LinesReset();
			
            tsLineBox.ResetToBeginning();
						tsLineBox.PlayForward();

            // Tick k after the first shows lstLine[k-1], since IterationsTotal - IterationsLeft
            // counts the ticks already run.
            Line_5008 lin = ThemeDataPool.lstLine[showLine.IterationsTotal-showLine.IterationsLeft-1];
            string lineIndex = lin.line.ToString("00");
			Transform temp = tsLineBox.transform.FindChild(lineIndex);
            SymbolType symbolType = (SymbolType)lin.symbol;

            foreach (Transform n in tsLineBox.transform)
            {
                if (n.name == lineIndex)
                {
                    n.gameObject.SetActive(true);

					for (int j = 0; j < 5; j++)
                    {
						// Line numbers are 1-based while the map rows are 0-based.
						int lineMapIndex = WinLineMap[lin.line-1, j];
						int row=lineMapIndex/5;
						int column=lineMapIndex%5;
                        SymbolType symb = ThemeDataPool.dicEchoSymbol[lineMapIndex].symbolType;
						if (symb == symbolType || symb == SymbolType.WD)
                        {
							if(symb == SymbolType.WD && (symbolType == SymbolType.BN || symbolType == SymbolType.SC))
							{
								// 百搭对雪人和魔法师不点亮
								continue;
								
							}
							// 非奖励线
							if (j > 0 && symbolType != SymbolType.BN)
							{
								// For lines other than BN, lighting stops at the first cell whose
								// left neighbour is neither WD nor the line symbol, so only the
								// run from the left lights. BN lines light every matching cell.
								int prevLineMapIndex = WinLineMap[lin.line-1, j-1];
								SymbolType symbPrev = ThemeDataPool.dicEchoSymbol[prevLineMapIndex].symbolType;
								if(symbPrev!=SymbolType.WD && symbPrev!=symbolType)	// 只算从左到右的点亮
								{
									break;
								}
							}
                            // A lit symbol is marked with its line, and the line's matching cell
                            // child is hidden. LinesReset shows it again.
                            ThemeDataPool.dicEchoSymbol[lineMapIndex].SetSelect(true, lin.line);
							foreach (Transform m in n.transform)
							{
								if(m.name=="cell_"+(j+1))
								{
									m.gameObject.SetActive(false);
								}
							}
							
                        }
						
                    }
                }
            }
			
						tsLineBox.ResetToBeginning();
			tsLineBox.PlayForward();
        }
    }

    /// <summary>
    /// 线重置
    /// </summary>
    private static void LinesReset()
    {
		// This undoes both the shown lines and the hidden cells from DrawLines.
		if (tsLineBox != null)
		{
			foreach (Transform n in tsLineBox.transform)
			{
				n.gameObject.SetActive(false);
				
				foreach (Transform a in n.transform)
				{
					a.gameObject.SetActive(true);
				}
			}
		}
    }
	
	/// <summary>
	/// 停止画线
	/// </summary>
	public static void StopDrawLines()
	{
		// Pausing the shared handle stops the cycle, and every symbol loses its highlight.
		tsLineBox.gameObject.SetActive(false);
		showLine.Paused = true;
		
		LinesReset();
		foreach(SymbolIcon symbol in ThemeDataPool.dicEchoSymbol.Values)
		{
			symbol.SetSelect(false,0);
		}
	}
	
	/// <summary>
	/// 移除当前选择
	/// </summary>
	public static void RemoveChioce()
    {
        StopDrawLines();
    }

	/// <summary>
	/// 线特效展示
	/// </summary>
	/// <param name="line">Line.</param>
    public static void ShowBatLineEffect(int line)
	{
		StopDrawLines ();
		tsLineBox.gameObject.SetActive(true);
		tsLineBox.enabled = false;
		tsLineBox.transform.localScale = Vector3.one;

		foreach (Transform n in tsLineBox.transform)
		{
			if (int.Parse(n.name) <= line)
			{
				n.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// 处理下注返回的信息
	/// </summary>
	private static void ProcessBalanceResult()
	{
		// During free spins a spin with no BN result only continues the free auto bet and returns,
		// so none of the win effects below play.
		if (AppPool.GData.Free > 0)
		{
			if (ThemeDataPool.betOtherInfo.free > 0)
			{
				AudioHelper.PlayEffectAudio(EAudioEffect.Bgsc);
				AppPool.GetController<OneThemeController>().NoticeFreeNumber(ThemeDataPool.betOtherInfo.free);
			}
			if (ThemeDataPool.betOtherInfo.maxBn == 0)
			{
				AppPool.GetController<OneThemeController>().AutoFreeBet(false);
				return;
			}
		}

		// A BN result starts the bonus path after 3.9 seconds and returns, so the win effects, the
		// auto spin and SetIsBet below are skipped.
		if (ThemeDataPool.betOtherInfo.maxBn > 0)
		{
			AudioHelper.PlayEffectAudio(EAudioEffect.Bgsc);
			vp_Timer.In(3.9f, () =>
			{
				string minigameName = ThemeDataPool.GetThemeMiniGameName(ThemeDataPool.CurrentThemeId);
                if (minigameName == string.Empty)
                {
                    // Without a mini-game name for the theme, the small game is asked from the
                    // game server, and SmallGameType 0 marks that path.
                    ThemeDataPool.SmallGameType = 0;
                    SmallGameRequest_5015 data = new SmallGameRequest_5015();
                    data.roleName = AppPool.GData.RoleName;
                    data.roleId = AppPool.GData.RoleId;
                    AppPool.HttpGameAction.SendToGameServer(WebProtocol.SmallGame_5015, data, 0);
                }
                else
                {
                    // Otherwise the mini-game asset loads behind the SceneResLoad frame. One
                    // second after it loads, the main UI is hidden and the game starts with maxBn.
                    // When it ends, the score is stored and the loading frame is closed, and 1.5
                    // seconds later the game is destroyed, audio and UI return, and the closing
                    // frame opens.
                    AssetObject ass = new AssetObject("minigame/" + minigameName, minigameName, (assobj) =>
                    {
                        AudioHelper.SetActive(false);
                        vp_Timer.In(1f, () =>
                        {
                            MainUIWidget.UI.Root.SetActive(false);
                            ThemeDataPool.SmallGameType = 1;
                            GameObject miniGameObject = GameObject.Instantiate(assobj.asset) as GameObject;
                            BonusGame_Mgr.Instance.StartGame(ThemeDataPool.betOtherInfo.maxBn, minigameName, CacheData.Data.OnAudio);
                            BonusGame_Mgr.Instance.AddEndGameEvent((score) =>
                            {
                                ThemeDataPool.SmallGameScore = score;
                                vp_Timer.In(1.5f, () =>
                                {
                                    GameObject.Destroy(miniGameObject);
                                    AudioHelper.SetActive(true);
                                    MainUIWidget.UI.Root.SetActive(true);
                                    UIFrameUtil.Active(FrameID.SmallGameClosing);
                                });
                                UIFrameUtil.DeActive(FrameID.SceneResLoad);
                            });
                        });
                    }, null, true);
                    UIFrameUtil.GetFrame<SceneResLoadFrame>(FrameID.SceneResLoad).Active(ass);
                }
			});
			return;
		}
		else if (ThemeDataPool.IsWinJs())
		{
			// Win levels are checked from the highest down, and each returns after its effect.
			// With TotalAmount 100, a prize of 700 gives SuperWin and 350 gives BigWin, both
			// checked after the jackpot.
			AppPool.GetController<CommUIController>().NoticeWinEffect(EWinEffectType.JackpotWin, FrameID.OneTheme);
			return;
		}
		else if (ThemeDataPool.betOtherInfo.prizeTotal >= ThemeDataPool.TotalAmount * 7)
		{
			AppPool.GetController<CommUIController>().NoticeWinEffect(EWinEffectType.SuperWin, FrameID.OneTheme);
			return;
		}
		else if (ThemeDataPool.betOtherInfo.prizeTotal >= ThemeDataPool.TotalAmount * 3)
		{
			AppPool.GetController<CommUIController>().NoticeWinEffect(EWinEffectType.BigWin, FrameID.OneTheme);
			return;
		}
		else if (ThemeDataPool.lstLine.Count > 0 && ThemeDataPool.betOtherInfo.prizeTotal > 0)
		{
			// A plain line win shows the small effect and, unlike the levels above, goes on to
			// auto spin and bet unlock.
			AppPool.GetController<CommUIController>().NoticeWinEffect(EWinEffectType.None, FrameID.OneTheme);
		}

		if (ThemeDataPool.AutoSpin > 0)
		{
			// AutoSpin is checked again when the delay ends, since it may have been switched off
			// during the 2.1 seconds.
			vp_Timer.In(2.1f, () =>
			{
				if (ThemeDataPool.AutoSpin > 0)
				{
					AppPool.GetController<OneThemeController>().SpinBet();
				}
			});
		}
		// 等下注有返回才能再次点击下注
		AppPool.GetController<OneThemeController>().SetIsBet(true);
	}
}
