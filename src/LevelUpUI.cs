/*
 * Inspector references for close and share buttons and two labels.
 */
using UnityEngine;

public class LevelUpUI : MonoBehaviour
{
    public UIButton btnClose;
    public UIButton btnShare;
    public UILabel labContent;

    public UILabel TitleLevelUp;
}
