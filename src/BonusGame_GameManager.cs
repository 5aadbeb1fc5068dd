/*
 * Runs the round's clock and shared state. Update waits a 2-second buffer, then a 3-second start
 * countdown, then sets the started flag that the other scripts wait on. It then counts up to
 * GameTime and, at the end, marks the player dead and ends the game. Other scripts call StartGame
 * to set time, lives and spawn totals, and call AddScore, LossLive and EndGame during play.
 */
using UnityEngine;
using System.Collections;

public class BonusGame_GameManager : MonoBehaviour
{
    static BonusGame_GameManager m_Inst = null;
    /// <summary>
    /// Finds the manager in the scene on first use and caches it; this returns null while none
    /// exists, which callers check before doing anything.
    /// </summary>
    public static BonusGame_GameManager Instance
    {
        get {
            if (m_Inst == null) {
                m_Inst = FindObjectOfType(typeof(BonusGame_GameManager)) as BonusGame_GameManager;
            }
            return m_Inst;
        }
    }

    ArrayList InfoData;
    public float GameTime = 0;
    public int Lives = 0;
    public int FruitCount = 0;
    public int BombCount = 0;

    private int nScore;
    private float fCountdown;
    private float fCountdownStart;
    private float fCountBuffer;
    private float fBufferTime;
    private float fStartTime;

    private bool bGameStart;
    private bool bGameOver;
    private bool bOverBuffer;

    private GameObject player;
    private GameObject goBgAudio = null;

	// Use this for initialization
    void Start()
    {
        bGameStart = false;
        bOverBuffer = false;
        bGameOver = false;
        // The score starts at 100, and each sliced fruit adds 1 through AddScore.
        nScore = 100;
        fCountdown = 0f;
        fCountdownStart = 0f;
        fCountBuffer = 0f;
        fBufferTime = 2f;
        fStartTime = 3f;
        player = GameObject.Find("Player");

        Application.runInBackground = true;
    }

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

    /// <summary>
    /// Ignored once the game is over. A new copy of the lose-life sound object is made each time,
    /// so overlapping losses each get their own source. Lives is then decremented, and the player's
    /// Update ends the round when it falls below 1.
    /// </summary>
    public void LossLive()
    {
        if (bGameOver)
        {
            return;
        }
        if (BonusGame_UIManager.Instance)
        {
            BonusGame_UIManager.Instance.LossLive();
        }
        if (BonusGame_Mgr.Instance.AudioEnable)
        {
            GameObject audio_LoseLife = GameObject.Find("Audio_LoseLife");
            if (audio_LoseLife)
            {
                GameObject audio_LoseLifeObj = Instantiate(audio_LoseLife);
                if (audio_LoseLifeObj)
                {
                    audio_LoseLifeObj.transform.parent = this.gameObject.transform.parent;
                    if (audio_LoseLifeObj.GetComponent<AudioSource>())
                    {
                        audio_LoseLifeObj.GetComponent<AudioSource>().enabled = true;
                    }
                }
            }
        }
        Lives--;
    }

    /// <summary>
    /// Only stores the settings, because Update's clock runs whether or not this is called. If
    /// GameTime is still 0 when the countdown finishes, 0 &lt; 0 fails and the round ends on the
    /// first started frame.
    /// </summary>
    public void StartGame(float gameTime, int lives, int fruitCount, int bombCount)
    {
        GameTime = gameTime;
        Lives = lives;
        FruitCount = fruitCount;
        BombCount = bombCount;
    }

    public bool IsEndGame()
    {
        return bGameOver;
    }

    /// <summary>
    /// The bGameOver guard matters because the player's Update calls this every frame once dead,
    /// and the timer branch calls it every frame after time is up.
    /// </summary>
    public void EndGame()
    {
        if (bGameOver)
        {
            return;
        }

        bGameOver = true;
        if (BonusGame_Mgr.Instance.AudioEnable)
        {
            GameObject audio_EndGame = GameObject.Find("Audio_EndGame");
            if (audio_EndGame && audio_EndGame.GetComponent<AudioSource>())
            {
                audio_EndGame.GetComponent<AudioSource>().enabled = true;
            }
        }
        if (BonusGame_Mgr.Instance)
        {
            BonusGame_Mgr.Instance.EndGame(BonusGame_UIManager.Instance.GetLabelScore());
        }
    }

    private void InitBgAudio()
    {
        // The background object is looked up only after BonusGame_Mgr has a GameRoot. Its
        // AudioSource is then switched every frame to follow the audio setting.
        if (goBgAudio == null && BonusGame_Mgr.Instance != null && BonusGame_Mgr.Instance.GameRoot != null)
        { 
            goBgAudio = GameObject.Find("Background"); 
        }
        if (goBgAudio)
        {
            if (BonusGame_Mgr.Instance.AudioEnable)
            {
                goBgAudio.GetComponent<AudioSource>().enabled = true;
            }
            else
            {
                goBgAudio.GetComponent<AudioSource>().enabled = false;
            }
        }
    }

	// Update is called once per frame
	void Update () 
    {
        InitBgAudio();

        // Example: with the 2-second buffer and 3-second start count, play begins about 5 seconds
        // in, and a 60-second GameTime ends the round near 65 seconds.
        if (fCountBuffer < fBufferTime)
        {
            fCountBuffer += Time.deltaTime;
            return;
        }

        if (bOverBuffer == false)
        {
            bOverBuffer = true;
        }

        if (fCountdownStart < fStartTime)
        {
            fCountdownStart += Time.deltaTime;
            return;
        }

        bGameStart = true;

        if (bGameStart && !bGameOver)
        {
            if (fCountdown < GameTime)
            {
                fCountdown += Time.deltaTime;
            }
            else
            { 
                // The round is only ended here if a Player object was found in Start.
                if (player)
                {
                    player.GetComponent<BonusGame_Player>().dead = true;
                    EndGame();
                    BonusGame_UIManager.Instance.GameOverLabel(false);
                }
            }
        }
	}
}
