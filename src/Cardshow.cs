/*
 * Animates one card and handles its clicks. Setting bCover or bOpen starts a flip about the Y axis
 * at 270° per second. A cover ends with the card resting face-down and marked covered; an open
 * ends face-up at identity rotation. A click on a pick card must pass a chain of checks before it
 * is handed to the player script, which runs the turn.
 */
using UnityEngine;

public class Cardshow : MonoBehaviour {
	
	public bool bOpen;
	public bool bCover;
	public int nType;
	private bool bCovered;
	private float DegreesX = 0f;
	private float DegreesY = 270f;
	private float DegreesZ = 0f;
	private UISprite spriteMain;
	private UISprite spriteCard;
	
	public void SetSprite() {
		if (nType == 0) {
			spriteMain.spriteName = "P2";
		}
		else if (spriteMain) {
			// The face sprite name is the type number itself, so the atlas needs sprites named 1
			// to 12.
			spriteMain.spriteName = "" + nType;
		}
	}
	
	private void OnClickCard(GameObject go) {
		if (gameObject.tag == "CardAnswer") {
			return;
		}
		// Only a resting, covered pick card can be picked, and only after play has started, with
		// no pick pending and an answer card shown.
		if (bOpen || bCover || !bCovered ||
		    BonusGame_D_GameManager.Instance.IsEndGame()) {
			return;
		}
		if (!BonusGame_D_Player.Instance.IsInitGameStart()) {
			return;
		}
		if (BonusGame_D_Player.Instance.nCardCount >= 1) {
			return;
		}
		if (!BonusGame_D_Player.Instance.CanOpenCard()) {
			return;
		}
		BonusGame_D_Player.Instance.CheckCards(gameObject);
		bOpen = true;
		
		if (BonusGame_Mgr.Instance.AudioEnable) {
			GameObject goAudio = GameObject.Find("Audio_Flop");
			if (goAudio && BonusGame_Mgr.Instance.GameRoot != null) {
				GameObject goClone = Instantiate(goAudio);
				goClone.transform.parent = BonusGame_Mgr.Instance.GameRoot;
				goClone.GetComponent<AudioSource>().enabled = true;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		Transform[] trans = gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform t in trans) {
			if (t.gameObject.name == "SpriteMain") {
				spriteMain = t.gameObject.GetComponent<UISprite>();
			}
			if (t.gameObject.name == "SpriteCard") {
				spriteCard = t.gameObject.GetComponent<UISprite>();
				UIEventListener.Get(t.gameObject).onClick = OnClickCard;
			}
		}
		
		if (spriteCard) {
			spriteCard.spriteName = "CardFront";
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (bCover) {
			// Quaternion y is the sine of half the angle. Covering turns from y 0 until about
			// 0.999, near 180°, and swaps to the back sprite past 0.7, about 90°, where the card
			// is edge-on.
			if (transform.localRotation.y < 0.999f) {
				transform.Rotate (DegreesX*Time.deltaTime, DegreesY*Time.deltaTime, DegreesZ*Time.deltaTime);
				if (transform.localRotation.y > 0.7f) {
					if (spriteMain) {
						spriteMain.enabled = false;
					}
					
					if (spriteCard) {
						if (gameObject.tag == "CardAnswer") {
							spriteCard.spriteName = "CardBGL";
						}
						else if (gameObject.tag == "Card") {
							spriteCard.spriteName = "CardBGR";
						}
					}
				}
			}
			else {
				bCover = false;
				bCovered = true;
			}
		}
		if (bOpen) {
			// Opening keeps turning the same way, from 180° to 360° where y reaches 0; at 270° per
			// second this takes about 0.67 s, and the snap to identity removes any overshoot.
			if (transform.localRotation.y > 0f) {
				transform.Rotate (DegreesX*Time.deltaTime, DegreesY*Time.deltaTime, DegreesZ*Time.deltaTime);
				if (transform.localRotation.y < 0.7f) {
					if (spriteMain) {
						spriteMain.enabled = true;
					}
					if (spriteCard) {
						spriteCard.spriteName = "CardFront";
					}
				}
			}
			else {
				bOpen = false;
				bCovered = false;
				transform.localRotation = Quaternion.identity;
			}
		}
	}
}
