/*
 * Drives the NGUI screen for the ring game through a lazily found singleton. Start caches labels,
 * the bar, the tutorial sprite and the countdown audio by object name. Each frame, Update first
 * builds the life icons once the game manager exists. It then stops if the game has ended, and
 * otherwise maps the game manager's countdown timer to the "3-2-1-0" labels, shows the time left
 * and the score, and moves the progress bar. SetGameOverLabel and SetCompleteLabel share one
 * centre label, and "Complete!" cannot be overwritten.
 */
using UnityEngine;

public class BonusGame_F_UIManager : MonoBehaviour {

	static BonusGame_F_UIManager m_Inst = null;
	public static BonusGame_F_UIManager Instance
	{
		get
		{
			// The instance is looked up again whenever the cached one compares equal to null,
			// which includes after it has been destroyed.
			if(m_Inst == null)
			{
				m_Inst = FindObjectOfType(typeof(BonusGame_F_UIManager)) as BonusGame_F_UIManager;
			}
			return m_Inst;
		}
	}

	UISprite Sprite_Teach;
	UILabel label_Countdown_Center;
	UILabel label_GameOver_Center;

	UILabel label_Countdown;
	UILabel label_Score;
	
	UIProgressBar bar_Score;

	public float BarSpeed;
	float barValue;

	/// <summary>
	/// -1 means the life icons have not been built yet.
	/// </summary>
	int nLive;

	AudioSource audio_Count;

	// Use this for initialization
	void Start () {
		label_GameOver_Center = GameObject.Find("label_GameOver_Center").GetComponent<UILabel>();
		if (label_GameOver_Center) {
			label_GameOver_Center.GetComponent<UILabel>().enabled = false;
		}

		label_Countdown_Center = GameObject.Find ("label_Countdown_Center").GetComponent<UILabel> ();
		label_Countdown = GameObject.Find ("Label_Countdown").GetComponent<UILabel> ();
		label_Score = GameObject.Find("Label_Score").GetComponent<UILabel>();
		bar_Score = GameObject.Find ("Bar_Score").GetComponent<UIProgressBar> ();

		Sprite_Teach = GameObject.Find ("Sprite_Teacher").GetComponent<UISprite>();

		audio_Count = GameObject.Find ("Audio_Count").GetComponent<AudioSource>();

		barValue = 0;

		nLive = -1;
	}

	void Update() {
		// Runs every frame, but only builds the icons once the game manager can be found.
		InitLives ();

		if (BonusGame_F_GameManager.Instance) {
			if(BonusGame_F_GameManager.Instance.IsEndGame()) {
				return;
			}
		}

		if(label_Countdown && BonusGame_F_GameManager.Instance) {
			// Countdown value 0 shows "3", values in (0,1] show "2", (1,2] show "1" and (2,3] show
			// "0", and anything above shows the time left. For example, 1.4 shows "1". The count
			// sound is switched on during the "2" step once the buffer is over.
			if(BonusGame_F_GameManager.Instance.GetCountdownStart() == 0) {
				label_Countdown.text = "3";
				label_Countdown_Center.text = label_Countdown.text;
			} else if(BonusGame_F_GameManager.Instance.GetCountdownStart() > 0 && BonusGame_F_GameManager.Instance.GetCountdownStart() <= 1.0f) {
				if(BonusGame_F_GameManager.Instance.IsOverBuffer() && BonusGame_Mgr.Instance.AudioEnable) {
					if(audio_Count && audio_Count.enabled == false) {
						audio_Count.enabled = true;
					}
				}
				label_Countdown.text = "2";
				label_Countdown_Center.text = label_Countdown.text;
			} else if(BonusGame_F_GameManager.Instance.GetCountdownStart() > 1.0f && BonusGame_F_GameManager.Instance.GetCountdownStart() <= 2.0f) {
				label_Countdown.text = "1";
				label_Countdown_Center.text = label_Countdown.text;
			} else if(BonusGame_F_GameManager.Instance.GetCountdownStart() > 2.0f && BonusGame_F_GameManager.Instance.GetCountdownStart() <= 3.0f) {
				label_Countdown.text = "0";
				label_Countdown_Center.text = label_Countdown.text;
			} else {
				label_Countdown_Center.text = string.Empty;

				if(Sprite_Teach && Sprite_Teach.GetComponent<UISprite>().enabled) {
					Sprite_Teach.GetComponent<UISprite>().enabled = false;
				}
				if(audio_Count && audio_Count.enabled) {
					audio_Count.enabled = false;
				}
				// Both values are truncated before subtracting: a GameTime of 30 and a count time
				// of 12.7 give 30 - 12 = 18 seconds, clamped at 0.
				int nTime = (int)BonusGame_F_GameManager.Instance.GameTime - (int)BonusGame_F_GameManager.Instance.GetGameCountTime();
				if(nTime < 0) {
					nTime = 0;
				}

				if(BonusGame_F_GameManager.Instance.IsEndGame()) {
					label_Countdown.text = "0";
				} else {
					label_Countdown.text = nTime.ToString ();
				}
			}
		}

		if (label_Score) {
			label_Score.text = BonusGame_F_GameManager.Instance.GetScore().ToString() + "%";
		}

		// The bar targets (score - 100) / 500, so a score of 350 gives 0.5. Rises move at BarSpeed
		// per second and stop at the target, while drops jump straight to the target.
		if (bar_Score) {
			if(BonusGame_F_GameManager.Instance.GetScore() == 100) {
				barValue = 0;
			} else {
				int nHappyLine = 500;
				barValue = (float)(BonusGame_F_GameManager.Instance.GetScore() - 100) / nHappyLine;
			}

			if(bar_Score.value != barValue) {
				bar_Score.value += Time.deltaTime * BarSpeed;
			}

			if(bar_Score.value > barValue) {
				bar_Score.value = barValue;
			}
		}
	}

	public int GetLabelScore() {
		return BonusGame_F_GameManager.Instance.GetScore ();
	}

	public void SetGameOverLabel(bool bTimeup) {
		// Once "Complete!" is shown, a later time-up or game-over call leaves it in place.
		if (label_GameOver_Center && label_GameOver_Center.text == "Complete!") {
						return;
				}
		string strLabel = string.Empty;
		if(bTimeup) {
			strLabel = "Time's UP";
		} else {
			strLabel = "Game Over";
		}
		if(label_GameOver_Center) {
			label_GameOver_Center.text = strLabel;
			label_GameOver_Center.GetComponent<UILabel>().enabled = true;
		}
	}

	public void SetCompleteLabel() {
		string strLabel = "Complete!";
		if(label_GameOver_Center) {
			label_GameOver_Center.text = strLabel;
			label_GameOver_Center.GetComponent<UILabel>().enabled = true;
		}
	}

	public void LossLive() {
		// Removes the last object in the array returned for the "Live" tag, and does nothing when
		// none are left.
		GameObject[] goLives = GameObject.FindGameObjectsWithTag("Live");
		if(goLives.Length > 0) {
			Destroy(goLives[goLives.Length - 1]);
		}
	}

	void InitLives() {
		// Builds nLive - 1 copies of the life icon and of its heart base, each 80 units further
		// left. With 3 lives, the copies sit at x - 80 and x - 160. The heart bases are also
		// parented under the life icon's parent.
		if (nLive == -1 && BonusGame_F_GameManager.Instance) {
						nLive = BonusGame_F_GameManager.Instance.GetLive ();
						GameObject goLive = GameObject.FindGameObjectWithTag ("Live");
						if (goLive) {
								for (int nIndex =0; nIndex < nLive - 1; nIndex++) {
										GameObject goLiveNew = NGUITools.AddChild (goLive.transform.parent.gameObject, goLive);
										goLiveNew.transform.localScale = goLive.transform.localScale;
										goLiveNew.transform.localPosition = new Vector3 (goLive.transform.localPosition.x - 80 * (nIndex + 1), goLive.transform.localPosition.y, goLive.transform.localPosition.z);
								}
						}
						GameObject goLiveBase = GameObject.FindGameObjectWithTag ("HeartBase");
						if (goLiveBase) {
								for (int nIndex =0; nIndex < nLive - 1; nIndex++) {
										GameObject goLiveNew = NGUITools.AddChild (goLive.transform.parent.gameObject, goLiveBase);
										goLiveNew.transform.localScale = goLiveBase.transform.localScale;
										goLiveNew.transform.localPosition = new Vector3 (goLiveBase.transform.localPosition.x - 80 * (nIndex + 1), goLiveBase.transform.localPosition.y, goLiveBase.transform.localPosition.z);
								}
						}
				}
	}
}
