/*
 * Runs the round's clock and holds its score and lives. Update moves through three phases in turn:
 * a 6-second intro, a 5-second countdown, then 50 seconds of play. The player script waits on
 * GetGameStart, and the UI reads the countdown and game timers. Score and lives change only
 * through AddScore and LossLive. Every way the round can end goes through EndGame, which passes
 * the score to BonusGame_Mgr once.
 */
using UnityEngine;

public class BonusGame_D_GameManager : MonoBehaviour {
	
	/// <summary>
	/// Looked up on first access and cached, so later calls skip the scene search.
	/// </summary>
	private static BonusGame_D_GameManager m_Inst = null;
	public static BonusGame_D_GameManager Instance {
		get {
			if (m_Inst == null) {
				m_Inst = FindObjectOfType(typeof(BonusGame_D_GameManager)) as BonusGame_D_GameManager;
			}
			return m_Inst;
		}
	}

	private float GameTime = 50f;
	private int nLifeMax;
	public int nLife;
	private int nScore;
	private float fCountdown;
	private float fCountdownStart;
	private float fCountBuffer;
	private float fBufferTime;
	private float fStartTime;
	private bool bOverBuffer;
	private bool bGameStart;
	private bool bEndGame;

	private int Magnification = 50;
	
	private GameObject goBgAudio;
	
	public bool IsOverBuffer() {
		return bOverBuffer;
	}
	
	public bool GetGameStart(){
		return bGameStart;
	}
	
	public float GetCountdownStart() {
		return fCountdownStart;
	}
	public float GetGameCountTime() {
		return fCountdown;
	}
	public void AddScore(int nAdd) {
		nScore = nScore + nAdd;
		if (BonusGame_Mgr.Instance.AudioEnable) {
			GameObject goAudio = GameObject.Find("Audio_Coin");
			if (goAudio) {
				// The Audio_Coin scene object is used as a template: each call enables a fresh
				// clone's AudioSource and leaves the template untouched.
				GameObject goClone = Instantiate(goAudio);
				goClone.transform.parent = gameObject.transform.parent;
				goClone.GetComponent<AudioSource>().enabled = true;
			}
		}
	}
	public int GetScore() {
		return nScore;
	}
	public int GetLive() {
		return nLife;
	}
	
	public void LossLive(){
		if (BonusGame_D_UIManager.Instance) {
			BonusGame_D_UIManager.Instance.LossLive();
		}
		if (BonusGame_Mgr.Instance.AudioEnable) {
			GameObject goAudio = GameObject.Find("Audio_LoseLife");
			if (goAudio) {
				GameObject goClone = Instantiate(goAudio);
				goClone.transform.parent = gameObject.transform.parent;
				goClone.GetComponent<AudioSource>().enabled = true;
			}
		}
		// The heart icon is removed before the count drops; at zero or below, the Game Over label
		// is shown and the round ends.
		nLife--;
		if (nLife <= 0) {
			BonusGame_D_UIManager.Instance.SetGameOverLabel(false);
			EndGame();
		}
	}
	
	public void StartGame(int life) {
		nLife = life;
	}
	
	public bool IsEndGame() {
		return bEndGame;
	}
	
	public void EndGame() {
		// Time-out, the last life and completion can each call this, but the guard lets
		// BonusGame_Mgr receive the score only once.
		if (bEndGame) return;
		bEndGame = true;
		if (BonusGame_Mgr.Instance) {
			BonusGame_Mgr.Instance.EndGame(BonusGame_D_UIManager.Instance.GetLabelScore());
		}
	}
	
	public int GetLifeMax() {
		return nLifeMax;
	}
	
	private void InitBgAudio() {
		// This runs every frame, so the background AudioSource follows AudioEnable even if it
		// changes mid-round; the lookup is retried until the object is found.
		if (goBgAudio == null && BonusGame_Mgr.Instance != null &&
			BonusGame_Mgr.Instance.GameRoot != null) {
			goBgAudio = GameObject.Find("GameD_Background");
		}
		if (goBgAudio) {
			if (BonusGame_Mgr.Instance.AudioEnable) {
				goBgAudio.GetComponent<AudioSource>().enabled = true;
			}
			else {
				goBgAudio.GetComponent<AudioSource>().enabled = false;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		bOverBuffer = false;
		bGameStart = false;
		bEndGame = false;
		// Score starts at 100 and each match adds 50, so eight matches reach 500; UIManager's bar
		// formula relies on this base.
		nScore = 100;
		fCountdown = 0;
		fCountdownStart = 0;
		fCountBuffer = 0;
		fBufferTime = 6f;
		fStartTime = 5f;
		// nLifeMax copies whatever nLife holds when Start runs, so StartGame or the inspector
		// value must be set first; the player's hint rules depend on it.
		nLifeMax = nLife;
		Application.runInBackground = true;
	}
	
	// Update is called once per frame
	void Update () {
		InitBgAudio();
		if (bEndGame) return;
		// Phase one is the 6-second intro; the teacher sprite is hidden once 5 seconds have
		// passed.
		if (fCountBuffer < fBufferTime) {
			if (fCountBuffer > 5f && BonusGame_D_UIManager.Instance) {
				BonusGame_D_UIManager.Instance.HideTeacher();
			}
			fCountBuffer += Time.deltaTime;
			return;
		}
		if (!bOverBuffer) {
			bOverBuffer = true;
		}
		// Phase two is the 5-second countdown, which UIManager shows as 5 down to 0.
		if (fCountdownStart < fStartTime) {
			fCountdownStart += Time.deltaTime;
			return;
		}
		bGameStart = true;
		if (bGameStart) {
			// Phase three is 50 seconds of play, after which Time's UP is shown and the round
			// ends.
			if (fCountdown < GameTime) {
				fCountdown += Time.deltaTime;
			}
			else {
				BonusGame_D_UIManager.Instance.SetGameOverLabel(true);
				EndGame();
			}
		}
	}
}
