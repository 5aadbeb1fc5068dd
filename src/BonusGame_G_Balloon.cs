/*
 * Runs the balloon of the pick game. Start deals every Ball- and Bomb-tagged object onto a 3 × 3
 * grid of random slots and routes its click to OnClickBall. A click during play moves the balloon
 * under the clicked item's x. Update flies it upward at FlySpeed until it reaches the item's y,
 * then HitTarget resets the balloon and calls Ball.OnHit. Only one target is in flight at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class BonusGame_G_Balloon : MonoBehaviour
{
	#region -- PublicVar --

	// Signleton Instance
	private static BonusGame_G_Balloon m_Inst = null;
	public static BonusGame_G_Balloon Instance
	{ 
		get{ if(m_Inst == null) { m_Inst = FindObjectOfType(typeof(BonusGame_G_Balloon)) as BonusGame_G_Balloon; } return m_Inst; }
	}

	public float FlySpeed = 15.0f;

	#endregion

	#region -- PrivateVar --

	// Ball slots, as Ball maps them to its score label
	private float[] afSlotX = { -4.75f, 0.0f, 4.75f };
	private float[] afSlotY = { 1.85f, -0.8f, -3.25f };

	// Column the balloon is flying up
	private float fFx;
	private Vector3 v3StartPos;
	private GameObject goTarget;

	#endregion

	#region -- PublicFunc --

	public float GetFx()
	{
		return fFx;
	}

	#endregion

	#region -- PrivateFunc --

	// Deal the balls and bombs of the board onto the 3 x 3 slots in random order
	private void InitBoard()
	{
		List<GameObject> listBall = new List<GameObject>();
		listBall.AddRange(GameObject.FindGameObjectsWithTag("Ball"));
		listBall.AddRange(GameObject.FindGameObjectsWithTag("Bomb"));

		List<int> listSlot = new List<int>();
		for(int i = 0; i < afSlotX.Length * afSlotY.Length; i++)
			listSlot.Add(i);

		// Reseeds Unity's random generator from a new Guid hash on every deal.
		Random.seed = System.Guid.NewGuid().GetHashCode();
		foreach(GameObject go in listBall)
		{
			// Items beyond the nine slots are hidden.
			if(listSlot.Count == 0)
			{
				go.SetActive(false);
				continue;
			}
			int nIndex = Random.Range(0, listSlot.Count);
			int nSlot = listSlot[nIndex];
			listSlot.RemoveAt(nIndex);

			// Column is slot % 3 and row is slot / 3: slot 7 lands at x 0.0, y -3.25, keeping its
			// own z.
			go.transform.localPosition = new Vector3(afSlotX[nSlot % 3], afSlotY[nSlot / 3], go.transform.localPosition.z);
			if(go.GetComponent<Ball>() == null)
				go.AddComponent<Ball>();
			UIEventListener.Get(go).onClick = OnClickBall;
		}
	}

	void OnClickBall(GameObject go)
	{
		if(!BonusGame_G_GameManager.Instance)		return;
		if(!BonusGame_G_GameManager.Instance.GetGameStart())		return;
		if(BonusGame_G_GameManager.Instance.IsEndGame())		return;
		// Clicks are ignored while a target is in flight.
		if(goTarget)		return;

		goTarget = go;
		fFx = go.transform.position.x;
		transform.position = new Vector3(fFx, v3StartPos.y, v3StartPos.z);
	}

	void HitTarget()
	{
		Ball ball = goTarget.GetComponent<Ball>();
		goTarget = null;
		transform.position = v3StartPos;
		ball.OnHit();

		// When the UI heart count reaches 0 before the game has ended, the game ends with the
		// Complete! label.
		if(!BonusGame_G_GameManager.Instance.IsEndGame() && BonusGame_G_UIManager.Instance.GetLive() == 0)
		{
			BonusGame_G_UIManager.Instance.SetCompleteLabel();
			BonusGame_G_GameManager.Instance.EndGame();
		}
	}

	#endregion

	#region -- MonoFunc --

	void Start ()
	{
		v3StartPos = transform.position;
		fFx = v3StartPos.x;
		InitBoard();
	}

	void Update ()
	{
		if(goTarget == null)
			return;

		// If the game ends mid-flight, the flight is dropped and no hit happens.
		if(BonusGame_G_GameManager.Instance.IsEndGame())
		{
			goTarget = null;
			transform.position = v3StartPos;
			return;
		}

		// Fly up the column to the ball
		Vector3 v3Pos = transform.position;
		// Min stops the balloon at the target: y -1.5 plus a 1.5 step is clamped to -0.8, and the
		// check below then fires.
		v3Pos.y = Mathf.Min(v3Pos.y + FlySpeed * Time.deltaTime, goTarget.transform.position.y);
		transform.position = v3Pos;
		if(v3Pos.y >= goTarget.transform.position.y)
			HitTarget();
	}

	#endregion
}
