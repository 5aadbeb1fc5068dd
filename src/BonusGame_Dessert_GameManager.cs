/*
 * Runs the dessert game's clock and state. Each Update first waits out a 2 second buffer and then
 * a 3 second countdown; after that it marks the game as started and counts up to GameTime. Other
 * scripts poll its getters every frame: the player reads Lives to decide when it dies, and
 * desserts call LossLive. EndGame hands the shown percentage to BonusGame_Mgr exactly once.
 */
using UnityEngine;

public class BonusGame_Dessert_GameManager : MonoBehaviour {
	
	private static BonusGame_Dessert_GameManager m_Inst = null;
	public  static BonusGame_Dessert_GameManager Instance
	{
		get{
			if(m_Inst == null)
				m_Inst = FindObjectOfType(typeof(BonusGame_Dessert_GameManager)) as BonusGame_Dessert_GameManager;
			return m_Inst;
		}
	}

	
	public float GameTime;
	public int Lives;
	public int FruitCount;
	public int BombCount;
	private int nScore = 0;	//Games start as 100% score
	
	float fCountdown;
	float fCountdownStart;
	float fCountBuffer;
	float fBufferTime;
	float fStartTime;

	bool bGameStart;
	bool bEndGame;
	bool bOverBuffer;
	
	GameObject player;
	GameObject goBgAudio;
	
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
	}

	public int GetScore()
	{
		return nScore;
	}

	public void LossLive()
	{
		if(bEndGame)
			return;
		if(BonusGame_Dessert_UIManager.Instance)
		{
			BonusGame_Dessert_UIManager.Instance.LossLive();
		}
		// For each lost life a clone of the sound object is made with sound on, parented beside
		// this manager.
		if(BonusGame_Mgr.Instance.AudioEnable)
		{
			GameObject goLossLife = GameObject.Find ("Audio_LoseLife");
			if(goLossLife)
			{
				GameObject goNowLossLife = Instantiate(goLossLife);
				if(goNowLossLife)
				{
					goNowLossLife.transform.parent = this.gameObject.transform.parent;
					if(goNowLossLife.GetComponent<AudioSource>())
					{
						goNowLossLife.GetComponent<AudioSource>().enabled = true;
					}
				}
			}
		}
		// The player reads this value and dies when it falls below 1.
		Lives--;
	}

	public bool IsEndGame()
	{
		return bEndGame;
	}

	public void EndGame()
	{
		// Repeat calls, such as the player's call on every frame once dead, return here, so
		// BonusGame_Mgr.EndGame runs only once.
		if(bEndGame)
			return;
		bEndGame = true;

		if(BonusGame_Mgr.Instance)
		{
			BonusGame_Mgr.Instance.EndGame(BonusGame_Dessert_UIManager.Instance.GetLabelScore());
		}
	}
	
	//initialize variables at start of level
	public void StartGame (float gameTime, int lives, int fruitCount, int bombCount) {
		GameTime = gameTime;
		Lives = lives;
		FruitCount = fruitCount;
		BombCount = bombCount;
	}
	
	void InitBgAudio()
	{
		// Runs every frame so the background sound follows AudioEnable; the lookup waits until
		// BonusGame_Mgr and its GameRoot exist.
		if(goBgAudio == null && BonusGame_Mgr.Instance != null && BonusGame_Mgr.Instance.GameRoot != null)
		{
			goBgAudio = GameObject.Find ("Dessert_Background");
		}
		if(goBgAudio)
		{
			if(BonusGame_Mgr.Instance.AudioEnable)
			{
				goBgAudio.GetComponent<AudioSource>().enabled = true;
			}
			else
			{
				goBgAudio.GetComponent<AudioSource>().enabled = false;	
			}
		}
	}
	void Start () {
		bGameStart = false;
		bEndGame = false;
		bOverBuffer = false;
		// The score starts at 100, which the UI shows as 100%.
		nScore = 100;
		fCountdown = 0;
		fCountdownStart = 0;
		fCountBuffer = 0;
		fBufferTime = 2f;
		fStartTime = 3f;
		
		player = GameObject.Find ("Dessert_Player");
		
		Application.runInBackground = true;
	}
	
	void Update () {
		InitBgAudio();
		// With these times the buffer fills in the first 2 seconds and the countdown in the next
		// 3, so play begins about 5 seconds in.
		if(fCountBuffer < fBufferTime)
		{
			fCountBuffer += Time.deltaTime;
			return;
		}
		else if(!bOverBuffer)
		{
			bOverBuffer = true;
		}
		
		if(fCountdownStart < fStartTime)
		{
			fCountdownStart += Time.deltaTime;
			return ;
		}
		
		bGameStart = true;
		
		if(bGameStart && !bEndGame)
		{
			if(fCountdown < GameTime)
			{
				fCountdown += Time.deltaTime;
			}
			else 
			if(player)
			{
				player.GetComponent<BonusGame_Dessert_Player>().dead = true;
				BonusGame_Dessert_UIManager.Instance.SetGameOverLabel(true);

				EndGame();
			}
		}
	}
}
