/*
 * Deals the cards and runs the matching turns. On its first frame it gives the answer set and the
 * pick set the same eight distinct types, each in its own random order. When GameManager reports
 * the start, it flips every card face-down and, 1.5 s later, turns one random answer card face-up.
 * A click from Cardshow goes through CheckCards. 1.5 s after the click, CheckCard either removes
 * the pair and adds 50 points, or flips both cards back and costs a life; 1 s after that, the next
 * answer card is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusGame_D_Player : MonoBehaviour {
	
	private static BonusGame_D_Player m_Inst = null;
	public static BonusGame_D_Player Instance {
		get {
			if (m_Inst == null) {
				m_Inst = FindObjectOfType(typeof(BonusGame_D_Player)) as BonusGame_D_Player;
			}
			return m_Inst;
		}
	}
	
	/// <summary>
	/// Used as a set of the types drawn so far; listType holds the same types in draw order.
	/// </summary>
	private Dictionary<int, int> dicType = new Dictionary<int,int>();
	private List<int> listType = new List<int>();
	
	public int nCardCount;
	
	private bool bInitCards;
	private bool bInitGameStart;
	private bool bPlayerStart;
	private float fCountPlayerStart;
	private bool bCheckCard;
	private float fCheckTime;
	
	
	/// <summary>
	/// Holds the picked card; CheckCard acts only when it holds exactly one.
	/// </summary>
	private List<GameObject> listCheck = new List<GameObject>();
	
	private GameObject goRandomOpenCard;
	private bool bRandomOpenCard;
	private float fCountTime;
	/// <summary>
	/// Counts misses since the last hint; together with bChance and bLastChance it decides when the
	/// pick cards' faces are briefly shown.
	/// </summary>
	private int nChance;
	private bool bChance;
	private bool bLastChance;
	
	public bool IsInitGameStart() {
		return bInitGameStart;
	}
	
	private void InitCards() {
		// Draws from 1 to 12, since Range's integer maximum is exclusive, until eight distinct
		// types exist; the seed is reset from a new GUID before each draw.
		while (dicType.Count < 8) {
			Random.seed = System.Guid.NewGuid().GetHashCode();
			int nRand = Random.Range(1,13);
			if (!dicType.ContainsKey(nRand)) {
				dicType.Add(nRand, 0);
				listType.Add(nRand);
			}
		}
		// The copy lets the pick set draw from the same eight types after the answer set has
		// emptied listType.
		List<int> newList = new List<int>();
		for (int i = 0; i < listType.Count; i++) {
			newList.Add(listType[i]);
		}
		
		GameObject[] goCards = GameObject.FindGameObjectsWithTag("CardAnswer");
		for (int i = 0; i < goCards.Length; i++) {
			Random.seed = System.Guid.NewGuid().GetHashCode();
			// Each set draws without replacement, so no type repeats within a set; this relies on
			// each tag matching at most eight cards.
			int nIndex = Random.Range(0, listType.Count);
			goCards[i].GetComponent<Cardshow>().nType = listType[nIndex];
			goCards[i].GetComponent<Cardshow>().SetSprite();
			listType.RemoveAt(nIndex);
		}
		
		GameObject[] goCards2 = GameObject.FindGameObjectsWithTag("Card");
		for (int i = 0; i < goCards2.Length; i++) {
			Random.seed = System.Guid.NewGuid().GetHashCode();
			int nIndex = Random.Range(0, newList.Count);
			goCards2[i].GetComponent<Cardshow>().nType = newList[nIndex];
			goCards2[i].GetComponent<Cardshow>().SetSprite();
			newList.RemoveAt(nIndex);
		}
	}
	
	private void RandomOpenAnswerCard() {
		GameObject[] goCard = GameObject.FindGameObjectsWithTag("CardAnswer");
		// Matched cards are destroyed at the end of CheckCard's frame, and this runs at least 1 s
		// later, so an empty result means every pair was found.
		if (goCard.Length == 0) {
			BonusGame_D_UIManager.Instance.SetGameCompleteLabel();
			BonusGame_D_GameManager.Instance.EndGame();
			return;
		}
		// A hint fades the pick cards' faces in at alpha 0.65 until the next click, and the number
		// of misses needed depends on the starting lives. With 4 lives, the second miss leaves 2
		// lives and nChance 2, so a hint shows. The third miss leaves 1 life and gives the
		// one-time last hint whatever nChance is.
		if (BonusGame_D_GameManager.Instance.GetLifeMax() == 3) {
			if (nChance >= 1) {
				GameObject[] goCard1 = GameObject.FindGameObjectsWithTag("Card");
				for (int j = 0; j < goCard1.Length; j++) {
					Transform[] trans1 = goCard1[j].GetComponentsInChildren<Transform>();
					foreach (Transform tu in trans1) {
						if (tu.gameObject.name == "SpriteMain") {
							tu.gameObject.GetComponent<UISprite>().enabled = true;
							tu.gameObject.GetComponent<UISprite>().color = new Color(
								tu.gameObject.GetComponent<UISprite>().color.r,
								tu.gameObject.GetComponent<UISprite>().color.g,
								tu.gameObject.GetComponent<UISprite>().color.b,
								0.65f);
						}
					}
				}
				nChance = 0;
				bChance = true;
			}
		}
		else if (BonusGame_D_GameManager.Instance.GetLifeMax() == 4) {
			if (BonusGame_D_GameManager.Instance.nLife > 1) {
				if (nChance >= 2) {
					GameObject[] goCard2 = GameObject.FindGameObjectsWithTag("Card");
					for (int j = 0; j < goCard2.Length; j++) {
						Transform[] trans1 = goCard2[j].GetComponentsInChildren<Transform>();
						foreach (Transform tu in trans1) {
							if (tu.gameObject.name == "SpriteMain") {
								tu.gameObject.GetComponent<UISprite>().enabled = true;
								tu.gameObject.GetComponent<UISprite>().color = new Color(
									tu.gameObject.GetComponent<UISprite>().color.r,
									tu.gameObject.GetComponent<UISprite>().color.g,
									tu.gameObject.GetComponent<UISprite>().color.b,
									0.65f);
							}
						}
					}
					nChance = 0;
					bChance = true;
				}
			}
			else if (BonusGame_D_GameManager.Instance.nLife == 1 && !bLastChance) {
				GameObject[] goCard3 = GameObject.FindGameObjectsWithTag("Card");
				for (int j = 0; j < goCard3.Length; j++) {
					Transform[] trans1 = goCard3[j].GetComponentsInChildren<Transform>();
					foreach (Transform tu in trans1) {
						if (tu.gameObject.name == "SpriteMain") {
							tu.gameObject.GetComponent<UISprite>().enabled = true;
							tu.gameObject.GetComponent<UISprite>().color = new Color(
								tu.gameObject.GetComponent<UISprite>().color.r,
								tu.gameObject.GetComponent<UISprite>().color.g,
								tu.gameObject.GetComponent<UISprite>().color.b,
								0.65f);
						}
					}
				}
				nChance = 0;
				bChance = true;
				bLastChance = true;
			}
		}
		else if (BonusGame_D_GameManager.Instance.GetLifeMax() == 5) {
			if (nChance >= 2) {
				GameObject[] goCard4 = GameObject.FindGameObjectsWithTag("Card");
				for (int j = 0; j < goCard4.Length; j++) {
					Transform[] trans1 = goCard4[j].GetComponentsInChildren<Transform>();
					foreach (Transform tu in trans1) {
						if (tu.gameObject.name == "SpriteMain") {
							tu.gameObject.GetComponent<UISprite>().enabled = true;
							tu.gameObject.GetComponent<UISprite>().color = new Color(
								tu.gameObject.GetComponent<UISprite>().color.r,
								tu.gameObject.GetComponent<UISprite>().color.g,
								tu.gameObject.GetComponent<UISprite>().color.b,
								0.65f);
						}
					}
				}	
				nChance = 0;
				bChance = true;
			}
		}
		
		
		// A missed answer card keeps its CardAnswer tag, so it can be drawn again.
		Random.seed = System.Guid.NewGuid().GetHashCode();
		int nRand = Random.Range(0, goCard.Length);
		goRandomOpenCard = goCard[nRand];
		goRandomOpenCard.GetComponent<Cardshow>().bOpen = true;
	}
	
	private void CheckCard() {
		if (BonusGame_D_GameManager.Instance.IsEndGame()) return;
		// Runs 1.5 s after the pick and needs both a picked card and a shown answer card;
		// otherwise nothing changes.
		if (listCheck.Count == 1 && goRandomOpenCard) {
			int nType1 = listCheck[0].GetComponent<Cardshow>().nType;
			int nType2 = goRandomOpenCard.GetComponent<Cardshow>().nType;
			if (nType1 == nType2) {
				GameObject goPos1 = null;
				GameObject goPos2 = null;
				// Effect positions come from the CardPos objects whose names equal the card names,
				// so those names must match.
				GameObject[] goPos = GameObject.FindGameObjectsWithTag("CardPos");
				for (int i = 0; i < goPos.Length; i++) {
					if (goPos[i].name == listCheck[0].name) {
						goPos1 = goPos[i];
					}
					if (goPos[i].name == goRandomOpenCard.name) {
						goPos2 = goPos[i];
					}
				}
				
				GameObject goParticle = GameObject.Find("Particle_Coin");
				if (goParticle) {
					if (goPos1) {
						GameObject goEffect = Instantiate(goParticle);
						goEffect.transform.parent = gameObject.transform.parent;
						goEffect.GetComponent<ParticleEmitter>().emit = true;
						goEffect.transform.position = goPos1.transform.position;
					}
					if (goPos2) {
						GameObject goEffect = Instantiate(goParticle);
						goEffect.transform.parent = gameObject.transform.parent;
						goEffect.GetComponent<ParticleEmitter>().emit = true;
						goEffect.transform.position = goPos2.transform.position;
					}
				}
				
				// Destroy takes effect at the end of the frame, so the tag search one second later
				// no longer finds these two cards.
				Destroy(listCheck[0]);
				Destroy(goRandomOpenCard);
				
				// Clearing goRandomOpenCard makes CanOpenCard false, so no click is accepted until
				// the next answer card appears.
				nCardCount = 0;
				listCheck.Clear();
				goRandomOpenCard = null;
				BonusGame_D_GameManager.Instance.AddScore(50);
				bRandomOpenCard = true;
			}
			else {
				// Both cards flip back, and finishing the cover sets bCovered, which makes the
				// picked card clickable again.
				listCheck[0].GetComponent<Cardshow>().bCover = true;
				goRandomOpenCard.GetComponent<Cardshow>().bCover = true;
				nCardCount = 0;
				listCheck.Clear();
				goRandomOpenCard = null;
				BonusGame_D_GameManager.Instance.LossLive();
				// Counts toward the next hint, which is checked when the next answer card is
				// drawn.
				nChance++;
				bRandomOpenCard = true;
			}
		}
	}
	
	public bool CanOpenCard() {
		if (goRandomOpenCard == null) {
			return false;
		}
		return true;
	}
	
	public void CheckCards(GameObject go) {
		// While nCardCount is at least 1, Cardshow refuses further clicks until CheckCard resets
		// it.
		nCardCount++;
		listCheck.Add(go);
		if (listCheck.Count == 1) {
			bCheckCard = true;
		}
		
		// The first pick hides a shown hint and restores alpha to 1; the picked card's own opening
		// flip re-enables its face sprite.
		if (bChance) {
			GameObject[] goCard = GameObject.FindGameObjectsWithTag("Card");
			for (int j = 0; j < goCard.Length; j++) {
				Transform[] trans1 = goCard[j].GetComponentsInChildren<Transform>();
				foreach (Transform tu in trans1) {
					if (tu.gameObject.name == "SpriteMain") {
						tu.gameObject.GetComponent<UISprite>().enabled = false;
						tu.gameObject.GetComponent<UISprite>().color = new Color(
							tu.gameObject.GetComponent<UISprite>().color.r,
							tu.gameObject.GetComponent<UISprite>().color.g,
							tu.gameObject.GetComponent<UISprite>().color.b,
							1f);
					}
				}
			}
			bChance = false;
		}
	}
	
	/// <summary>
	/// Until this point the cards keep the CardFront look set in Cardshow.Start. Covering every
	/// card starts play, and bPlayerStart schedules the first answer card 1.5 s later.
	/// </summary>
	private void SetGameStart() {
		GameObject[] goCard = GameObject.FindGameObjectsWithTag("Card");
		for (int i = 0; i < goCard.Length; i++) {
			goCard[i].GetComponent<Cardshow>().bCover = true;
		}
		GameObject[] goCard2 = GameObject.FindGameObjectsWithTag("CardAnswer");
		for (int i = 0; i < goCard2.Length; i++) {
			goCard2[i].GetComponent<Cardshow>().bCover = true;
		}
		bPlayerStart = true;
	}
	
	// Use this for initialization
	void Start () {
		bCheckCard = false;
		fCheckTime = 0f;
		bRandomOpenCard = false;
		fCountTime = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		// Cardshow.Start runs on the scene's cards before this first Update, so SetSprite finds
		// spriteMain already set.
		if (!bInitCards) {
			InitCards();
			bInitCards = true;
		}
		if (bInitCards && !bInitGameStart && BonusGame_D_GameManager.Instance.GetGameStart()) {
			SetGameStart();
			bInitGameStart = true;
		}
		if (bInitGameStart) {
			if (bPlayerStart) {
				fCountPlayerStart += Time.deltaTime;
				if (fCountPlayerStart > 1.5f) {
					bPlayerStart = false;
					fCountPlayerStart = 0f;
					RandomOpenAnswerCard();
				}
			}
			// Each timer block fires its step once after its delay and then clears its flag. When
			// CheckCard sets bRandomOpenCard, its 1 s wait starts counting in this same frame.
			if (bCheckCard) {
				fCheckTime += Time.deltaTime;
				if (fCheckTime > 1.5f) {
					CheckCard();
					fCheckTime = 0f;
					bCheckCard = false;
				}
			}
			if (bRandomOpenCard) {
				fCountTime += Time.deltaTime;
				if (fCountTime > 1f) {
					RandomOpenAnswerCard();
					fCountTime = 0f;
					bRandomOpenCard = false;
				}
			}
		}
	}
}
