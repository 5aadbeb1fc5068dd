/*
 * Holds the notice window's inspector-assigned button, labels and scroll view.
 */
using UnityEngine;

public class NoticeTipUI : MonoBehaviour
{
    public UIButton btnClose;
    public UILabel TitlBtnClose;
    public UILabel labNotice;
    public UIScrollView scrollView;
}
