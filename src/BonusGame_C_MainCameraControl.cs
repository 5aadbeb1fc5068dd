/*
 * Shakes the main camera around its Start position for ShakeTime seconds after ShakeCamera is
 * called, then puts it back.
 */
using UnityEngine;

public class BonusGame_C_MainCameraControl : MonoBehaviour 
{
    public float ShakeTime;                       // 固定時間
    public float Magnitude;
    private bool bShake;
    private float fCount;                         // 計算時間差
    private Vector3 v3OrgPosition;

    public void ShakeCamera()
    {
        // A call during a shake does not restart it, because fCount is left as it is.
        bShake = true;
    }

	void Start () 
    {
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
                float strength = fCount / ShakeTime;
                // The damper stays 1 for the first three quarters of the shake, then falls
                // linearly to 0: at strength 0.875 it is 0.5, and at 1 it is 0.
                float damper = 1.0f - Mathf.Clamp(4.0f * strength - 3.0f, 0.0f, 1.0f);
                // Random 範圍 [-1, 1]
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
