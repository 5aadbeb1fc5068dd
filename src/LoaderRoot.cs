using UnityEngine;

/// <summary>
/// Loader的根节点, 运行加载协程并定时清理缓存
/// </summary>
public class LoaderRoot : MonoBehaviour
{
    void Update()
    {
        Loader.Update(Time.deltaTime);
    }
}
