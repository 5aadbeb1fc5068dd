/*
 * Destroys its own GameObject once its AudioSource has stayed enabled for more than fTime seconds,
 * counting only frames while it is enabled.
 */
using UnityEngine;

public class BonusGame_Audio_LoseLife : MonoBehaviour {

	public float				fTime;
	
	
	private float				fCount;
	
	
	private AudioSource			audioLoseLife;
	
	void Start () {
		fCount = 0;
		audioLoseLife = this.GetComponent<AudioSource>();	
	}
	
	void Update () {
		
		if( audioLoseLife && audioLoseLife.enabled )
		{
			fCount += Time.deltaTime;
			if( fCount > fTime )
			{
				Destroy(gameObject);
			}
		}
	}
}
