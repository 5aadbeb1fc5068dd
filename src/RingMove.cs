/*
 * Places a spawned ring clone at x 10 with the template ring's y, z and rotation. It then slides
 * the clone left at 5 units per second and destroys it past x -10, about four seconds later.
 */
using UnityEngine;

public class RingMove : MonoBehaviour {

	float fY;
	float fZ;

	float fSpeed = 5;

	// Use this for initialization
	void Start () 
	{
		GameObject goRing = GameObject.Find("Ring");
		gameObject.transform.position = new Vector3(10.0f, goRing.transform.position.y, goRing.transform.position.z);
		fY = goRing.transform.position.y;
		fZ = goRing.transform.position.z;
		gameObject.transform.eulerAngles = goRing.transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () 
	{
		gameObject.transform.position = new Vector3(gameObject.transform.position.x - Time.deltaTime * fSpeed, fY, fZ);

		if (gameObject.transform.position.x < -10.0f) {
			Destroy(gameObject);
		}
	}
}
