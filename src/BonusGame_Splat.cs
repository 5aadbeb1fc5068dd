/*
 * Fades a splat's material alpha each frame once the game starts, and destroys the object when the
 * alpha reaches zero.
 */
using UnityEngine;

public class BonusGame_Splat : MonoBehaviour {
	
	public GameObject mesh;
	Color color;
	public float destroySpeed = 0.2f;
	// Use this for initialization
	void Start () {
		color = mesh.GetComponent<Renderer>().material.color;
	}
	
	// Update is called once per frame
	void Update () {
		if(!BonusGame_GameManager.Instance)
			return;
		if(!BonusGame_GameManager.Instance.GetGameStart())
			return;
		
		// The compound assignment also lowers the cached alpha, so alpha 1 at destroySpeed 0.2
		// lasts 5 seconds.
		mesh.GetComponent<Renderer>().material.color = new Color(color.r, 
                                                            color.g, 
                                                            color.b, color.a -= destroySpeed * Time.deltaTime);
		
		if(color.a <= 0)
		{
			Destroy(this.gameObject);
		}
	}
}
