/*
 * Controls one falling dessert. Once the game starts it spins in a random direction, and it is
 * removed after dropping below the screen; a Fruit-tagged dessert costs a life when this happens.
 * On Hit it plays a cloned sound and particle burst, then destroys itself.
 */
using UnityEngine;

public class BonusGame_Dessert : MonoBehaviour {
	
	bool canBeDead;
	Vector3 screen;
	float rotDir;
	GameObject audioCoin;

	// Use this for initialization
	void Start () {
		rotDir = 50f;
		if(Random.Range(0, 2) > 0)
		{
			rotDir = -50f;
		}
		audioCoin = GameObject.Find ("Audio_Dessert");
		if(audioCoin)
		{
			// The scene's sound object serves only as a template: it is kept silent here and
			// cloned with sound on in Hit.
			audioCoin.GetComponent<AudioSource>().enabled = false;			
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!BonusGame_Dessert_GameManager.Instance)
			return;
		if(!BonusGame_Dessert_GameManager.Instance.GetGameStart())
			return;
		
		screen = Camera.main.WorldToScreenPoint(transform.position);
		
		// canBeDead turns true only once the dessert is above -10 pixels, so it must come into
		// view before falling past -20 can remove it.
		if(canBeDead && screen.y < -20){
			if(gameObject.tag == "Fruit"){
				BonusGame_Dessert_GameManager.Instance.LossLive();
			}
			Destroy (gameObject);
		}
		else if(!canBeDead && screen.y > -10){
			canBeDead = true;
		}
		
		transform.Rotate(new Vector3(0,0,rotDir) * Time.deltaTime);
	}
	public void Hit()
	{
		if(audioCoin && BonusGame_Mgr.Instance.AudioEnable && BonusGame_Mgr.Instance.GameRoot != null)
		{
			GameObject goPlayAudio = Instantiate(audioCoin);
			goPlayAudio.transform.parent = BonusGame_Mgr.Instance.GameRoot;
			goPlayAudio.GetComponent<AudioSource>().enabled = true;
		}
		GameObject particle_CoinExplosion = GameObject.Find ("Particle_CoinExplosion");
		if(particle_CoinExplosion)
		{
			GameObject particle = Instantiate(GameObject.Find("Particle_CoinExplosion"));
			particle.transform.parent = particle_CoinExplosion.transform.parent;
			particle.GetComponent<ParticleEmitter>().emit = true;
			particle.transform.position = transform.position;
		}
		Destroy (gameObject);
	}
}
