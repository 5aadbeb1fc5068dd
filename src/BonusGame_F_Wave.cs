using UnityEngine;

public class BonusGame_F_Wave : MonoBehaviour {

	public float Speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.eulerAngles = new Vector3(-90, transform.eulerAngles.y + Time.deltaTime * Speed, 0);
	}
}
