using UnityEngine;

public static class LoaderHelper
{
    /// <summary>
    /// Get store key by resource type and path
    /// </summary>
    public static string GenerateKey(LoadObjectType type, string resPath)
    {
        return type.ToString() + "&&" + resPath + "&&";
    }
}
