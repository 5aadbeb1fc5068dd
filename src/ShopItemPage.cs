/*
 * One page of the shop grid. Initialize places it under a parent with a reset local transform,
 * activates it and records its index, which PageIndex returns.
 */
using UnityEngine;

public class ShopItemPage : MonoBehaviour 
{
    public UIGrid gridShop;

    int _pageIndex = 0;

    public void Initialize(GameObject parent, int pageIndex)
    {
        _pageIndex = pageIndex;
        this.transform.parent = parent.transform;
        this.transform.localPosition = Vector3.zero;
        this.transform.localRotation = Quaternion.identity;
        this.transform.localScale = Vector3.one;

        this.gameObject.SetActive(true);
    }

    public int PageIndex {
        get { return _pageIndex; }
    }
}
