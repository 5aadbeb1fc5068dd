/*
 * Makes the NGUI jump button work. Presses are ignored before the game starts, after it ends, or
 * while the sprite's alpha is below 0.35. A press starts a jump on the "Player_Jump" object's
 * BonusGame_F_Player if it is not already jumping, tints the sprite grey and shrinks it to 80%. A
 * release restores the colour and grows the sprite back, then removes the tween. SetJelly chooses
 * between a bounce and a quick linear shrink.
 */
using UnityEngine;

public class GameGButtonControl_Jump : MonoBehaviour {

	Vector3 m_vecScale;
	Color m_color;

	bool bJelly;
	public void SetJelly(bool bJ) {
		bJelly = bJ;
	}

	// Use this for initialization
	void Start () {
		// Start forces jelly on, so a SetJelly call made before Start is overwritten.
		bJelly = true;
		// The rest scale and colour are captured once, and every tween starts from or returns to
		// them.
		m_vecScale = gameObject.transform.localScale;
		if (gameObject.GetComponent<UISprite> ()) {
			m_color = gameObject.GetComponent<UISprite> ().color;
		}
		UIEventListener.Get(gameObject).onPress = OnPressBtn;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnPressBtn(GameObject gObj, bool bPress) {
		if (BonusGame_F_GameManager.Instance == null)
						return;

		if (BonusGame_F_GameManager.Instance.GetGameStart () == false)
			return;

		if (BonusGame_F_GameManager.Instance.IsEndGame ())
			return;

		if (gameObject.GetComponent<UISprite>()) {
			if(gameObject.GetComponent<UISprite>().alpha < 0.35f) {
				return;
			}
		}

		if(bPress) {
			GameObject goPlayer = GameObject.Find("Player_Jump");
			if(goPlayer) {
				if(goPlayer.GetComponent<BonusGame_F_Player>()) {
					if(goPlayer.GetComponent<BonusGame_F_Player>().IsJumping() == false) {
						goPlayer.GetComponent<BonusGame_F_Player>().SetJump(true);
					}
				}
			}

			// A grey of 204/255, about 0.8 per channel, marks the button as pressed.
			Color colorTmp = new Color (204f / 255.0f, 204f / 255.0f, 204f / 255.0f);
			if(gameObject.GetComponent<UISprite>()) {
				gameObject.GetComponent<UISprite>().color = colorTmp;
			}
			if((gameObject.GetComponent<TweenScale>() == null)) {
				gameObject.AddComponent<TweenScale>();
			}

			if(gameObject.GetComponent<TweenScale>()) {
				TweenScale tweenS = gameObject.GetComponent<TweenScale>();
				tweenS.enabled = true;
				if(bJelly) {
					tweenS.method = UITweener.Method.BounceIn;
				} else {
					tweenS.method = UITweener.Method.Linear;
				}
				
				tweenS.from = m_vecScale;
				tweenS.to = new Vector3(m_vecScale.x * 0.8f, m_vecScale.y * 0.8f, 1.0f);

				if(bJelly) {
					tweenS.duration = 0.5f;
				} else {
					tweenS.duration = 0.15f;
				}
			}
		} else {
			if (gameObject.GetComponent<UISprite> ()) {
				gameObject.GetComponent<UISprite> ().color = m_color;
			}
			if((gameObject.GetComponent<TweenScale>() == null)) {
				gameObject.AddComponent<TweenScale>();
			}
			
			if(gameObject.GetComponent<TweenScale>()) {
				TweenScale tweenS = gameObject.GetComponent<TweenScale>();
				tweenS.enabled = true;
				tweenS.method = UITweener.Method.Linear;
				tweenS.duration = 0.5f;
				tweenS.from = new Vector3(m_vecScale.x * 0.8f, m_vecScale.y * 0.8f, 1.0f);
				tweenS.to = m_vecScale;

				// When the grow-back finishes, OnClickFinish removes the TweenScale, so the next
				// press adds a fresh one.
				EventDelegate.Add(tweenS.onFinished, OnClickFinish);
			}
		}
	}

	void OnClickFinish() {
		if (gameObject.GetComponent<TweenScale> ()) {
						Destroy (gameObject.GetComponent<TweenScale> ());
				}
	}
}
