/*
 * Handles a hit on a ball or bomb through OnHit, called from outside, and ends by destroying the
 * object. A "Ball" adds a randomly reduced score, shows a score label at its slot and removes one
 * life icon. A "Bomb" may cost a life. Both spawn a particle clone and, when audio is on, a clone
 * of an audio source. Start finds the audio templates and turns them off so that only clones play.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	bool bFly;
	float fSpeed;

	GameObject audioCoin;
	GameObject audio_bomb;

	public void OnHit() {
		// The collider is turned off first because Destroy only takes effect at the end of the
		// frame, and a second hit before then would score again.
		gameObject.GetComponent<BoxCollider> ().enabled = false;
		if (gameObject.tag == "Ball") {
			int nMagin = BonusGame_G_GameManager.Instance.Magnification;
			// This reseeds Unity's shared Random from a fresh GUID hash, which also changes the
			// sequence for every other user of Random.
			Random.seed = System.Guid.NewGuid().GetHashCode();
			// The result is 0, 1 or 2. With a magnification of 100 the score is 100, 75 or 50.
			int nLossMagin = Random.Range(0, 3);
			if(nLossMagin == 1) {
				nMagin -= 25;
			} else if(nLossMagin == 2) {
				nMagin -= 50;
			}
			Vector3 vecPos = Vector3.zero;
			float LEFT = -4.75f;
			float MIDDLE = 0.0f;
			float RIGHT = 4.75f;
			float BALL_LOW = 1.85f;
			float BALL_MIDDLE = -0.8f;
			float BALL_HIGH = -3.25f;
			// Exact local slot positions are mapped to label coordinates, for example x -4.75
			// gives -475 + 155 = -320 and y 1.85 gives 185 - 35 = 150. An axis matching no
			// constant stays at 0.
			if(transform.localPosition.x == LEFT) {
				vecPos.x = transform.localPosition.x * 100 + 155;
			}
			if(transform.localPosition.x == MIDDLE) {
				vecPos.x = transform.localPosition.x * 100 + 10;
			}
			if(transform.localPosition.x == RIGHT) {
				vecPos.x = transform.localPosition.x * 100 - 135;
			}
			if(transform.localPosition.y == BALL_LOW) {
				vecPos.y = transform.localPosition.y * 100 - 35;
			}
			if(transform.localPosition.y == BALL_MIDDLE) {
				vecPos.y = transform.localPosition.y * 100 + 45;
			}
			if(transform.localPosition.y == BALL_HIGH) {
				vecPos.y = transform.localPosition.y * 100 + 95;
			}
			vecPos.z = 0;
			BonusGame_G_UIManager.Instance.GenScoreLabel(nMagin, vecPos);
			BonusGame_G_GameManager.Instance.AddScore(nMagin);
			BonusGame_G_UIManager.Instance.LossLive();
		} else if (gameObject.tag == "Bomb") {
			// A bomb costs a life only when its world x equals the value returned by the balloon's
			// GetFx.
			if(transform.position.x == BonusGame_G_Balloon.Instance.GetFx()) {
				BonusGame_G_GameManager.Instance.LossLive();
			}
		}
		GameObject go = null;
		if (gameObject.tag == "Ball") {
			go = GameObject.Instantiate(GameObject.Find("Particle_CoinExplosion"));
		} else if (gameObject.tag == "Bomb") {
			go = GameObject.Instantiate(GameObject.Find("Particle_BombExplosion"));
			go.GetComponent<BonusGame_Particle_Bomb>().SetBomb();
		}
		if (go) {
			// The emitters may sit on the clone's root or on any child, so all of them are
			// switched on.
			Transform[] transformList = go.GetComponentsInChildren<Transform>();
			foreach ( Transform child in transformList ) {
				if(child.GetComponent<EllipsoidParticleEmitter>()) {
					child.GetComponent<EllipsoidParticleEmitter>().emit = true;
				}
			}
			go.transform.position = new Vector3(transform.position.x, transform.position.y, -1.0f);

			// The clone is parented to the ball's parent because the ball itself is destroyed
			// below.
			go.transform.parent = transform.parent.transform;
		}
		// Audio plays only when the manager exists, audio is enabled and GameRoot is set. Only the
		// clone's source is enabled, and the template stays off.
		if(BonusGame_Mgr.Instance != null) {
			if(BonusGame_Mgr.Instance.AudioEnable) {
				if(BonusGame_Mgr.Instance.GameRoot != null) {
					GameObject go_Correct = null;
					if(gameObject.tag == "Ball") {
						if(audioCoin) {
							go_Correct = GameObject.Instantiate(audioCoin);
							go_Correct.transform.parent = BonusGame_Mgr.Instance.GameRoot;
							go_Correct.GetComponent<AudioSource>().enabled = true;
						}
					} else if (gameObject.tag == "Bomb") {
						if(audio_bomb) {
							go_Correct = GameObject.Instantiate(audio_bomb);
							go_Correct.transform.parent = BonusGame_Mgr.Instance.GameRoot;
							go_Correct.GetComponent<AudioSource>().enabled = true;
						}
					}
				}
			}
		}

		Destroy(gameObject);
	}

	// Use this for initialization
	void Start () {
		audioCoin = GameObject.Find("Audio_Coin");
		if (audioCoin) {
			audioCoin.GetComponent<AudioSource>().enabled = false;
		}
		audio_bomb = GameObject.Find("Audio_Bomb");
		if (audio_bomb) {
			audio_bomb.GetComponent<AudioSource>().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
