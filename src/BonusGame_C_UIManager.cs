/*
 * Drives the round's labels, score bar and heart icons from the game manager's state. Update lays
 * out the hearts once. Until the game ends, it maps the start-countdown time to a 3-2-1-0 display,
 * then shows the remaining seconds, and refreshes the score text and bar. The game manager calls
 * SetGameOverLabel and LossLive, and reads the score through GetLabelScore when ending.
 */
using UnityEngine;

public class BonusGame_C_UIManager : MonoBehaviour 
{
    public float BarSpeed;
    private UITexture Texture_Teach;
    private UILabel label_Countdown_Center;
    private UILabel label_GameOver_Center;
    private UILabel label_Countdown;
    private UILabel label_Score;
    private UIProgressBar bar_Score;
    private float barValue;
    /// <summary>
    /// -1 means the heart icons have not been laid out yet; InitLives replaces it with the starting
    /// lives.
    /// </summary>
    private int nLive;
    private AudioSource audio_Count;
    private static BonusGame_C_UIManager m_Inst = null;
    public static BonusGame_C_UIManager Instance
    {
        get
        {
            if (m_Inst == null)
            {
                m_Inst = FindObjectOfType(typeof(BonusGame_C_UIManager)) as BonusGame_C_UIManager;
            }
            return m_Inst;
        }
    }

    void Start()
    {
        // center message
        label_GameOver_Center = GameObject.Find("label_GameOver_Center").GetComponent<UILabel>();
        if (label_GameOver_Center)
        {
            label_GameOver_Center.GetComponent<UILabel>().enabled = false;
        }

        label_Countdown_Center = GameObject.Find("label_Countdown_Center").GetComponent<UILabel>();

        label_Countdown = GameObject.Find("Label_Countdown").GetComponent<UILabel>();

        label_Score = GameObject.Find("Label_Score").GetComponent<UILabel>();

        bar_Score = GameObject.Find("Bar_Score").GetComponent<UIProgressBar>();

        Texture_Teach = GameObject.Find("Texture_Teacher").GetComponent<UITexture>();

        audio_Count = GameObject.Find("Audio_Count").GetComponent<AudioSource>();

        barValue = 0;
        nLive = -1;

    }

    void Update()
    {
        // Runs every frame but acts only once, as soon as the game manager is found.
        InitLives();

        // After the game ends, the labels and the bar stay as they were.
        if (BonusGame_C_GameManager.Instance && BonusGame_C_GameManager.Instance.IsEndGame())
        {
            return;
        }

        if (label_Countdown && BonusGame_C_GameManager.Instance)
        {
            // The start countdown runs from 0 to about 3 seconds: 0 shows 3, (0,1] shows 2, (1,2]
            // shows 1 and (2,3] shows 0. Past 3, the game clock takes over.
            if (BonusGame_C_GameManager.Instance.GetCountdownStart() == 0)
            {
                label_Countdown.text = "3";
                label_Countdown_Center.text = label_Countdown.text;
            }
            else if (BonusGame_C_GameManager.Instance.GetCountdownStart() > 0 && BonusGame_C_GameManager.Instance.GetCountdownStart() <= 1)
            {
                // The count sound starts only after the loading buffer and only if audio is on.
                // The enabled check keeps it from restarting every frame.
                if (BonusGame_C_GameManager.Instance.IsOverBuffer() && BonusGame_Mgr.Instance.AudioEnable && audio_Count && !audio_Count.enabled)
                {
                    audio_Count.enabled = true;
                }

                label_Countdown.text = "2";
                label_Countdown_Center.text = label_Countdown.text;
            }
            else if (BonusGame_C_GameManager.Instance.GetCountdownStart() > 1 && BonusGame_C_GameManager.Instance.GetCountdownStart() <= 2)
            {
                label_Countdown.text = "1";
                label_Countdown_Center.text = label_Countdown.text;
            }
            else if (BonusGame_C_GameManager.Instance.GetCountdownStart() > 2 && BonusGame_C_GameManager.Instance.GetCountdownStart() <= 3)
            {
                label_Countdown.text = "0";
                label_Countdown_Center.text = label_Countdown.text;
            }
            else
            {
                label_Countdown_Center.text = string.Empty;
                // Once play starts, the teaching picture is hidden and the count sound is stopped.
                if (Texture_Teach && Texture_Teach.GetComponent<UITexture>().enabled)
                {
                    Texture_Teach.GetComponent<UITexture>().enabled = false;
                }

                if (audio_Count && audio_Count.enabled)
                {
                    audio_Count.enabled = false;
                }

                // Remaining whole seconds, with both values truncated: GameTime 30 and 12.7 s
                // elapsed show 30 - 12 = 18. The value is clamped so it never shows below 0.
                int sec = (int)BonusGame_C_GameManager.Instance.GameTime - (int)BonusGame_C_GameManager.Instance.GetGameCountTime();
                if (sec < 0)
                {
                    sec = 0;
                }
                
                if (BonusGame_C_GameManager.Instance.IsEndGame())
                {
                    label_Countdown.text = "0";
                }
                else
                {
                    label_Countdown.text = sec.ToString();
                }
            }
        }

        if (label_Score)
        {
            // The score is shown as a percentage, starting from 100%.
            label_Score.text = BonusGame_C_GameManager.Instance.GetScore().ToString() + "%";
        }

        if (bar_Score)
        {
            // The bar shows the share of the highest possible gain, which is Round times
            // Magnification. With 10 rounds, 5 per hit and a score of 130, it is 30 / 50 = 0.6. A
            // score of 100 means an empty bar.
            if (BonusGame_C_GameManager.Instance.GetScore() == 100)
            {
                barValue = 0;
            }
            else
            {
                int nFull = BonusGame_C_GameManager.Instance.Round * BonusGame_C_GameManager.Instance.Magnification;
                barValue = (float)(BonusGame_C_GameManager.Instance.GetScore() - 100) / nFull;
            }

            // The bar climbs at BarSpeed per second and is then capped at the target, so it rises
            // smoothly but never passes it.
            if (bar_Score.value != barValue)
            {
                bar_Score.value += Time.deltaTime * BarSpeed;
            }
            
            if (bar_Score.value > barValue)
            {
                bar_Score.value = barValue;
            }
        }
	}

    public int GetLabelScore()
    {
        return BonusGame_C_GameManager.Instance.GetScore();
    }

    /// <summary>
    /// true gives the time-up text and false gives the game-over text.
    /// </summary>
    public void SetGameOverLabel(bool bTimeup)
    {
        string sText = string.Empty;
        if (bTimeup)
        {
            sText = "Time's UP";
        }
        else
        {
            sText = "Game Over";
        }

        if (label_GameOver_Center)
        {
            label_GameOver_Center.text = sText;
            label_GameOver_Center.GetComponent<UILabel>().enabled = true;
        }
    }

    /// <summary>
    /// Removes one heart, the last of the objects tagged Live in the found array; with none left it
    /// does nothing.
    /// </summary>
    public void LossLive()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Live");
        if (gos.Length > 0)
        {
            Destroy(gos[gos.Length - 1]);
        }
    }

    private void InitLives()
    {
        if (nLive == -1 && BonusGame_C_GameManager.Instance)
        {
            nLive = BonusGame_C_GameManager.Instance.GetLive();

            GameObject goLives = GameObject.FindGameObjectWithTag("Live");
            if (goLives)
            {
                // Clones the single heart in the scene until there are as many as lives, each 80
                // units further left: 3 lives gives copies at x - 80 and x - 160.
                for (int i = 0; i < nLive - 1; i++)
                {
                    GameObject go = NGUITools.AddChild(goLives.transform.parent.gameObject, goLives);
                    go.transform.localScale = goLives.transform.localScale;
                    go.transform.localPosition = new Vector3(goLives.transform.localPosition.x - (80* (i+1)), goLives.transform.localPosition.y, goLives.transform.localPosition.z);
                }
            }

            GameObject goBase = GameObject.FindGameObjectWithTag("HeartBase");
            if (goBase)
            {
                // The heart bases are cloned the same way under the heart's parent, so each heart
                // has a base at the same offset.
                for (int i = 0; i < nLive - 1; i++)
                {
                    GameObject go = NGUITools.AddChild(goLives.transform.parent.gameObject, goBase);
                    go.transform.localScale = goBase.transform.localScale;
                    go.transform.localPosition = new Vector3(goBase.transform.localPosition.x - (80 * (i + 1)), goBase.transform.localPosition.y, goBase.transform.localPosition.z);
                }
            }
        }
    }

    
}
