/*
 * Hidden aid on the loading screen: three clicks on the info label fetch the device MAC address,
 * which OnGUI draws in a text field at the bottom-left; OnEnable resets both, so each showing
 * starts over.
 */
using UnityEngine;

public class SceneResLoadUI : MonoBehaviour
{
    public UILabel InfoLabel;
    public UISlider ProgressBar;
    public GameObject goBody;

    private int clicknum = 0;
    private string unid = string.Empty;

    void Start()
    {
        UIEventListener.Get(InfoLabel.gameObject).onClick = delegate(GameObject go)
        {
            clicknum++;

            if (clicknum >= 3)
            {
                unid = CommonFunc.GetMacAddress();
            }

        };
    }

    void OnGUI()
    {
        if (unid != string.Empty)
        {
            GUI.TextField(new Rect(0, Screen.height - 30, 200, 30), unid);
        }
    }

    void OnEnable()
    {
        clicknum = 0;
        unid = string.Empty;
    }

}
