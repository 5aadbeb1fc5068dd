/*
 * Controls a falling bomb. It spins once the game starts and is removed silently below the screen.
 * On Hit it explodes, shakes the camera and plays a sound, and it sets Lives to 0, which makes the
 * player die.
 */
using UnityEngine;

public class BonusGame_Dessert_Bomb : MonoBehaviour {
	
	bool canBeDead;
	Vector3 screen;
	AudioSource audio_bomb;

	// Use this for initialization
	void Start () {
		audio_bomb = GameObject.Find ("Audio_Bomb").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!BonusGame_Dessert_GameManager.Instance)
			return;
		if(!BonusGame_Dessert_GameManager.Instance.GetGameStart())
			return;

		screen = Camera.main.WorldToScreenPoint(transform.position);
		
		if(canBeDead && screen.y < -20){
			Destroy (gameObject);
		}
		else if(!canBeDead && screen.y > -10){
			canBeDead = true;
		}
		
		transform.Rotate(new Vector3(0,0,50f) * Time.deltaTime);
	}

	public void Hit()
	{
		GameObject particle = GameObject.Find ("Particle_BombExplosion");
		// Moves the one particle object in the scene to the bomb instead of cloning it, at z -1.
		particle.transform.position = new Vector3(transform.position.x, transform.position.y, -1);
		Camera.main.GetComponent<BonusGame_2_MainCameraControl>().ShakeCamera();
		if(audio_bomb && BonusGame_Mgr.Instance.AudioEnable)
		{
			audio_bomb.enabled = true;
		}
		BonusGame_Dessert_GameManager.Instance.Lives = 0;
		Destroy (gameObject);
	}
}
