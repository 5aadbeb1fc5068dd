/*
 * Thin wrappers that set or read a GameObject's active state.
 */
using UnityEngine;
public static class ObjectPoolHelper
{
    public static void SetActive(GameObject obj, bool state)
    {
        obj.SetActive(state);
    }
    internal static bool activeInHierarchy(GameObject obj)
    {
        return obj.activeInHierarchy;
    }
}
