/*
 * Drives the pick game's NGUI display from BonusGame_G_GameManager each frame. It shows the
 * countdown digits during the start phase and the whole seconds left afterward. It also shows the
 * score as a percentage and a progress bar moving toward it. Hearts are laid out once from the
 * manager's Lives, and one is removed per lost life. Floating +score labels are spawned on
 * request. Start looks up every widget by its scene name. Once Complete! is shown, the time-up and
 * game-over texts can no longer replace it.
 */
using UnityEngine;

public class BonusGame_G_UIManager : MonoBehaviour
{

	//-----------------------------------UIManager
	// pubilc
	public float						BarSpeed;
	
	// private
	// 教學關卡介面
	private UISprite					Sprite_Teach;
	
	// 倒數文字
	private UILabel						label_Countdown_Center;
	
	// 結束文字
	private UILabel						label_GameOver_Center;
	
	// 倒數計時 
	private UILabel						label_Countdown;
	
	// 得分換算
	private UILabel						label_Score;
	
	// 得分進度條
	private UIProgressBar				bar_Score;
	/// <summary>
	/// Target bar fill, (score - 100) / 500, so scores 100 to 500 map to 0 to 0.8; a score of 350
	/// gives 0.5.
	/// </summary>
	private float						barValue;

	/// <summary>
	/// -1 means the lives haven't been read yet; InitLives fills it the first time the manager
	/// exists.
	/// </summary>
	private int							nLive;

	// Audio
	private AudioSource					audio_Count;		//倒數audio enable

	private GameObject					goAddScore;


	//Public API
	
	private static BonusGame_G_UIManager	m_Inst = null;
	
	public static BonusGame_G_UIManager Instance
	{
		get
		{
			if( m_Inst == null )
			{
				m_Inst = FindObjectOfType(typeof(BonusGame_G_UIManager)) as BonusGame_G_UIManager;
			}
			return m_Inst;
		}
	}
	
		
	void Start () 
	{
		label_GameOver_Center = GameObject.Find("label_GameOver_Center").GetComponent<UILabel>();
		if( label_GameOver_Center )
		{
			label_GameOver_Center.GetComponent<UILabel>().enabled = false;
		}
		label_Countdown_Center = GameObject.Find("label_Countdown_Center").GetComponent<UILabel>();
		label_Countdown = GameObject.Find("Label_Countdown").GetComponent<UILabel>();
		label_Score = GameObject.Find("Label_Score").GetComponent<UILabel>();
		bar_Score = GameObject.Find("Bar_Score").GetComponent<UIProgressBar>();
		Sprite_Teach = GameObject.Find("Sprite_Teacher").GetComponent<UISprite>();
		audio_Count = GameObject.Find("Audio_Count").GetComponent<AudioSource>();
		barValue = 0;
		
		nLive = -1;
		goAddScore = GameObject.Find("Label_Add_Score");
	}	
	
	void Update () 
	{
		// Runs every frame but acts only once, while nLive is still -1.
		InitLives();
		
		// After the end, labels and the bar stay frozen.
		if( BonusGame_G_GameManager.Instance && BonusGame_G_GameManager.Instance.IsEndGame() )		return;
		
		// 倒數文字 
		if( label_Countdown && BonusGame_G_GameManager.Instance )
		{
			// Countdown time 0 shows 3, including during the 2 s buffer when it doesn't advance;
			// (0,1] shows 2, (1,2] shows 1, (2,3] shows 0, and anything past 3 shows the play
			// clock.
			if( BonusGame_G_GameManager.Instance.GetCountdownStart() == 0 )	// 倒數開始
			{
				label_Countdown.text = 3.ToString();		
				label_Countdown_Center.text = label_Countdown.text;		
			}
			else if( BonusGame_G_GameManager.Instance.GetCountdownStart() > 0 && BonusGame_G_GameManager.Instance.GetCountdownStart() <= 1 )
			{
				// The count sound is enabled during the second digit, only after the buffer and
				// only when audio is allowed.
				if( BonusGame_G_GameManager.Instance.IsOverBuffer() && BonusGame_Mgr.Instance != null && BonusGame_Mgr.Instance.AudioEnable == true && BonusGame_Mgr.Instance.GameRoot != null && audio_Count && !audio_Count.GetComponent<AudioSource>().enabled )
				{
					audio_Count.GetComponent<AudioSource>().enabled = true;
				}
				
				label_Countdown.text = 2.ToString();		
				label_Countdown_Center.text = label_Countdown.text;		
				
			}
			else if( BonusGame_G_GameManager.Instance.GetCountdownStart() > 1 && BonusGame_G_GameManager.Instance.GetCountdownStart() <= 2 )
			{
				label_Countdown.text = 1.ToString();		
				label_Countdown_Center.text = label_Countdown.text;		
			}
			else if( BonusGame_G_GameManager.Instance.GetCountdownStart() > 2 && BonusGame_G_GameManager.Instance.GetCountdownStart() <= 3 )
			{
				label_Countdown.text = 0.ToString();		
				label_Countdown_Center.text = label_Countdown.text;
			}
			else
			{
				label_Countdown_Center.text = string.Empty;

				if( Sprite_Teach && Sprite_Teach.GetComponent<UISprite>().enabled )
				{
					Sprite_Teach.GetComponent<UISprite>().enabled = false;
				}
				
				if( audio_Count && audio_Count.GetComponent<AudioSource>().enabled )
				{
					audio_Count.GetComponent<AudioSource>().enabled = false;			
				}

				// Each value is truncated separately: GameTime 30 and 12.7 s elapsed give 30 - 12
				// = 18; negative results become 0.
				int nTime = (int)BonusGame_G_GameManager.Instance.GameTime - (int)BonusGame_G_GameManager.Instance.GetGameCountTime();
				if( nTime < 0 )
					nTime = 0;
				
				if( BonusGame_G_GameManager.Instance.IsEndGame() )
				{
					label_Countdown.text = 0.ToString();		
				}
				else
				{
					label_Countdown.text = nTime.ToString();		
				}
			}
		}
		// 得分換算
		if( label_Score )
		{
			label_Score.text = BonusGame_G_GameManager.Instance.GetScore().ToString() + "%";		
		}

		// 得分進度條
		if( bar_Score )
		{
			// 100 is the starting score and maps to an empty bar.
			if( BonusGame_G_GameManager.Instance.GetScore() == 100 )
			{
				barValue = 0;
			}
			else
			{
				int nMax = 500;
				int nScore = BonusGame_G_GameManager.Instance.GetScore();
				barValue = (float)(BonusGame_G_GameManager.Instance.GetScore()-100)/(float)nMax;
			}

			
			// The bar rises toward the target at BarSpeed per second: 0.2 becomes 0.22 with
			// BarSpeed 1 and dt 0.02. A lower target snaps the bar down through the clamp below.
			if( bar_Score.value != barValue )
			{
				bar_Score.value += Time.deltaTime*BarSpeed;	
			}

			if( bar_Score.value > barValue )
			{
				bar_Score.value = barValue;
			}
		}
	}
	
	public void GenScoreLabel(int nScore, Vector3 v3Pos )
	{
		if( goAddScore )
		{
			// A clone of the Label_Add_Score template is placed under the same parent at v3Pos
			// with unit scale; a score of 25 reads +25%, and ScoreEffect animates it.
			GameObject note = Instantiate (goAddScore) as GameObject;
			note.transform.parent = goAddScore.transform.parent.transform;
			note.transform.localPosition = v3Pos;
			note.transform.localScale = new Vector3(1,1,1);
			note.GetComponent<UILabel>().text = "+" + nScore.ToString() + "%";
			note.AddComponent<ScoreEffect>();
		}
	}
	
	public int GetLabelScore()
	{
		return BonusGame_G_GameManager.Instance.GetScore();
	}
	
	public void SetGameOverLabel ( bool bTimeup )
	{
		// Complete! is never replaced by the time-up or game-over text.
		if( label_GameOver_Center && label_GameOver_Center.text == "Complete!" )		return;

		string strText = string.Empty;
		if ( bTimeup == true )
		{
			strText = "Time's UP";
		}
		else
		{
			strText = "Game Over";	
		}
		
		if( label_GameOver_Center )
		{
			label_GameOver_Center.text = strText;
			label_GameOver_Center.GetComponent<UILabel>().enabled = true;
		}
	}
	
	public void SetCompleteLabel ()
	{
		string strText = "Complete!";
		
		if( label_GameOver_Center )
		{
			label_GameOver_Center.text = strText;
			label_GameOver_Center.GetComponent<UILabel>().enabled = true;
		}
	}

	public void LossLive ()
	{

		GameObject[] goHearts = GameObject.FindGameObjectsWithTag("Live");
		if( goHearts.Length > 0 )
		{
			// Destroys the last Live-tagged object in the array that was returned.
			Destroy(goHearts[goHearts.Length - 1]);
		}
		// nLive never drops below 0.
		if( nLive > 0 )
			nLive--;

	}

	// Hearts left: each ball taken and each bomb hit costs one
	public int GetLive()
	{
		return nLive;
	}

	private void InitLives()
	{
		if( nLive == -1 && BonusGame_G_GameManager.Instance )
		{
			nLive = BonusGame_G_GameManager.Instance.GetLive();
			GameObject goBase = GameObject.FindGameObjectWithTag("Live");
			if( goBase )
			{
				// Clones nLive - 1 hearts leftward, 80 units apart: Lives 3 puts clones at x - 80
				// and x - 160.
				for(int i=0;i<nLive-1;i++)
				{
					GameObject item = NGUITools.AddChild(goBase.transform.parent.gameObject, goBase);
					item.transform.localScale = goBase.transform.localScale;
					item.transform.localPosition = new Vector3(goBase.transform.localPosition.x-(80*(i+1)), goBase.transform.localPosition.y, goBase.transform.localPosition.z);
				}
			}

			GameObject goHeartBase = GameObject.FindGameObjectWithTag("HeartBase");
			if( goHeartBase )
			{
				// Heart-base clones are spaced the same way but parented under the Live template's
				// parent.
				for(int i=0;i<nLive-1;i++)
				{
					GameObject item = NGUITools.AddChild(goBase.transform.parent.gameObject, goHeartBase);
					item.transform.localScale = goHeartBase.transform.localScale;
					item.transform.localPosition = new Vector3(goHeartBase.transform.localPosition.x-(80*(i+1)), goHeartBase.transform.localPosition.y, goHeartBase.transform.localPosition.z);
				}
			}
		}
	}

}
