using UnityEngine;

/// <summary>
/// 主UI根节点(预制UI/UIRoot), 所有界面挂在它下面
/// </summary>
public class MainUIRoot : MonoBehaviour
{
    public GameObject loadMask;     //界面加载遮罩
    public UILabel labLoading;      //加载提示

    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }
}
