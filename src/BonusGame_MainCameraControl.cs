/*
 * Shakes the main camera for ShakeTime seconds after ShakeCamera is called, then puts it back at
 * the position recorded in Start.
 */
using UnityEngine;

public class BonusGame_MainCameraControl : MonoBehaviour
{

    public float ShakeTime;
    public float Magnitude;

    private bool bShake;
    private float fCount;
    private Vector3 v3OrgPosition;

    public void ShakeCamera()
    {
       bShake = true; 
    }

	void Start () {
        fCount = 0;
        bShake = false;
        v3OrgPosition = Camera.main.transform.position;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (bShake)
        {
            if (fCount < ShakeTime)
            {
                fCount += Time.deltaTime;
                float percentComplete = fCount / ShakeTime;
                // The damper stays 1 for the first 75% of the shake, then falls linearly to 0. For
                // example, at 87.5% complete, 4 × 0.875 − 3 = 0.5, so the offsets are halved.
                float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
                
                float x = Random.value * 2.0f - 1.0f;
                float y = Random.value * 2.0f - 1.0f;
                x *= Magnitude * damper;
                y *= Magnitude * damper;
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
