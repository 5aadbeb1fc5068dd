/*
 * Holds the close button and bill texture that LoginBillFrame drives.
 */
using UnityEngine;

public class LoginBillUI : MonoBehaviour 
{
    public UIButton btnClose;
    public UITexture billTexture;
}
