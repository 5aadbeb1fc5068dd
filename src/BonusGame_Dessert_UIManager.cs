/*
 * Drives the dessert game's heads-up display by polling BonusGame_Dessert_GameManager every frame.
 * Update builds the hearts once, turns the countdown time into a 3-2-1-0 label, then shows the
 * whole seconds left. It also keeps the percentage label and the bar in step with the score. The
 * manager and the player call SetGameOverLabel, LossLive and GetLabelScore.
 */
using UnityEngine;

public class BonusGame_Dessert_UIManager : MonoBehaviour {

	private static BonusGame_Dessert_UIManager m_Inst = null;
	public  static BonusGame_Dessert_UIManager Instance
	{
		get{
			if(m_Inst == null)
				m_Inst = FindObjectOfType(typeof(BonusGame_Dessert_UIManager)) as BonusGame_Dessert_UIManager;
			return m_Inst;
		}
	}

	UILabel label_Countdown_Center;
	UILabel label_GameOver_Center;
	UILabel label_Countdown;
	UILabel label_Score;
	UITexture Texture_Teach;
	UIProgressBar bar_Score;
	public float BarSpeed;
	private float barValue = 0;
	/// <summary>
	/// -1 marks the hearts as not built; InitLives swaps in the manager's Lives, so the build
	/// happens once.
	/// </summary>
	int nLive = -1;
	private AudioSource audio_Count;

	// Use this for initialization
	void Start () {
		label_GameOver_Center = GameObject.Find("label_GameOver_Center").GetComponent<UILabel>();
		if(label_GameOver_Center)
		{
			// The end label stays hidden until SetGameOverLabel enables it.
			label_GameOver_Center.GetComponent<UILabel>().enabled = false;
		}
		label_Countdown_Center = GameObject.Find("label_Countdown_Center").GetComponent<UILabel>();
		label_Countdown = GameObject.Find("Label_Countdown").GetComponent<UILabel>();
		label_Score = GameObject.Find("Label_Score").GetComponent<UILabel>();
		bar_Score = GameObject.Find ("Bar_Score").GetComponent<UIProgressBar>();
		audio_Count = GameObject.Find("Audio_Count").GetComponent<AudioSource>();
		Texture_Teach = GameObject.Find ("Texture_Teach").GetComponent<UITexture> ();
		barValue = 0;
		nLive = -1;
	}
	
	// Update is called once per frame
	void Update () {
		InitLives();
		if(label_Countdown && BonusGame_Dessert_GameManager.Instance)
		{
			// The countdown stays at exactly 0 for the whole buffer, so "3" shows then; after
			// that, 1.4 seconds, for example, shows "1".
			if(BonusGame_Dessert_GameManager.Instance.GetCountdownStart() == 0)
			{
				label_Countdown.text = "3";
				label_Countdown_Center.text = label_Countdown.text;
			}
			else if(BonusGame_Dessert_GameManager.Instance.GetCountdownStart() > 0 &&
			        BonusGame_Dessert_GameManager.Instance.GetCountdownStart() <= 1)
			{
				// The count sound starts in the first countdown second, only after the buffer and
				// with audio on, and is turned off once play begins.
				if(BonusGame_Dessert_GameManager.Instance.IsOverBuffer() && BonusGame_Mgr.Instance.AudioEnable && audio_Count && !audio_Count.enabled)
				{
					audio_Count.enabled = true;
				}
				label_Countdown.text = "2";
				label_Countdown_Center.text = label_Countdown.text;
			}
			else if(BonusGame_Dessert_GameManager.Instance.GetCountdownStart() > 1 &&
			        BonusGame_Dessert_GameManager.Instance.GetCountdownStart() <= 2)
			{
				label_Countdown.text = "1";
				label_Countdown_Center.text = label_Countdown.text;
			}
			else if(BonusGame_Dessert_GameManager.Instance.GetCountdownStart() > 2 &&
			        BonusGame_Dessert_GameManager.Instance.GetCountdownStart() <= 3)
			{
				label_Countdown.text = "0";
				label_Countdown_Center.text = label_Countdown.text;
			}
			else
			{
				// Past 3 seconds of countdown the game is running, so the count sound and the
				// teaching texture are turned off.
				if(audio_Count && audio_Count.enabled)
				{
					audio_Count.enabled = false;
				}
				if(Texture_Teach && Texture_Teach.GetComponent<UITexture>().enabled)
				{
					Texture_Teach.GetComponent<UITexture>().enabled = false;
				}
				label_Countdown_Center.text = string.Empty;
				// GameTime 30 with 12.7 seconds counted shows 30 - 12 = 18; the value is clamped
				// at 0.
				int nLabelNum = (int)BonusGame_Dessert_GameManager.Instance.GameTime - (int)BonusGame_Dessert_GameManager.Instance.GetGameCountTime();
				if(nLabelNum < 0)
					nLabelNum = 0;
				if(BonusGame_Dessert_GameManager.Instance.IsEndGame())
				{
					label_Countdown.text = "0";
				}
				else
					label_Countdown.text = nLabelNum.ToString ();
			}
		}
		
		if(label_Score)
		{
			int nScale = 5; // Display Point (BonusGame.Score - 100) * nScale + 100 %
			// A score of 100 shows 100% and each point adds 5, so a score of 107 shows 135%.
			label_Score.text = ((BonusGame_Dessert_GameManager.Instance.GetScore() - 100) * nScale + 100).ToString () + "%";
		}
		if(bar_Score)
		{
			// The target is 0 at score 100 and about 0.117 at 107. The bar climbs at BarSpeed per
			// second and is cut back when it passes the target.
			barValue = (BonusGame_Dessert_GameManager.Instance.GetScore() - 100) * 0.0167f;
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
	/// Uses the same formula as the label, so BonusGame_Mgr.EndGame gets the percentage the player
	/// saw.
	/// </summary>
	public int GetLabelScore()
	{
		return (BonusGame_Dessert_GameManager.Instance.GetScore() - 100) * 5 + 100;
	}

	/// <summary>
	/// true gives "Time's UP" and false gives "Game Over"; the label is enabled as it is set.
	/// </summary>
	public void SetGameOverLabel(bool bTimeup)
	{
		string strText = string.Empty;
		if(bTimeup)
		{
			strText = "Time's UP";
		}
		else
		{
			strText = "Game Over";
		}
		if(label_GameOver_Center)
		{
			label_GameOver_Center.text = strText;
			label_GameOver_Center.GetComponent<UILabel>().enabled = true;
		}
	}

	/// <summary>
	/// Destroys the last Live-tagged object in the returned array; when none are left it does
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
	/// Clones the one Live heart Lives - 1 times, each 70 units further left, so 3 lives put copies
	/// at x - 70 and x - 140. The HeartBase backings are copied the same way under the Live heart's
	/// parent.
	/// </summary>
	void InitLives()
	{
		if(nLive == -1 && BonusGame_Dessert_GameManager.Instance)
		{
			nLive = BonusGame_Dessert_GameManager.Instance.Lives;
			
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
