/*
 * Stores its own GameObject in a static field on Awake, for global access.
 */
using UnityEngine;

public class HUDRoot : MonoBehaviour {
    public static GameObject go;
    void Awake() {
        go = gameObject;
    }
}
