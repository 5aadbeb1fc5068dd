//-Core
using UnityEngine;

public class BonusGame_F_MainCameraControl : MonoBehaviour
{
	#region -- PublicVar --

	// Signleton Instance
	private static BonusGame_F_MainCameraControl m_Inst = null;
	public static BonusGame_F_MainCameraControl Instance
	{ 
		get{ if(m_Inst == null) { m_Inst = FindObjectOfType(typeof(BonusGame_F_MainCameraControl)) as BonusGame_F_MainCameraControl; } return m_Inst; }
	}

	// Timing parameter of window
	public float ShakeTime;
	// Shake range parameters
	public float Magnitude;
	
	#endregion
	
	#region -- PrivateVar --

	private bool bShake;
	private float fCount;
	private Vector3 v3OrgPosition;
	
	#endregion
	
	#region -- PublicFunc --

	public void ShakeCamera()
	{
		// Only sets the flag; a call during a shake does not restart the timer.
		bShake = true;
	}

	public bool IsShaking()
	{
		return bShake;
	}
	
	#endregion
	
	#region -- MonoFunc --

	// Use this for initialization 
	void Start () 
	{
		fCount = 0.0f;
		bShake = false;
		// The rest position is captured once here, and every shake offsets from it and restores to
		// it.
		v3OrgPosition = Camera.main.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(bShake)
		{
			if(fCount < ShakeTime)
			{	
				// Horizontal and vertical fluctuation
				fCount += Time.deltaTime;					//Calculating elapsed time
				float percentComplete = fCount / ShakeTime; //Current scale of time
				// The damper stays 1 for the first 75% of ShakeTime, then falls linearly to 0. At
				// 87.5%, 4 × 0.875 − 3 = 0.5, so the offsets are halved.
				float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
				
				// Each axis gets a fresh random offset in [-1, 1] every frame, scaled by Magnitude
				// and the damper.
				float x = Random.value * 2.0f - 1.0f;
				float y = Random.value * 2.0f - 1.0f;
				x *= Magnitude * damper;
				y *= Magnitude * damper;
				
				Camera.main.transform.position = new Vector3(v3OrgPosition.x + x, v3OrgPosition.y + y, v3OrgPosition.z);
			}
			else
			{
				// Resetting fCount lets the next ShakeCamera call run a full shake.
				bShake = false;
				fCount = 0.0f;
				Camera.main.transform.position = v3OrgPosition;
			}
		}
	}
	
	#endregion
	
	
}
