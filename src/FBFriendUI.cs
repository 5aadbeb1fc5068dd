/*
 * Holds the widgets that FBFriendFrame drives: the friend grid, the page buttons and the
 * open/close tween.
 */
using UnityEngine;

public class FBFriendUI : MonoBehaviour {
    public UIButton btnClose;

    public UIGrid listGrid;
    public UIScrollView scrollView;
    public UICenterOnChild centerOnChild;
    public FBFriendItem friendItemPrefab;

    public UIButton btnLeft;
    public UIButton btnRight;

    public UITweener tpFBFriend;

}
