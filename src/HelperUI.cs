/*
 * Component holding inspector references to an arrow object, a text label and a mask sprite.
 */
using UnityEngine;

public class HelperUI : MonoBehaviour
{
    public GameObject goArrows;     //指示箭头
    public UILabel labContent;      //引导文字
    public UISprite spMask;         //遮罩
}
