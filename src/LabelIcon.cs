/*
 * Gets or sets the text of the first UILabel among this object's children, looking the label up on
 * first use and caching it.
 */
using UnityEngine;

/// <summary>
/// 带图标的文字标签
/// </summary>
public class LabelIcon : MonoBehaviour
{
    private UILabel _label;

    public string Text
    {
        get { return label.text; }
        set { label.text = value; }
    }

    private UILabel label
    {
        get
        {
            if (_label == null)
                _label = GetComponentInChildren<UILabel>();
            return _label;
        }
    }
}
