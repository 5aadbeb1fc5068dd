/*
 * Shakes the main camera for ShakeTime seconds after ShakeCamera is called, then puts it back at
 * the position saved in Start.
 */
using UnityEngine;

public class BonusGame_2_MainCameraControl : MonoBehaviour {
	public float ShakeTime;
	public float Magnitude;
	
	private bool	bShake;
	private float	fCount;
	private Vector3 v3OrgPosition;
	public void ShakeCamera()
	{
		bShake = true;
	}
	// Use this for initialization
	void Start () {
		fCount = 0;
		bShake = false;
		v3OrgPosition = Camera.main.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(bShake)
		{
			if(fCount < ShakeTime)
			{
				fCount += Time.deltaTime;
				float percentCompleted = fCount / ShakeTime;   
				// The shake runs at full strength for the first 75% of the time, then falls to
				// zero; at 87.5% the damper is 0.5.
				float damper = 1.0f - Mathf.Clamp (4.0f * percentCompleted - 3.0f, 0.0f, 1.0f);
				
				float x = Random.value * 2.0f - 1.0f;
				float y = Random.value * 2.0f - 1.0f;
				x *= Magnitude * damper;
				y *= Magnitude * damper;
				// Places the camera at a random x and y within ±Magnitude × damper and keeps the
				// saved z.
				Camera.main.transform.position = new Vector3(v3OrgPosition.x + x, v3OrgPosition.y + y, v3OrgPosition.z);
			}
			else
			{
				bShake = false;
				fCount = 0;
				Camera.main.transform.position = v3OrgPosition;
			}
		}
	}
}
