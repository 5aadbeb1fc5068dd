//-Core
using UnityEngine;

public class AddScoreMove : MonoBehaviour 
{
	#region -- PrivateVar --

	private float fSpeed = 75.0f;

	#endregion

	#region -- PublicFunc --

	#endregion

	#region -- PrivateFunc --

	#endregion

	#region -- MonoFunc --

	// Use this for initialization
	void Start () 
	{
		transform.localPosition = new Vector3(0.0f, 100.0f, 0.0f);
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		gameObject.GetComponent<UILabel>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Rises along local y at fSpeed (75 units per second) from the 100 set in Start. It passes
		// 170 after about 0.93 seconds, and then the object destroys itself.
		transform.localPosition = new Vector3(0.0f, transform.localPosition.y + Time.deltaTime * fSpeed, 0.0f);
		if(transform.localPosition.y > 170.0f)
		{
			Destroy(gameObject);
		}
	}

	#endregion
}
