using UnityEngine;

/// <summary>
/// 组件基类
/// </summary>
public class BaseWidget : MonoBehaviour
{
}
