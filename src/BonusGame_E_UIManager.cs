//-Core
using UnityEngine;
//-Extend

public class BonusGame_E_UIManager : MonoBehaviour 
{
	#region -- PublicVar --

	// Signleton Instance
	private static BonusGame_E_UIManager m_Inst = null;
	public static BonusGame_E_UIManager Instance
	{ 
		get{ if(m_Inst == null) { m_Inst = FindObjectOfType(typeof(BonusGame_E_UIManager)) as BonusGame_E_UIManager; } return m_Inst; }
	}

	public float BarSpeed;

	#endregion

	#region -- PrivateVar --

	private UISprite Sprite_Teach;
	private UILabel label_Countdown_Center;
	// Time up | game over / Complete!
	private UILabel label_GameOver_Center;
	// Time countdown
	private UILabel label_Countdown;
	// Show score
    private UILabel label_Score;
	// Score for Bar
	private UIProgressBar bar_Score;
	private float barValue;

	// Lives
	private int nLive;
	// Audio
	private AudioSource audio_Count;

	#endregion

	#region -- PublicFunc --

	public int GetLabelScore()
	{
		return BonusGame_E_GameManager.Instance.GetScore();
	}

	// Set gameover label true
	public void SetGameOverLabel(bool bTimeup)
	{
		// A Complete! message is kept, so a later time-up or loss of lives cannot overwrite a
		// finished sequence. bTimeup picks between the two end messages.
		if(label_GameOver_Center && label_GameOver_Center.text == "Complete!")
			return;

		string sMessage = string.Empty;
		if(bTimeup)
			sMessage = "Time's UP";
		else
			sMessage = "Game Over";

		if(label_GameOver_Center)
		{
			label_GameOver_Center.text = sMessage;
			label_GameOver_Center.GetComponent<UILabel>().enabled = true;
		}
	}

	public void SetCompleteLabel()
	{
		string sMessage = "Complete!";
		
		if(label_GameOver_Center)
		{
			label_GameOver_Center.text = sMessage;
			label_GameOver_Center.GetComponent<UILabel>().enabled = true;
		}
	}

	public void LossLive()
	{
		// Removes the last object in the array the tag search returns, so one heart icon
		// disappears per lost life. With no tagged objects left, nothing happens.
		GameObject[] tagLive_Array = GameObject.FindGameObjectsWithTag("Live");
		if(tagLive_Array.Length > 0)
		{
			Destroy(tagLive_Array[tagLive_Array.Length - 1]);
		}
	}

	private void InitLives()
	{		
		// nLive is -1 from Start until the manager is found. Once set, it stops this block from
		// running again, even if no Live object was found.
		if(nLive == -1)
		{
			if(BonusGame_E_GameManager.Instance)
			{
				nLive = BonusGame_E_GameManager.Instance.GetLive();

				GameObject tagLive = GameObject.FindGameObjectWithTag("Live");
				if(tagLive)
				{
					// Clones the Live icon Lives - 1 times, each 80 units further left. With 3
					// lives and the original at x = 0, the copies sit at -80 and -160.
					for(int i = 0; i < nLive - 1; i++)
					{	
						GameObject copy_Live = NGUITools.AddChild(tagLive.transform.parent.gameObject, tagLive);
						copy_Live.transform.localScale = tagLive.transform.localScale;
						copy_Live.transform.localPosition = new Vector3(tagLive.transform.localPosition.x - (80 * (i + 1)), tagLive.transform.localPosition.y, tagLive.transform.localPosition.z);
					}
				}

				GameObject tagHeartBase = GameObject.FindGameObjectWithTag("HeartBase");
				if(tagHeartBase)
				{
					for(int i = 0; i < nLive - 1; i++)
					{
						// Heart bases are cloned under the Live icon's parent at the same 80-unit
						// spacing, so base and heart copies line up by index.
						GameObject copy_HeartBase = NGUITools.AddChild(tagLive.transform.parent.gameObject, tagHeartBase);
						copy_HeartBase.transform.localScale = tagHeartBase.transform.localScale;
						copy_HeartBase.transform.localPosition = new Vector3(tagHeartBase.transform.localPosition.x - (80 * (i + 1)), tagHeartBase.transform.localPosition.y, tagHeartBase.transform.localPosition.z);
					}
				}
			}
		}
	}

	#endregion

	#region -- MonoFunc --

	// Use this for initialization
	void Start () 
	{
		// Each object looked up here must exist in the scene when Start runs, since GetComponent
		// is called directly on the Find result.
		label_GameOver_Center = GameObject.Find("label_GameOver_Center").GetComponent<UILabel>();
		if(label_GameOver_Center)
			label_GameOver_Center.GetComponent<UILabel>().enabled = false;

		label_Countdown_Center = GameObject.Find("label_Countdown_Center").GetComponent<UILabel>();
		label_Countdown = GameObject.Find("Label_Countdown").GetComponent<UILabel>();
		label_Score = GameObject.Find("Label_Score").GetComponent<UILabel>();
		bar_Score = GameObject.Find("Bar_Score").GetComponent<UIProgressBar>();
		Sprite_Teach = GameObject.Find("Sprite_Teacher").GetComponent<UISprite>();

		audio_Count = GameObject.Find("Audio_Count").GetComponent<AudioSource>();

		barValue = 0;
		nLive = -1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		InitLives();

		// Once the game ends, the labels and bar are no longer updated and keep their last values.
		if(BonusGame_E_GameManager.Instance && BonusGame_E_GameManager.Instance.IsEndGame())
			return;

		// Set Countdown
		if(label_Countdown && BonusGame_E_GameManager.Instance)
		{
			// Labels follow the manager's countdown clock: 0 shows 3, up to 1 s shows 2, up to 2 s
			// shows 1, and up to 3 s shows 0. Anything later clears the center label and shows the
			// remaining game time.
			if(BonusGame_E_GameManager.Instance.GetCountdownStart() == 0)
			{
				label_Countdown.text = "3";
				label_Countdown_Center.text = label_Countdown.text;
			}
			else if(BonusGame_E_GameManager.Instance.GetCountdownStart() > 0 && BonusGame_E_GameManager.Instance.GetCountdownStart() <= 1)
			{
				// The count sound is enabled during the second phase of the countdown and disabled
				// again once the countdown ends.
				if(BonusGame_E_GameManager.Instance.IsOverBuffer() && BonusGame_Mgr.Instance.AudioEnable)
				{
					if(audio_Count)
						if(audio_Count.enabled == false)
							audio_Count.enabled = true;
				}
				label_Countdown.text = "2";
				label_Countdown_Center.text = label_Countdown.text;
			}
			else if(BonusGame_E_GameManager.Instance.GetCountdownStart() > 1 && BonusGame_E_GameManager.Instance.GetCountdownStart() <= 2)
			{
				label_Countdown.text = "1";
				label_Countdown_Center.text = label_Countdown.text;
			}
			else if(BonusGame_E_GameManager.Instance.GetCountdownStart() > 2 && BonusGame_E_GameManager.Instance.GetCountdownStart() <= 3)
			{
				label_Countdown.text = "0";
				label_Countdown_Center.text = label_Countdown.text;
			}
			else
			{
				// Clear UI
				label_Countdown_Center.text = string.Empty;
				if(Sprite_Teach)
				{
					if(Sprite_Teach.GetComponent<UISprite>().enabled)
						Sprite_Teach.GetComponent<UISprite>().enabled = false;
				}

				if(audio_Count)
					if(audio_Count.enabled)
						audio_Count.enabled = false;
				
				// Both values are truncated before subtracting. GameTime 30 and 12.7 s elapsed
				// give 30 - 12 = 18, and the result is floored at 0.
				int nCount = (int)BonusGame_E_GameManager.Instance.GameTime - (int)BonusGame_E_GameManager.Instance.GetGameCountTime();
				if(nCount < 0)
					nCount = 0;

				if(BonusGame_E_GameManager.Instance.IsEndGame())
					label_Countdown.text = "0";
				else
					label_Countdown.text = nCount.ToString();
			}
		}
		
		// Set Score
		if(label_Score)
		{
			label_Score.text = BonusGame_E_GameManager.Instance.GetScore().ToString() + "%";
		}
		
		//Set Bar
		if(bar_Score)
		{
			// Default 00.0%
			if(BonusGame_E_GameManager.Instance.GetScore() == 100)
				barValue = 0;
			else
			{
				// The bar fraction is score gained over the maximum gain. With 5 rounds,
				// Magnification 10 and score 130, barValue is 30 / 50 = 0.6.
				int multipleScore = BonusGame_E_GameManager.Instance.Round * BonusGame_E_GameManager.Instance.Magnification;

				barValue = (BonusGame_E_GameManager.Instance.GetScore() - 100) / (float)multipleScore;		
			}

			// The bar rises by BarSpeed per second and is clamped at barValue, so it animates only
			// upward toward the target.
			if(bar_Score.value != barValue)
				// Dynamic bar
				bar_Score.value += Time.deltaTime * BarSpeed;

			if(bar_Score.value > barValue)
				bar_Score.value = barValue;
		}
	}

	#endregion
}
