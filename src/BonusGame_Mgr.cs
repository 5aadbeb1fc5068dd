/*
 * Starts bonus mini-games from one scene singleton. StartGame stores the audio flag, then passes
 * to a per-game starter chosen from the lowercased name "gamea" to "gameh". Each starter calls
 * that game's manager with fixed arguments chosen by bnNum 3, 4 or 5. Any other name or number
 * starts nothing. The class also holds one end-game callback, which EndGame calls with the score.
 */
using UnityEngine;

public class BonusGame_Mgr : MonoBehaviour {
	/// <summary>
	/// Audio stays allowed until StartGame stores the caller's flag.
	/// </summary>
	bool _audioEnable = true;
	/// <summary>
	/// Holds a single listener, not a list; a newer registration replaces the older one.
	/// </summary>
	private System.Action<int>		endGameEvent = null;
	public Transform			GameRoot;
	
	//singleton
	private static BonusGame_Mgr	m_Inst = null;
	
	public bool AudioEnable {
		get { return _audioEnable; }
		set { _audioEnable = value; }
	}
	
	/// <summary>
	/// The first access also sets GameRoot to this component's own transform, replacing any value
	/// assigned in the inspector.
	/// </summary>
	public static BonusGame_Mgr Instance
	{
		get
		{
			if( m_Inst == null )
			{
				m_Inst = FindObjectOfType(typeof(BonusGame_Mgr)) as BonusGame_Mgr;
				
				m_Inst.GameRoot = m_Inst.transform;
			}
			return m_Inst;
		}
	}


//-------------
	//公開介面區

	public void StartGame ( int bnNum, string gameName, bool _audioEnable)
	{
		AudioEnable = _audioEnable;
		// Lowercasing means "GameH" and "gameh" select the same game.
		switch (gameName.ToLower()) {
		case "gamea":
			startGameA (bnNum);
			break;
		case "gameb":
			startGameB (bnNum);
			break;
		case "gamec":
			startGameC (bnNum);
			break;
		case "gamed":
			startGameD (bnNum);
			break;
		case "gamee":
			startGameE (bnNum);
			break;
		case "gamef":
			startGameF (bnNum);
			break;
		case "gameg":
			startGameG (bnNum);
			break;
		case "gameh":
			startGameH (bnNum);
			break;

			
		}
	
	}
	

	// game core

	void startGameA (int bnNum)
	{
		// A bnNum other than 3, 4 or 5 falls through the switch, and no game is started.
		switch (bnNum) {
		case 3:
			BonusGame_GameManager.Instance.StartGame (25, 3, 60, 4);
			break;
		case 4:
			BonusGame_GameManager.Instance.StartGame (30, 4, 80, 5);
			break;
		case 5:
			BonusGame_GameManager.Instance.StartGame (35, 4, 100,5);
			break;
		}
	}

	void startGameB (int bnNum)
	{
		switch (bnNum) {
		case 3:
			BonusGame_Dessert_GameManager.Instance.StartGame (25, 3, 60, 4);
			break;
		case 4:
			BonusGame_Dessert_GameManager.Instance.StartGame (30, 4, 80, 5);
			break;
		case 5:
			BonusGame_Dessert_GameManager.Instance.StartGame (35, 4, 100,5);
			break;
		}
	}

	void startGameC (int bnNum)
	{
		switch (bnNum) {
		case 3:
			BonusGame_C_GameManager.Instance.StartGame (25, 10, 20);
			break;
		case 4:
			BonusGame_C_GameManager.Instance.StartGame (30, 12, 25);
			break;
		case 5:
			BonusGame_C_GameManager.Instance.StartGame (35, 15, 30);
			break;
		}
	}

	void startGameD (int bnNum)
	{
		switch (bnNum) {
		case 3:
			BonusGame_D_GameManager.Instance.StartGame (3);
			break;
		case 4:
			BonusGame_D_GameManager.Instance.StartGame (4);
			break;
		case 5:
			BonusGame_D_GameManager.Instance.StartGame (5);
			break;
		}
	}

	void startGameE (int bnNum)
	{
		switch (bnNum) {
		case 3:
			BonusGame_E_GameManager.Instance.StartGame (25, 10, 20,3);
			break;
		case 4:
			BonusGame_E_GameManager.Instance.StartGame (30, 12, 25,3);
			break;
		case 5:
			BonusGame_E_GameManager.Instance.StartGame (35, 15, 30,3);
			break;
		}
	}

	void startGameF (int bnNum)
	{
		switch (bnNum) {
		case 3:
			BonusGame_F_GameManager.Instance.StartGame (20, 20, 3);
			break;
		case 4:
			BonusGame_F_GameManager.Instance.StartGame (25, 25, 3);
			break;
		case 5:
			BonusGame_F_GameManager.Instance.StartGame (30, 30, 3);
			break;
		}
	}

	void startGameG (int bnNum)
	{
		switch (bnNum) {
		case 3:
			BonusGame_G_GameManager.Instance.StartGame (25, 20, 3);
			break;
		case 4:
			BonusGame_G_GameManager.Instance.StartGame (30, 25, 3);
			break;
		case 5:
			BonusGame_G_GameManager.Instance.StartGame (35, 30, 3);
			break;
		}
	}

	void startGameH (int bnNum)
	{
		// Game H gets the same arguments for every supported bnNum.
		switch (bnNum) {
		case 3:
			BonusGame_H_GameManager.Instance.StartGame (20, 25, 3);
			break;
		case 4:
			BonusGame_H_GameManager.Instance.StartGame (20, 25, 3);
			break;
		case 5:
			BonusGame_H_GameManager.Instance.StartGame (20, 25, 3);
			break;
		}
	}

	/// <summary>
	/// 加入遊戲結束的通知 Event , 使用方式為 Bonus.AddEndGameEvent(function)
	/// </summary>
	/// <param name='action'>
	/// function(int nResult), 回傳加成的結果分數(未*0.2 或1400)
	/// </param>
	public void AddEndGameEvent(System.Action<int>	action)
	{
		// Writes to the cached singleton rather than to this component, so Instance must have been
		// read at least once before this call.
		m_Inst.endGameEvent = action ;
	}

	/// <summary>
	/// 結束遊戲 並傳出加成後的分數
	/// </summary>
	/// <param name='nScore'>
	/// 加成後的分數
	/// </param>
	public void EndGame( int nScore )
	{
		// With no listener registered, ending the game reports nothing.
		if( m_Inst.endGameEvent != null )	m_Inst.endGameEvent( nScore );
	}
}
