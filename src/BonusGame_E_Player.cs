//-Core
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the matching sequence: a row of random sprites 1 to 3 is matched in order by pressing
/// buttons 1 to 3, and the row slides left after each correct press.
/// </summary>
public class BonusGame_E_Player : MonoBehaviour 
{
	#region -- PrivateVar --

	private GameObject goTempletPanel;
	private GameObject goTemplet;

	// Game order
	private int nGameRound;
	// Move base table
	private bool bMove;
	// Move base Distance
	private float fDisX;
	// Answer list
	private List<int> listAnswer = new List<int>();
	/// <summary>
	/// Gates answer checking. It is cleared after a correct press and set again only when Update
	/// finishes the slide, so presses during a slide are ignored.
	/// </summary>
	private bool bCompute = true;
	// Move Speed
	private float fMoveSpeed = 800.0f;

	#endregion

	#region -- PublicFunc --

	#endregion

	#region -- PrivateFunc --

	private void InitGameE()
	{
		for(int i = 0; i < BonusGame_E_GameManager.Instance.Round; ++i)
		{
			// Creates one sprite per round, spaced 300 units apart on the panel. This matches the
			// 300-unit step used for fDisX after each correct answer.
			GameObject copy_Templet = NGUITools.AddChild(goTempletPanel, goTemplet);
			copy_Templet.transform.localPosition = new Vector3(i * 300, 70.0f, 0.0f);
			copy_Templet.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);

			// Random number
			Random.seed = System.Guid.NewGuid().GetHashCode();
			// The integer Range excludes its upper bound, so each answer is 1, 2 or 3, matching
			// the three button handlers and sprite names.
			int nSprite = Random.Range(1, 4);

			copy_Templet.GetComponent<UISprite>().spriteName = nSprite.ToString();
			copy_Templet.GetComponent<UISprite>().enabled = true;
			listAnswer.Add(nSprite);
		}
	}

	#endregion

	#region -- ClickFunc --

	private void OnClickBtn_1(GameObject go)
	{
		if(BonusGame_E_GameManager.Instance.IsEndGame())
			return;

		if(nGameRound >= listAnswer.Count)
			return;

		if(bCompute)
		{
			// A wrong press costs a life and starts a shake. While the camera is still shaking,
			// further wrong presses fall through to the match test below and do nothing, so one
			// shake costs at most one life.
			if(listAnswer[nGameRound] != 1 && BonusGame_E_MainCameraControl.Instance.IsShaking() == false)
			{
				BonusGame_E_GameManager.Instance.LossLive();
				BonusGame_E_MainCameraControl.Instance.ShakeCamera();
				return;
			}
		}

		if(listAnswer[nGameRound] == 1)
		{
			if(bCompute)
			{
				bMove = true;
				BonusGame_E_GameManager.Instance.AddScore(BonusGame_E_GameManager.Instance.Magnification);
				nGameRound++;
				// Target x for the panel. After the second correct press fDisX is -600, which puts
				// the third sprite where the first one started.
				fDisX = nGameRound * -1 * 300;

				// Stop computing
				bCompute = false;

				// When the last answer is matched, nGameRound equals the list count, and the guard
				// at the top of each handler blocks later presses.
				if(nGameRound == listAnswer.Count)
				{
					// Game Complete
					BonusGame_E_UIManager.Instance.SetCompleteLabel();
				}
			}
		}
	}

	private void OnClickBtn_2(GameObject go)
	{
		if(BonusGame_E_GameManager.Instance.IsEndGame())
			return;

		if(nGameRound >= listAnswer.Count)
			return;
	
		if(bCompute)
		{
			if(listAnswer[nGameRound] != 2 && BonusGame_E_MainCameraControl.Instance.IsShaking() == false)
			{
				BonusGame_E_GameManager.Instance.LossLive();
				BonusGame_E_MainCameraControl.Instance.ShakeCamera();
				return;
			}
		}

		if(listAnswer[nGameRound] == 2)
		{
			if(bCompute)
			{
				bMove = true;
				BonusGame_E_GameManager.Instance.AddScore(BonusGame_E_GameManager.Instance.Magnification);
				nGameRound++;
				fDisX = nGameRound * -1 * 300;

				// Stop computing
				bCompute = false;

				if(nGameRound == listAnswer.Count)
				{
					// Game Complete
					BonusGame_E_UIManager.Instance.SetCompleteLabel();
				}
			}
		}
	}

	private void OnClickBtn_3(GameObject go)
	{
		if(BonusGame_E_GameManager.Instance.IsEndGame())
			return;
		
		if(nGameRound >= listAnswer.Count)
			return;
	
		if(bCompute)
		{
			if(listAnswer[nGameRound] != 3 && BonusGame_E_MainCameraControl.Instance.IsShaking() == false)
			{
				BonusGame_E_GameManager.Instance.LossLive();
				BonusGame_E_MainCameraControl.Instance.ShakeCamera();
				return;
			}
		}

		if(listAnswer[nGameRound] == 3)
		{
			if(bCompute)
			{
				bMove = true;
				BonusGame_E_GameManager.Instance.AddScore(BonusGame_E_GameManager.Instance.Magnification);
				nGameRound++;
				fDisX = nGameRound * -1 * 300;

				// Stop computing
				bCompute = false;

				if(nGameRound == listAnswer.Count)
				{
					// Game Complete
					BonusGame_E_UIManager.Instance.SetCompleteLabel();
				}
			}
		}
	}

	#endregion

	#region -- MonoFunc --

	// Use this for initialization
	void Start () 
	{
		GameObject objTempletPanel = GameObject.Find("TempletPanel");
		if(objTempletPanel)
			goTempletPanel = objTempletPanel;
		GameObject objTemplet = GameObject.Find("SpriteTemplet");
		if(objTemplet)
			goTemplet = objTemplet;

		// Binds the button handlers; each one differs only in the answer value it checks.
		GameObject goButton = GameObject.Find("Button_1");	
		if(goButton)
			UIEventListener.Get(goButton).onClick = OnClickBtn_1;
		goButton = GameObject.Find("Button_2");	
		if(goButton)
			UIEventListener.Get(goButton).onClick = OnClickBtn_2;
		goButton = GameObject.Find("Button_3");	
		if(goButton)
			UIEventListener.Get(goButton).onClick = OnClickBtn_3;

		InitGameE();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(BonusGame_E_GameManager.Instance == null)
			return;
		if(BonusGame_E_GameManager.Instance.GetGameStart() == false)
			return;
		
		// The panel moves only after the manager's countdown has finished, at 800 units per
		// second. A 300-unit step takes about 0.375 seconds.
		if(bMove && goTempletPanel)
		{
			if(goTempletPanel.transform.localPosition.x > fDisX)
			{
				goTempletPanel.transform.localPosition = new Vector3(goTempletPanel.transform.localPosition.x - Time.deltaTime * fMoveSpeed, goTempletPanel.transform.localPosition.y, goTempletPanel.transform.localPosition.z);
			}
			// The last step overshoots fDisX, so the position snaps back to it exactly before
			// presses are checked again.
			if(goTempletPanel.transform.localPosition.x < fDisX)
			{
				goTempletPanel.transform.localPosition = new Vector3(fDisX, goTempletPanel.transform.localPosition.y, goTempletPanel.transform.localPosition.z);
				bMove = false;
				bCompute = true;
			}
		}
	}

	#endregion
}
