/*
 * Handles taps on ten scene sprites found by name, each of which can be tapped once while the H
 * game manager reports the game started and not ended. Each tap awards the manager's
 * Magnification, randomly reduced by 0, 25 or 50. It then asks the UI manager to show a score
 * label and remove a heart, hides the tapped sprite, copies a sound object and places a hit
 * particle at that sprite's fixed position. Taps are counted in nLive, and the game is ended with
 * the Complete label once the count reaches the manager's Lives.
 */
using UnityEngine;

public class BonusGame_H_Player : MonoBehaviour {
	private UnityEngine.GameObject				goBtn_1;
	private UnityEngine.GameObject				goBtn_2;
	private UnityEngine.GameObject				goBtn_3;
	private UnityEngine.GameObject				goBtn_4;
	private UnityEngine.GameObject				goBtn_5;
	private UnityEngine.GameObject				goBtn_6;
	private UnityEngine.GameObject				goBtn_7;
	private UnityEngine.GameObject				goBtn_8;
	private UnityEngine.GameObject				goBtn_9;
	private UnityEngine.GameObject				goBtn_10;

	/// <summary>
	/// Counts taps handled so far, starting at 0; it rises toward Lives rather than falling.
	/// </summary>
	private int					nLive;

	/// <summary>
	/// Particle positions, paired by number with goBtn_1..goBtn_10; the first five share y 0.5 and
	/// the last five y -2, giving two rows of five.
	/// </summary>
	private Vector2				v2Pos_1 = new Vector2(-5, 0.5f);
	private Vector2				v2Pos_2 = new Vector2(-2.75f, 0.5f);
	private Vector2				v2Pos_3 = new Vector2(-0.5f, 0.5f);
	private Vector2				v2Pos_4 = new Vector2(1.5f, 0.5f);
	private Vector2				v2Pos_5 = new Vector2(4, 0.5f);

	private Vector2				v2Pos_6 = new Vector2(-5, -2);
	private Vector2				v2Pos_7 = new Vector2(-2.75f, -2);
	private Vector2				v2Pos_8 = new Vector2(-0.5f, -2);
	private Vector2				v2Pos_9 = new Vector2(1.5f, -2);
	private Vector2				v2Pos_10 = new Vector2(4, -2);


	void OnClickBtn (UnityEngine.GameObject go)
	{
		// Taps are ignored with no manager, before the game starts or after it has ended, so no
		// score or tap count changes then.
		if( !BonusGame_H_GameManager.Instance )		return;
		if( BonusGame_H_GameManager.Instance && !BonusGame_H_GameManager.Instance.GetGameStart() )		return;
		if( BonusGame_H_GameManager.Instance && BonusGame_H_GameManager.Instance.IsEndGame() )		return;

		int nScore = BonusGame_H_GameManager.Instance.Magnification;
		// The random generator is reseeded from a new Guid hash on every tap before the draw.
		UnityEngine.Random.seed = System.Guid.NewGuid().GetHashCode();
		// The integer Range excludes its maximum, so nRandom is 0, 1 or 2; with Magnification 100
		// the tap scores 100, 75 or 50 with equal chance.
		int nRandom = Random.Range(0,3);
		if( nRandom == 1 )		nScore -= 25;
		else if( nRandom == 2 )		nScore -= 50;

		BonusGame_H_UIManager.Instance.GenScoreLabel(nScore, go.transform.localPosition );
		BonusGame_H_GameManager.Instance.AddScore( nScore );
		BonusGame_H_UIManager.Instance.LossLive();

		// Hiding the sprite and disabling its collider keeps each sprite from being tapped twice.
		go.GetComponent<UISprite>().enabled = false;
		go.GetComponent<BoxCollider>().enabled = false;

		// audio
		if ( BonusGame_Mgr.Instance.AudioEnable )
		{
			// The sound is played by copying a scene object named Audio_Spin next to this object
			// and enabling the copy's AudioSource; nothing happens if it is absent.
			UnityEngine.GameObject audioPrefab = UnityEngine.GameObject.Find("Audio_Spin");
			if ( audioPrefab ) {
				UnityEngine.GameObject temAudio = Instantiate (audioPrefab);
				temAudio.transform.parent = this.transform.parent;
				temAudio.GetComponent<AudioSource>().enabled = true;
			}
		}

		UnityEngine.GameObject goHit = UnityEngine.GameObject.Find("Particle_Hit");
		if( goHit )
		{
			// A copy of the Particle_Hit scene object is made, and emission is switched on for
			// every child that has an ellipsoid emitter.
			UnityEngine.GameObject goParticle = Instantiate(goHit);

			Transform[] atrsParticle = goParticle.GetComponentsInChildren<Transform>();
			foreach(Transform s in atrsParticle)
			{
				if( s.gameObject.GetComponent<EllipsoidParticleEmitter>() )
				{
					s.gameObject.GetComponent<EllipsoidParticleEmitter>().emit = true;
				}
			}

			// A tapped object that matches none of the ten buttons leaves the particle at local
			// (0, 0).
			Vector2	v2Pos = Vector2.zero;
			if( go == goBtn_1 )
			{
				v2Pos = v2Pos_1;
			}
			else if( go == goBtn_2 )
			{
				v2Pos = v2Pos_2;
			}
			else if( go == goBtn_3 )
			{
				v2Pos = v2Pos_3;
			}
			else if( go == goBtn_4 )
			{
				v2Pos = v2Pos_4;
			}
			else if( go == goBtn_5 )
			{
				v2Pos = v2Pos_5;
			}
			else if( go == goBtn_6 )
			{
				v2Pos = v2Pos_6;
			}
			else if( go == goBtn_7 )
			{
				v2Pos = v2Pos_7;
			}
			else if( go == goBtn_8 )
			{
				v2Pos = v2Pos_8;
			}
			else if( go == goBtn_9 )
			{
				v2Pos = v2Pos_9;
			}
			else if( go == goBtn_10 )
			{
				v2Pos = v2Pos_10;
			}

			goParticle.transform.parent = this.transform.parent;
			goParticle.transform.localPosition = new Vector3(v2Pos.x, v2Pos.y, 0);
		}

		nLive++;
		
		// With Lives 3, the third tap shows Complete and ends the game, and later taps are then
		// stopped by the end-game guard.
		if( nLive >= BonusGame_H_GameManager.Instance.Lives )
		{
			BonusGame_H_UIManager.Instance.SetGameCompleteLabel();
			BonusGame_H_GameManager.Instance.EndGame();
		}
		
	}
	
	void Start ()
	{
		goBtn_1 = UnityEngine.GameObject.Find("Sprite_1");
		goBtn_2 = UnityEngine.GameObject.Find("Sprite_2");
		goBtn_3 = UnityEngine.GameObject.Find("Sprite_3");
		goBtn_4 = UnityEngine.GameObject.Find("Sprite_4");
		goBtn_5 = UnityEngine.GameObject.Find("Sprite_5");
		goBtn_6 = UnityEngine.GameObject.Find("Sprite_6");
		goBtn_7 = UnityEngine.GameObject.Find("Sprite_7");
		goBtn_8 = UnityEngine.GameObject.Find("Sprite_8");
		goBtn_9 = UnityEngine.GameObject.Find("Sprite_9");
		goBtn_10 = UnityEngine.GameObject.Find("Sprite_10");

		// Each sprite found in Start gets OnClickBtn as its onClick handler, replacing any handler
		// set before.
		UIEventListener.Get(goBtn_1).onClick 	= OnClickBtn;
		UIEventListener.Get(goBtn_2).onClick 	= OnClickBtn;
		UIEventListener.Get(goBtn_3).onClick 	= OnClickBtn;
		UIEventListener.Get(goBtn_4).onClick 	= OnClickBtn;
		UIEventListener.Get(goBtn_5).onClick 	= OnClickBtn;
		UIEventListener.Get(goBtn_6).onClick 	= OnClickBtn;
		UIEventListener.Get(goBtn_7).onClick 	= OnClickBtn;
		UIEventListener.Get(goBtn_8).onClick 	= OnClickBtn;
		UIEventListener.Get(goBtn_9).onClick 	= OnClickBtn;
		UIEventListener.Get(goBtn_10).onClick 	= OnClickBtn;

	}

	// Update is called once per frame
	void Update ()
	{
	
		
	}
}
