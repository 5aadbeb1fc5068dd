/*
 * Turns the object about its z axis in jumps of angle degrees, so one full turn of 360/angle jumps
 * takes about onceTime seconds.
 */
using UnityEngine;

/// <summary>
/// 角度 (0, 360)
/// 按angle度为一次旋转，
/// </summary>
[ExecuteInEditMode]
public class RotateAngleScript : MonoBehaviour
{
    Transform mTrans;
    public int angle = 30;
    float time;
    public float onceTime = 1;

    private void Start()
    {
        mTrans = transform;
    }

    private void Update()
    {
        time += Time.deltaTime;
        // With angle 30, 360/angle gives 12 jumps, each after onceTime/12 seconds; this is integer
        // division.
        if (time > onceTime / (360 / angle))
        {
            mTrans.rotation *= Quaternion.Euler(Vector3.forward * -angle);
            time = 0;
        }
    }
}
