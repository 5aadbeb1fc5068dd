/*
 * Holds the inspector-assigned close button and labels that ContactUsFrame fills with titles and
 * contact details.
 */
using UnityEngine;

public class ContactUsUI : MonoBehaviour
{
    public UIButton btnClose;
    public UILabel labTel;
    public UILabel labFax;
    public UILabel labEmail;
    public UILabel labDescription;
    public UILabel TitleContactUs;
    public UILabel TitleTel;
    public UILabel TitleFax;
    public UILabel TitleEmail;
}
