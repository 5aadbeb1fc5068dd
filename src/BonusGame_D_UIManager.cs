/*
 * Draws the round's HUD from GameManager's state each frame: the countdown and clock labels, the
 * score label, the score bar and the row of heart icons. It only reads GameManager and never
 * changes it. GameManager and the player script call in to hide the teacher sprite, remove a heart
 * and show the end label. Once the round ends, Update stops refreshing, so the last values stay on
 * screen.
 */
using UnityEngine;

public class BonusGame_D_UIManager : MonoBehaviour {
	
	private static BonusGame_D_UIManager m_Inst = null;
	public static BonusGame_D_UIManager Instance {
		get {
			if (m_Inst == null) {
				m_Inst = FindObjectOfType(typeof(BonusGame_D_UIManager)) as BonusGame_D_UIManager;
			}
			return m_Inst;
		}
	}
	
	private UISprite Sprite_Teach;
	private UILabel label_Countdown_Center;
	private UILabel label_GameOver_Center;
	private UILabel label_Countdown;
	private UILabel label_Score;
	private UIProgressBar bar_Score;
	private float barValue;
	public float BarSpeed;
	private int nLive;
	
	// Use this for initialization
	void Start () {
		// Every HUD element is found by its scene object name, so these names must exist in the
		// scene.
		label_GameOver_Center = GameObject.Find("label_GameOver_Center").GetComponent<UILabel>();
		if (label_GameOver_Center) {
			label_GameOver_Center.GetComponent<UILabel>().enabled = false;
		}
		label_Countdown_Center = GameObject.Find("label_Countdown_Center").GetComponent<UILabel>();
		label_Countdown = GameObject.Find("Label_Countdown").GetComponent<UILabel>();
		label_Score = GameObject.Find("Label_Score").GetComponent<UILabel>();
		bar_Score = GameObject.Find ("Bar_Score").GetComponent<UIProgressBar>();
		Sprite_Teach = GameObject.Find("Sprite_Teacher").GetComponent<UISprite>();
		barValue = 0f;
		// -1 marks the hearts as not yet built; InitLives builds them on the first frame in which
		// GameManager is present.
		nLive = -1;
	}
	
	public void HideTeacher() {
		if (Sprite_Teach && Sprite_Teach.GetComponent<UISprite>().enabled) {
			Sprite_Teach.GetComponent<UISprite>().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		InitLives();
		if (BonusGame_D_GameManager.Instance && BonusGame_D_GameManager.Instance.IsEndGame()) {
			return;
		}
		if (label_Countdown && BonusGame_D_GameManager.Instance) {
			// fCountdownStart stays 0 for the whole intro, so 5 shows then; after that each second
			// steps the digit down, for example 2.4 s shows 2.
			if (BonusGame_D_GameManager.Instance.GetCountdownStart() == 0f) {
				label_Countdown.text = "5";
				label_Countdown_Center.text = label_Countdown.text;
			}
			else if (BonusGame_D_GameManager.Instance.GetCountdownStart() > 0f &&
				     BonusGame_D_GameManager.Instance.GetCountdownStart() <= 1f) {
				label_Countdown.text = "4";
				label_Countdown_Center.text = label_Countdown.text;
			}
			else if (BonusGame_D_GameManager.Instance.GetCountdownStart() > 1f &&
				     BonusGame_D_GameManager.Instance.GetCountdownStart() <= 2f) {
				label_Countdown.text = "3";
				label_Countdown_Center.text = label_Countdown.text;
			}
			else if (BonusGame_D_GameManager.Instance.GetCountdownStart() > 2f &&
				     BonusGame_D_GameManager.Instance.GetCountdownStart() <= 3f) {
				label_Countdown.text = "2";
				label_Countdown_Center.text = label_Countdown.text;
			}
			else if (BonusGame_D_GameManager.Instance.GetCountdownStart() > 3f &&
				     BonusGame_D_GameManager.Instance.GetCountdownStart() <= 4f) {
				label_Countdown.text = "1";
				label_Countdown_Center.text = label_Countdown.text;
			}
			else if (BonusGame_D_GameManager.Instance.GetCountdownStart() > 4f &&
				     BonusGame_D_GameManager.Instance.GetCountdownStart() <= 5f) {
				label_Countdown.text = "0";
				label_Countdown_Center.text = label_Countdown.text;
			}
			else {
				// Past 5 s the center label clears and the corner shows 50 minus the whole seconds
				// played, matching GameTime; for example, 12.7 s played shows 38, and the value
				// never goes below 0.
				label_Countdown_Center.text = string.Empty;
				int nTime = 50-(int)BonusGame_D_GameManager.Instance.GetGameCountTime();
				if (nTime < 0) {
					nTime = 0;
				}
				if (BonusGame_D_GameManager.Instance.IsEndGame()) {
					label_Countdown.text = "0";
				}
				else {
					label_Countdown.text = nTime.ToString();
				}
			}
		}
		
		if (label_Score) {
			label_Score.text = BonusGame_D_GameManager.Instance.GetScore().ToString()+"%";
		}
		
		if (bar_Score) {
			if (BonusGame_D_GameManager.Instance.GetScore() == 100) {
				barValue = 0f;
			}
			else {
				// This is the fraction of the eight pairs found: points above the base of 100,
				// divided into 50-point matches, divided by 8; a score of 250 gives 150/50/8 =
				// 0.375.
				barValue = (BonusGame_D_GameManager.Instance.GetScore() - 100)/50f/8f;
			}
			
			// The bar grows at BarSpeed per second and is clamped at the target, so it only moves
			// up toward it.
			if (bar_Score.value != barValue) {
				bar_Score.value += Time.deltaTime*BarSpeed;
			}
			if (bar_Score.value > barValue) {
				bar_Score.value = barValue;
			}
		}
	}
	
	public int GetLabelScore() {
		return BonusGame_D_GameManager.Instance.GetScore();
	}
	
	public void SetGameCompleteLabel() {
		string strContent = "Complete!";
		if (label_GameOver_Center) {
			label_GameOver_Center.text = strContent;
			label_GameOver_Center.GetComponent<UILabel>().enabled = true;
		}
	}
	
	public void SetGameOverLabel(bool bTimeup) {
		string strContent = string.Empty;
		if (bTimeup) {
			strContent = "Time's UP";
		}
		else {
			strContent = "Game Over";
		}
		
		if (label_GameOver_Center) {
			label_GameOver_Center.text = strContent;
			label_GameOver_Center.GetComponent<UILabel>().enabled = true;
		}
	}
	
	public void LossLive(){
		GameObject[] goLive = GameObject.FindGameObjectsWithTag("Live");
		if (goLive.Length > 0) {
			// Removes the last icon in the tag search result; the icons are not sorted here.
			Destroy (goLive[goLive.Length-1]);
		}
	}
	
	private void InitLives() {
		if (nLive == -1 && BonusGame_D_GameManager.Instance) {
			nLive = BonusGame_D_GameManager.Instance.GetLive();
			GameObject goLive = GameObject.FindGameObjectWithTag("Live");
			if (goLive) {
				// Adds nLive-1 clones of the tagged heart, each 80 units further left, so with 4
				// lives the icons sit at x, x-80, x-160 and x-240.
				for (int i = 0; i < (nLive-1); i++){
					GameObject goClone = NGUITools.AddChild(goLive.transform.parent.gameObject, goLive);
					goClone.transform.localScale = goLive.transform.localScale;
					goClone.transform.localPosition = new Vector3(goLive.transform.localPosition.x-80*(i+1),
						goLive.transform.localPosition.y,
						goLive.transform.localPosition.z);
				}
			}
			GameObject goHeartBase = GameObject.FindGameObjectWithTag("HeartBase");
			if (goHeartBase) {
				for (int i = 0; i < (nLive-1); i++){
					// The frames are parented under the heart's parent, so both rows share one
					// container and the same spacing.
					GameObject goClone = NGUITools.AddChild(goLive.transform.parent.gameObject, goHeartBase);
					goClone.transform.localScale = goHeartBase.transform.localScale;
					goClone.transform.localPosition = new Vector3(goHeartBase.transform.localPosition.x-80*(i+1),
						goHeartBase.transform.localPosition.y,
						goHeartBase.transform.localPosition.z);
				}
			}
		}
	}
}
