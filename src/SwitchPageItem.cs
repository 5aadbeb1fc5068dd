/*
 * Marks one page in a page switcher. Initialize attaches it under a parent with a reset local
 * transform, stores its page index and activates it. Selected then shows either the highlight
 * sprite or the normal one, never both.
 */
using UnityEngine;

public class SwitchPageItem : MonoBehaviour 
{
    public UISprite imgNormal;
    public UISprite imgHighlight;

    private int _pageIndex;
    private bool _selected;

    public void Initialize(GameObject parent, int pageIndex)
    {
        _pageIndex = pageIndex;
        this.transform.parent = parent.transform;
        this.transform.localPosition = Vector3.zero;
        this.transform.localRotation = Quaternion.identity;
        this.transform.localScale = Vector3.one;
        this.gameObject.SetActive(true);
    }

    public bool Selected
    {
        set
        {
            _selected = value;
            imgHighlight.gameObject.SetActive(_selected);
            imgNormal.gameObject.SetActive(!_selected);
        }
        get
        {
            return _selected;
        }
    }
}
