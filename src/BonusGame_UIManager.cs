/*
 * Drives the heads-up display for the game run by BonusGame_GameManager, polling it every frame
 * instead of being told of changes. Update builds the row of hearts once, maps the countdown
 * before the start to a 3-2-1-0 label, then shows the whole seconds left. It also keeps the
 * percentage label and the progress bar in step with the score. Other scripts call GameOverLabel,
 * LossLive and GetLabelScore.
 */
using UnityEngine;

public class BonusGame_UIManager : MonoBehaviour {
	private static BonusGame_UIManager m_Inst;
	public float BarSpeed;
	public float ColorFlash;
	/// <summary>
	/// Finds the scene's one instance on first use and caches it; it returns null when the scene
	/// has none.
	/// </summary>
	public  static BonusGame_UIManager Instance
	{
		get{
			if(m_Inst == null)
				m_Inst = FindObjectOfType(typeof(BonusGame_UIManager)) as BonusGame_UIManager;
			return m_Inst;
		}
	}
	
	UILabel label_GameOver;
	UILabel label_Countdown_Center;
	UILabel label_Countdown;
	UILabel label_Score;
	UITexture Texture_Teach;
	UIProgressBar bar_Score;
	private AudioSource audio_Count;
	
	private float barValue = 0;
	/// <summary>
	/// -1 means the hearts are not built yet; InitLives swaps in the manager's Lives, so the build
	/// runs once.
	/// </summary>
	int nLive = -1;

	// Use this for initialization
	void Start () {
		label_GameOver = GameObject.Find("label_GameOver").GetComponent<UILabel>();
		label_Countdown_Center = GameObject.Find("label_Countdown_Center").GetComponent<UILabel>();
		label_Countdown = GameObject.Find("Label_Countdown").GetComponent<UILabel>();
		label_Score = GameObject.Find("Label_Score").GetComponent<UILabel>();
		bar_Score = GameObject.Find ("Bar_Score").GetComponent<UIProgressBar>();
		Texture_Teach = GameObject.Find ("Texture_Teach").GetComponent<UITexture> ();
		audio_Count = GameObject.Find("Audio_Count").GetComponent<AudioSource>();

		barValue = 0;
		nLive = -1;
	}
	
	// Update is called once per frame
	void Update () {
		InitLives();
		if(label_Countdown && BonusGame_GameManager.Instance)
		{
			// Countdown.
			if(!BonusGame_GameManager.Instance.GetGameStart())
			{
				// The countdown time is truncated, so 1.7 seconds gives 1 and shows "2".
				if((int)BonusGame_GameManager.Instance.GetCountdownStart()== 0)
				{
					label_Countdown.text = "3";
					label_Countdown_Center.text = label_Countdown.text;
					// The count sound is enabled only in the first countdown second, when
					// IsOverBuffer is true and audio is allowed; it stays on until play has run
					// half a second.
					if(BonusGame_GameManager.Instance.IsOverBuffer() && 
					   BonusGame_Mgr.Instance.AudioEnable && 
					   audio_Count && 
					   !audio_Count.enabled)
					{
						audio_Count.enabled = true;
					}
				}
				else if((int)BonusGame_GameManager.Instance.GetCountdownStart() == 1)
				{
					label_Countdown.text = "2";
					label_Countdown_Center.text = label_Countdown.text;
				}
				else if((int)BonusGame_GameManager.Instance.GetCountdownStart() == 2)
				{
					label_Countdown.text = "1";
					label_Countdown_Center.text = label_Countdown.text;
				}
				else if((int)BonusGame_GameManager.Instance.GetCountdownStart() == 3)
				{
					label_Countdown.text = "0";
					label_Countdown_Center.text = label_Countdown.text;
				}
			}
			else
			{
				if(BonusGame_GameManager.Instance.GetGameCountTime()> 0.5f)
				{
					if(audio_Count && audio_Count.enabled)
					{
						audio_Count.enabled = false;
					}
					label_Countdown_Center.text = string.Empty;
					// Seconds left come from truncated values: GameTime 30 with 12.7 counted gives
					// 30 - 12 = 18. The value is clamped at 0 and forced to "0" once the game has
					// ended.
					int nLabelNum = (int)BonusGame_GameManager.Instance.GameTime - (int)BonusGame_GameManager.Instance.GetGameCountTime();
					if(nLabelNum < 0)
						nLabelNum = 0;
					if(BonusGame_GameManager.Instance.IsEndGame())
					{
						label_Countdown.text = "0";
					}
					else
						label_Countdown.text = nLabelNum.ToString ();
					if(Texture_Teach && Texture_Teach.GetComponent<UITexture>().enabled)
					{
						Texture_Teach.GetComponent<UITexture>().enabled = false;
					}
				}
			}
		}
		
		if(label_Score)
		{
			int nScale = 5; // Display Point (BonusGame.Score - 100) * nScale + 100 %
			// A score of 100 shows 100% and each point adds 5, so a score of 110 shows 150%.
			label_Score.text = ((BonusGame_GameManager.Instance.GetScore() - 100) * nScale + 100).ToString () + "%";
		}
		if(bar_Score)
		{
			// The target is 0 at score 100 and about 0.167 at 110. The bar only climbs, at
			// BarSpeed per second, and is cut back to the target when it passes it.
			barValue = (BonusGame_GameManager.Instance.GetScore() - 100) * 0.0167f;
			if(bar_Score.value != barValue)
			{
				bar_Score.value += Time.deltaTime * BarSpeed;
			}
			if(bar_Score.value > barValue)
			{
				bar_Score.value = barValue;
			}
		}
	}

	/// <summary>
	/// Uses the same formula as the score label, so callers get the percentage that is on screen.
	/// </summary>
	public int GetLabelScore()
	{
		return (BonusGame_GameManager.Instance.GetScore() - 100) * 5 + 100;
	}

	/// <summary>
	/// true shows "Game Over" and false shows "Time's Up"; without the label nothing happens.
	/// </summary>
	public void GameOverLabel(bool bDead)
	{
		if(label_GameOver)
		{
			if(bDead)
			{
				label_GameOver.text = "Game Over";
			}
			else
			{
				label_GameOver.text = "Time's Up";
			}
		}
	}

	/// <summary>
	/// Destroys the last Live-tagged object in the returned array; when no hearts are left it does
	/// nothing.
	/// </summary>
	public void LossLive()
	{
		GameObject[] Lives = GameObject.FindGameObjectsWithTag("Live");
		if(Lives.Length > 0)
		{
			Destroy (Lives[Lives.Length - 1]);
		}
	}

	/// <summary>
	/// Clones the single Live heart Lives - 1 times, each 70 units further left, so 3 lives put
	/// copies at x - 70 and x - 140. The HeartBase backings are copied the same way under the Live
	/// heart's parent.
	/// </summary>
	void InitLives()
	{
		if(nLive == -1 && BonusGame_GameManager.Instance)
		{
			nLive = BonusGame_GameManager.Instance.Lives;
			
			GameObject LiveR = GameObject.FindGameObjectWithTag("Live");
			if(LiveR)
			{
				for(int i = 0; i < nLive - 1;i ++)
				{
					GameObject goLive = NGUITools.AddChild(LiveR.transform.parent.gameObject, LiveR);
					goLive.transform.localScale = LiveR.transform.localScale;
					goLive.transform.localPosition = new Vector3(LiveR.transform.localPosition.x - 70 * (i+1),
					                                             LiveR.transform.localPosition.y,
					                                             LiveR.transform.localPosition.z);
				}
			}
			
			GameObject HeartBase = GameObject.FindGameObjectWithTag("HeartBase");
			if(HeartBase)
			{
				for(int i = 0; i < nLive - 1;i ++)
				{
					GameObject goHeartBase = NGUITools.AddChild(LiveR.transform.parent.gameObject, HeartBase);
					goHeartBase.transform.localScale = HeartBase.transform.localScale;
					goHeartBase.transform.localPosition = new Vector3(HeartBase.transform.localPosition.x - 70 * (i+1),
					                                                  HeartBase.transform.localPosition.y,
					                                                  HeartBase.transform.localPosition.z);
				}
			}
		}
	}
}
