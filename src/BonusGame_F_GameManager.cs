//-Core
using UnityEngine;

public class BonusGame_F_GameManager : MonoBehaviour 
{
	#region -- PublicVar --

	// Signleton Instance
	private static BonusGame_F_GameManager m_Inst = null;
	public static BonusGame_F_GameManager Instance
	{ 
		// Finds and caches the scene's instance on first access; returns null while none exists.
		get{ if(m_Inst == null) { m_Inst = FindObjectOfType(typeof(BonusGame_F_GameManager)) as BonusGame_F_GameManager; } return m_Inst; }
	}

	public float GameTime;
	public int Magnification;
	public int Lives;

	#endregion

	#region -- PrivateVar --

	private int nScore;
	// Countdown style
	private float fCountdown;
	private float fCountdownStart;
	// Start the letter's 'count 3 2 1' buffer time
	private float fCountBuffer;
	private float fBufferTime;
	// Start the wait time for the action
	private float fStartTime;
	// Check wait time over
	private bool bOverBuffer;
	private bool bGameStart;
	private bool bEndGame;
	// Background audio
	private GameObject goBgAudio;
	
	#endregion

	#region -- PublicFunc --

	public bool IsOverBuffer()
	{
		return bOverBuffer;
	}

	public bool GetGameStart()
	{
		return bGameStart;
	}
	
	public float GetCountdownStart()
	{
		return fCountdownStart;
	}
	
	public float GetGameCountTime()
	{
		return fCountdown;
	}
	
	public void AddScore(int nAdd)
	{
		nScore += nAdd;

		// Score starts at 100 in Start and is capped here, so GetScore never exceeds 500.
		if(nScore > 500)
			nScore = 500;
	}

	public int GetScore()
	{
		return nScore;
	}

	public int GetLive()
	{
		return Lives;
	}

	public void LossLive()
	{
		if(BonusGame_F_UIManager.Instance)
			BonusGame_F_UIManager.Instance.LossLive();

		// Clones the lose-life sound object under this manager's parent and enables its
		// AudioSource, so overlapping losses each play their own sound.
		if(BonusGame_Mgr.Instance.AudioEnable)
		{
			GameObject objAudioLoseLife = GameObject.Find("Audio_LoseLife");
			if(objAudioLoseLife)
			{
				GameObject Instantiate_obj = GameObject.Instantiate(objAudioLoseLife);
				if(Instantiate_obj)
				{
					Instantiate_obj.transform.parent = gameObject.transform.parent;
					if(Instantiate_obj.GetComponent<AudioSource>())
						Instantiate_obj.GetComponent<AudioSource>().enabled = true;
				}
			}
		}

		// At zero or below, EndGame reports the score once, and then the UI is asked for the Game
		// Over label.
		Lives--;
		if(Lives <= 0)
		{
			EndGame();
			if(BonusGame_F_UIManager.Instance)
				BonusGame_F_UIManager.Instance.SetGameOverLabel(false);
		}
	}
	
	public bool IsEndGame()
	{
		return bEndGame;
	}
	
	public void StartGame(float gameTime, int magnification, int lives)
	{
		GameTime = gameTime;
		Magnification = magnification;
		Lives = lives;
	}
	
	public void EndGame()
	{
		// This guard makes the score report to BonusGame_Mgr happen at most once per game.
		if(bEndGame)
			return;
		
		bEndGame = true;
		
		if(BonusGame_Mgr.Instance)
			BonusGame_Mgr.Instance.EndGame(BonusGame_F_UIManager.Instance.GetLabelScore());
	}

	#endregion

	#region -- PrivateFunc --

	private void InitBgAudio()
	{
		// The Background search repeats every frame while goBgAudio is null, so it succeeds once
		// BonusGame_Mgr and its GameRoot appear.
		if(goBgAudio == null)
		{
			if(BonusGame_Mgr.Instance != null && BonusGame_Mgr.Instance.GameRoot != null)
			{
				goBgAudio = GameObject.Find("Background");
			}
		}

		if(goBgAudio)
		{
			// Audio is set from AudioEnable every frame, so toggling the setting mid-game takes
			// effect on the next Update.
			if(BonusGame_Mgr.Instance.AudioEnable)
				goBgAudio.GetComponent<AudioSource>().enabled = true;
			else
				goBgAudio.GetComponent<AudioSource>().enabled = false;
		}
	}
	
	#endregion

	#region -- MonoFunc --

	// Use this for initialization
	void Start () 
	{
		bOverBuffer = false;
		bGameStart = false;
		bEndGame = false;
		nScore = 100;
		fCountdown = 0.0f;
		fCountdownStart = 0.0f;
		fCountBuffer = 0.0f;
		fBufferTime = 2.0f;
		fStartTime = 3.0f;
		
		// Keeps Update and its timers running while the application is unfocused.
		Application.runInBackground = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		InitBgAudio();

		// Phases run in order: 2 s of buffer, 3 s of countdown, then the game timer up to
		// GameTime. On time-up, true is passed to SetGameOverLabel and the game ends.
		if(fCountBuffer < fBufferTime)
		{
			fCountBuffer += Time.deltaTime;
			return;
		}
		if(bOverBuffer == false)
			bOverBuffer = true;

		if(fCountdownStart < fStartTime)
		{
			fCountdownStart += Time.deltaTime;
			return;
		}
		
		// Set start
		bGameStart = true;
		
		if(bGameStart && !bEndGame)
		{
			// Check is Game over
			if(fCountdown < GameTime)
				fCountdown += Time.deltaTime;
			else
			{
				BonusGame_F_UIManager.Instance.SetGameOverLabel(true);
				EndGame();
			}
		}
	}

	#endregion
}
