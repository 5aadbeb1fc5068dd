/*
 * Runs the ring-jumping player. A fire-ring trigger shakes the camera and costs a life until the
 * game ends. A ball-ring trigger plays coin audio and particles, adds a randomly reduced score,
 * shows a floating "+N%" label and removes the ring. Two models, "Player" and "Player_Jump", take
 * turns: a jump hides the standing model's renderer and animator and shows the jump model. Update
 * moves the jump model up to y 1 and back down to -4, then swaps the models back. Once the game
 * has started and has not ended, Update also spawns a ring every 2.5 seconds and starts a jump on
 * space.
 */
using UnityEngine;

public class BonusGame_F_Player : MonoBehaviour {

	GameObject goPlayer;
	GameObject goPlayer_Jump;
	GameObject goPlayer_Body;
	GameObject goPlayer_Jump_Body;

	public float fJumpSpeed;
	bool bJump;
	/// <summary>
	/// These two flags give the jump phase. A jump always begins in the up phase, because reaching
	/// the floor resets them.
	/// </summary>
	bool bJumpUp = true;
	bool bJumpDown;

	/// <summary>
	/// Seconds since the last ring was spawned.
	/// </summary>
	float fTime;

	void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "FireRing") {
			if (!BonusGame_F_GameManager.Instance.IsEndGame()) {
				BonusGame_F_MainCameraControl.Instance.ShakeCamera();
				BonusGame_F_GameManager.Instance.LossLive();
			}
		} else if (other.tag == "BallRing") {
			if(BonusGame_Mgr.Instance.AudioEnable) {
				GameObject goAudio = GameObject.Find("Audio_Coin");
				if (goAudio) {
					GameObject go_Correct = GameObject.Instantiate(goAudio);
					if(go_Correct) {
						// The audio clone is placed under this player's parent, so it lives beside
						// the player rather than under it.
						go_Correct.transform.parent = gameObject.transform.parent;
						if(go_Correct.GetComponent<AudioSource>()) {
							go_Correct.GetComponent<AudioSource>().enabled = true;
						}
					}
				}
			}
			GameObject goParticle = GameObject.Find("Particle_CoinExplosion");
			if(goParticle) {
				GameObject go = GameObject.Instantiate(GameObject.Find("Particle_CoinExplosion"));
				go.transform.parent = goParticle.transform.parent;
				go.GetComponent<ParticleEmitter>().emit = true;
				go.transform.position = other.transform.position;
			}

			// nRandom is 0, 1 or 2. A magnification of 20 scores 20, 15 or 10, and the label then
			// reads "+15%" for 15.
			Random.seed = System.Guid.NewGuid().GetHashCode();
			int nRandom = Random.Range(0, 3);
			int nScore = BonusGame_F_GameManager.Instance.Magnification;
			if(nRandom == 1) {
				nScore -= 5;
			} else if(nRandom == 2) {
				nScore -= 10;
			}

			BonusGame_F_GameManager.Instance.AddScore(nScore);
			GameObject goScore = GameObject.Find("Label_AddScore");
			GameObject goAddScore = GameObject.Instantiate(goScore);
			goAddScore.transform.parent = goScore.transform.parent.transform;
			goAddScore.GetComponent<UILabel>().text = "+" + nScore.ToString() + "%";
			goAddScore.AddComponent<AddScoreMove>();

			// The first "Plane001" found under the ring's parent is removed. Then the trigger
			// object is destroyed so the same ring cannot score again.
			Transform[] transformList = other.transform.parent.gameObject.GetComponentsInChildren<Transform>();
			foreach ( Transform child in transformList ) {
				if(child.gameObject.name == "Plane001") {
					Destroy (child.gameObject);
					break;
				}
			}
			Destroy(other.gameObject);
		}
	}

	public bool IsJumping() {
		return bJump;
	}

	/// <summary>
	/// Swaps which model is visible. It only sets the flag and the visibility, and Update does the
	/// movement.
	/// </summary>
	public void SetJump(bool bJ) {
		bJump = bJ;
		if (bJump) {
			goPlayer_Body.GetComponent<SkinnedMeshRenderer>().enabled = false;
			goPlayer.GetComponent<Animator>().enabled = false;
			
			goPlayer_Jump_Body.GetComponent<SkinnedMeshRenderer>().enabled = true;
			goPlayer_Jump.GetComponent<Animator>().enabled = true;
		} else {
			goPlayer_Body.GetComponent<SkinnedMeshRenderer>().enabled = true;
			goPlayer.GetComponent<Animator>().enabled = true;
			
			goPlayer_Jump_Body.GetComponent<SkinnedMeshRenderer>().enabled = false;
			goPlayer_Jump.GetComponent<Animator>().enabled = false;
		}
	}

	// Use this for initialization
	void Start () 
	{
		goPlayer = GameObject.Find("Player");
		goPlayer_Jump = GameObject.Find("Player_Jump");
		goPlayer.GetComponent<Animator>().enabled = true;
		goPlayer_Jump.GetComponent<Animator>().enabled = false;

		// Each model's "Body" child is found by name, because the SkinnedMeshRenderer to toggle
		// lives there.
		Transform[] transformList = goPlayer.GetComponentsInChildren<Transform>();
		foreach ( Transform child in transformList ) {
			if(child.gameObject.name == "Body") {
				goPlayer_Body = child.gameObject;
				break;
			}
		}

		transformList = goPlayer_Jump.GetComponentsInChildren<Transform>();
		foreach ( Transform child in transformList ) {
			if(child.gameObject.name == "Body") {
				goPlayer_Jump_Body = child.gameObject;
				break;
			}
		}

		goPlayer_Body.GetComponent<SkinnedMeshRenderer>().enabled = true;
		goPlayer_Jump_Body.GetComponent<SkinnedMeshRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (BonusGame_F_GameManager.Instance == null)
						return;
		if (!BonusGame_F_GameManager.Instance.GetGameStart ())
						return;

		// The jump runs even after the game ends, so a jump in progress always lands and restores
		// the standing model.
		if (bJump) {
			if(bJumpUp) {
				// Example: with fJumpSpeed 10 and a deltaTime of 0.02, y rises 0.2 per frame. From
				// 0.9 the next step would reach 1.1, so y is clamped to 1.0 and the down phase
				// begins.
				if(goPlayer_Jump.transform.position.y + Time.deltaTime * fJumpSpeed > 1.0f) {
					goPlayer_Jump.transform.position = new Vector3(goPlayer_Jump.transform.position.x, 1.0f, goPlayer_Jump.transform.position.z);
					bJumpUp = false;
					bJumpDown = true;
				} else {
					goPlayer_Jump.transform.position = new Vector3(goPlayer_Jump.transform.position.x, goPlayer_Jump.transform.position.y + Time.deltaTime * fJumpSpeed, goPlayer_Jump.transform.position.z);
				}
			} else if(bJumpDown) {
				// On landing, y is clamped to -4.0, the phases reset to up, the jump ends and the
				// standing model is shown again, just as SetJump(false) does.
				if(goPlayer_Jump.transform.position.y - Time.deltaTime * fJumpSpeed < -4.0f) {
					goPlayer_Jump.transform.position = new Vector3(goPlayer_Jump.transform.position.x, -4.0f, goPlayer_Jump.transform.position.z);
					bJumpUp = true;
					bJumpDown = false;
					
					bJump = false;
					
					goPlayer_Body.GetComponent<SkinnedMeshRenderer>().enabled = true;
					goPlayer.GetComponent<Animator>().enabled = true;
					
					goPlayer_Jump_Body.GetComponent<SkinnedMeshRenderer>().enabled = false;
					goPlayer_Jump.GetComponent<Animator>().enabled = false;
				} else {
					goPlayer_Jump.transform.position = new Vector3(goPlayer_Jump.transform.position.x, goPlayer_Jump.transform.position.y - Time.deltaTime * fJumpSpeed, goPlayer_Jump.transform.position.z);
				}
			}
		}

		if (BonusGame_F_GameManager.Instance.IsEndGame ()) {
				return;
		}

		fTime += Time.deltaTime;
		// fTime is reset to 0 rather than reduced by 2.5, so the time past the threshold is
		// dropped. This makes the gap between rings slightly more than 2.5 seconds.
		if(fTime > 2.5f) {
			fTime = 0;
			// Clones the scene's "Ring" template, and RingMove then places the clone and slides
			// it.
			GameObject go = GameObject.Instantiate(GameObject.Find("Ring"));
			go.transform.parent = transform.parent.transform;
			go.AddComponent<RingMove>();
		}

		if (Input.GetKeyDown ("space")) {
						// Space starts a jump only when none is running, the same as
						// SetJump(true). The button script follows the same rule through
						// IsJumping.
						if (bJump == false) {
								bJump = true;
				goPlayer_Body.GetComponent<SkinnedMeshRenderer>().enabled = false;
				goPlayer.GetComponent<Animator>().enabled = false;
				
				goPlayer_Jump_Body.GetComponent<SkinnedMeshRenderer>().enabled = true;
				goPlayer_Jump.GetComponent<Animator>().enabled = true;
						}
				}
	}
}
