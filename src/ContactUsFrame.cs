/*
 * Shows the contact panel. The constructor registers the frame with its prefab path, and
 * InitControl wires the close button to play a click sound and deactivate the frame. InitLang
 * fills the static titles from the language table, and Refresh copies the telephone, fax, email
 * and description from SystemDataPool.ContactsInfo into the labels.
 */
using UnityEngine;

public class ContactUsFrame : BaseFrame
{
    public ContactUsFrame():base(FrameID.ContactUs,"Windows/ContactUsUI",false,true)
    {
    }

    ContactUsUI ui
    {
        // Looks the component up on every access and yields null while the frame object does not
        // exist, which InitLang and Refresh both check.
        get { return FrameObj ? FrameObj.GetComponent<ContactUsUI>() : null; }
    }

    public override void Active()
    {
        base.Active();
    }

    public override void InitControl()
    {
        UIEventListener.Get(ui.btnClose.gameObject).onClick = (go) => { AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick); DeActive(); };
    }

    public override void InitLang()
    {
        if (ui == null)
            return;
        SetLabelValue(ui.TitleContactUs, AppPool.Lang.SystmeSet_Title_ContactUs);
        SetLabelValue(ui.TitleTel, AppPool.Lang.SystmeSet_Title_Tel);
        SetLabelValue(ui.TitleFax, AppPool.Lang.SystmeSet_Title_Fax);
        SetLabelValue(ui.TitleEmail, AppPool.Lang.SystmeSet_Title_Email);
        SetLabelValue(ui.btnClose.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_Exit);
    }

    public override void Refresh()
    {
        // While the contact info is still null, the labels keep whatever text they already had.
        if (ui && SystemDataPool.ContactsInfo != null)
        {
            ui.labTel.text = SystemDataPool.ContactsInfo.telephone;
            ui.labFax.text = SystemDataPool.ContactsInfo.fax;
            ui.labEmail.text = SystemDataPool.ContactsInfo.email;
            ui.labDescription.text = SystemDataPool.ContactsInfo.description;
        }
    }
}
