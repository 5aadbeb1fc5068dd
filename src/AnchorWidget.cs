using UnityEngine;

/// <summary>
/// 角色身上的锚点
/// </summary>
public class AnchorWidget : MonoBehaviour 
{
    /// <summary>
    /// 对应关节点的 ID
    /// </summary>
    public int ID = 0;
}
