/*
 * Holds one page of theme tiles. Initialize attaches it under a parent with a reset transform and
 * stores its index, read back through PageIndex, and ThemeItem parents itself into gridTheme.
 */
using UnityEngine;

public class ThemePageItem : MonoBehaviour
{
    public UIGrid gridTheme;

    private int _pageIndex;

    public void Initialize(GameObject parent, int pageIndex)
    {
        _pageIndex = pageIndex;
        this.transform.parent = parent.transform;
        this.transform.localPosition = Vector3.zero;
        this.transform.localRotation = Quaternion.identity;
        this.transform.localScale = Vector3.one;
        this.gameObject.SetActive(true);
    }

    public int PageIndex
    {
        get
        {
            return _pageIndex;
        }
    }
}
