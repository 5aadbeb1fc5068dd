using UnityEngine;

/// <summary>
/// 动态主题皮肤标签组件
/// </summary>
public class DynamicThemeSkinFlag : MonoBehaviour
{
}
