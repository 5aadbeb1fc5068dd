/*
 * Runs the bonus round's clock and holds its score and lives. Each frame Update first waits out a
 * two-second loading buffer, then a three-second start countdown, then counts up to GameTime. When
 * time runs out it marks the player dead, shows the time-up label and calls EndGame. The player
 * and UI scripts reach it through Instance to read the start flag and timers, add score and take
 * lives, and EndGame passes the final score to BonusGame_Mgr once.
 */
using UnityEngine;

public class BonusGame_C_GameManager : MonoBehaviour 
{
    public float GameTime;
    public int Round;
    public int Magnification;
    private int Lives;
    private int nScore;
    private float fCountdown;
    private float fCountdownStart;
    private float fCountBuffer;                     // Loading buffer
    private float fBufferTime;
    private float fStartTime;
    private bool bOverBuffer;
    private bool bGameStart;
    private bool bEndGame;
    private GameObject player;
    private GameObject goBgAudio;
    private static BonusGame_C_GameManager m_Inst = null;
    public static BonusGame_C_GameManager Instance
    {
        get
        {
            if (m_Inst == null)
            {
                m_Inst = FindObjectOfType(typeof(BonusGame_C_GameManager)) as BonusGame_C_GameManager;
            }
            return m_Inst;
        }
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

    public int GetLive()
    {
        return Lives;
    }

    /// <summary>
    /// Removes one heart icon, plays a copy of the life-loss sound when audio is on, then lowers
    /// Lives. The player script ends play once Lives drops below one.
    /// </summary>
    public void LossLive()
    {
        if (BonusGame_C_UIManager.Instance)
        {
            BonusGame_C_UIManager.Instance.LossLive();
        }

        if (BonusGame_Mgr.Instance.AudioEnable)
        {
            // Audio
            GameObject goAudio = GameObject.Find("Audio_LoseLife");
            if (goAudio)
            {
                // The scene object is a template: a clone with its AudioSource enabled plays the
                // sound under this object's parent.
                GameObject goa = Instantiate(goAudio);
                if (goa)
                {
                    goa.transform.parent = this.gameObject.transform.parent;
                    if (goa.GetComponent<AudioSource>())
                    {
                        goa.GetComponent<AudioSource>().enabled = true;
                    }
                }
            }
        }

        Lives--;
    }

    public bool IsEndGame()
    {
        return bEndGame;
    }

    /// <summary>
    /// Only stores the settings. The player script later splits GameTime into Round equal rounds,
    /// so 30 seconds over 10 rounds gives 3 seconds each.
    /// </summary>
    public void StartGame(float gameTime, int round, int magnification)
    {
        GameTime = gameTime;
        Round = round;
        Magnification = magnification;
    }

    public void EndGame()
    {
        // The player script calls EndGame on every frame once dead, so this flag lets the result
        // reach BonusGame_Mgr only on the first call.
        if (bEndGame)
        {
            return;
        }
        bEndGame = true;

        if (BonusGame_Mgr.Instance)
        {
            BonusGame_Mgr.Instance.EndGame(BonusGame_C_UIManager.Instance.GetLabelScore());   
        }


    }
    

    /// <summary>
    /// Looks up the background music object until it is found, then matches its AudioSource to the
    /// audio setting each frame, so toggling audio mid-game takes effect at once.
    /// </summary>
    private void InitBgAudio()
    {
        if (goBgAudio == null)
        {
            if (BonusGame_Mgr.Instance != null && BonusGame_Mgr.Instance.GameRoot != null)
            {
                goBgAudio = GameObject.Find("GameC_Background");
            }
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

	private void Start () 
    {
        bOverBuffer = false;
        bGameStart = false;
        bEndGame = false;
        Lives = 3;
        // Score starts at 100, which the UI shows as 100% and as an empty score bar.
        nScore = 100;
        fCountdown = 0;
        fCountdownStart = 0;
        fCountBuffer = 0;
        fBufferTime = 2.0f;
        fStartTime = 3;
        player = GameObject.Find("GameC_Player");

        // Keeps Update and its timers running when the application loses focus.
        Application.runInBackground = true;
	}
	
	// Update is called once per frame
    void Update () 
    {
        InitBgAudio();

        // Loading buffer: nothing below runs until fBufferTime (2 s) of frame time has built up.
        if (fCountBuffer < fBufferTime)
        {
            fCountBuffer += Time.deltaTime;
            return;
        }
        else
        {
            if (!bOverBuffer)
            {
                bOverBuffer = true;
            }
        }

        // Start countdown of fStartTime (3 s), which the UI reads to show 3, 2, 1, 0.
        if (fCountdownStart < fStartTime)
        {
            fCountdownStart += Time.deltaTime;
            return;
        }
        else
        {
            bGameStart = true;
        }

        if (bGameStart && !bEndGame)
        {
            // fCountdown stops once it reaches GameTime. The time-up branch then needs the player
            // found in Start, and without it nothing here ends the game.
            if (fCountdown < GameTime)
            {
                fCountdown += Time.deltaTime;
            }
            else
            {
                if (player)
                {
                    player.GetComponent<BonusGame_C_Player>().dead = true;
                    BonusGame_C_UIManager.Instance.SetGameOverLabel(true);

                    EndGame();

                }
            }
        }
    }
}
