/*
 * Moves the catcher along a fixed line under the mouse or a single touch once the game starts. On
 * trigger contact it collects Fruit for one point or sets off an Enemy bomb. With fewer than 1
 * life it turns dead, shows "Game Over" and disables its collider; from the next frame on, every
 * frame asks the manager to end the game.
 */
using UnityEngine;

public class BonusGame_Dessert_Player : MonoBehaviour {
	public bool dead;
	
	Vector3 pos;

	// Use this for initialization
	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () {
		if(!BonusGame_Dessert_GameManager.Instance)
			return;
		if(!BonusGame_Dessert_GameManager.Instance.GetGameStart())
			return;

		if (dead) {
			this.GetComponent<Collider>().enabled = false;
			BonusGame_Dessert_GameManager.Instance.EndGame();
		}
		else{
			if(BonusGame_Dessert_GameManager.Instance.Lives < 1){
				dead = true;
				this.GetComponent<Collider>().enabled = false;
				BonusGame_Dessert_UIManager.Instance.SetGameOverLabel(false);
			}
			if(Application.platform == RuntimePlatform.Android)
			{
				// On Android the collider is on only while exactly one finger touches the screen,
				// so nothing is caught between touches.
				if (Input.touchCount == 1){
					pos = Camera.main.ScreenToWorldPoint (new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 1f));
					transform.position = new Vector3(pos.x,-4f,2f);
					this.GetComponent<Collider>().enabled = true;
				}else{
					this.GetComponent<Collider>().enabled = false;
				}
			}
			else
			{
				pos = Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
				transform.position = new Vector3(pos.x,-4f,2f);
			}
		}
	}

	void OnTriggerEnter (Collider other) {
		if(dead)
			return;
		if (other.tag == "Fruit"){
			other.GetComponent<BonusGame_Dessert>().Hit();
			BonusGame_Dessert_GameManager.Instance.AddScore (1);
		}
		else if(other.tag == "Enemy"){
			other.GetComponent<BonusGame_Dessert_Bomb>().Hit();
		}
	}
}
