/*
 * Shows one mail as a selectable row. Initialize parents the row, labels it with the mail type
 * name and date, and picks the icon, toggle sprites and outline colour. The choice depends on
 * whether the mail is an award mail and whether it is unread. Turning the toggle on switches the
 * icon to its read sprite and stores SelectMailId. It then redraws the content if that mail's
 * content is already cached in mailContentList, or asks the controller for it.
 */
using UnityEngine;
public class MailItem : MonoBehaviour 
{
	public UIToggle togBackground;
	public UILabel labName;
	public UISprite spIconMailState;
	public UISprite spToggleBackground;
	public UISprite spToggleCheck;
	public UISprite spIconIsGetState;

	private Mail _data;
	public void Initialize(GameObject parent, Mail data)
	{
		_data = data;
		transform.parent = parent.transform;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
		// For example, status 1 and email_id 42 give the name "MailItem01_42".
		name = "MailItem"+_data.status.ToString("00")+"_"+_data.email_id;
		gameObject.SetActive(true);
        // The claim marker shows only for award mail that is not yet HaveGet. RefState below
        // checks only the status.
        spIconIsGetState.gameObject.SetActive(data.status != (int)MailState.HaveGet && _data.type == (int)MailType.Award);
		labName.text = MailDataPool.GetMailTypeName((MailType)_data.type) +" "+  _data.date;	
		// onChange fires on both select and deselect, so Toggle filters on the new value.
		EventDelegate.Add(togBackground.onChange, Toggle);
        if(_data.type == (int)MailType.Award)
		{
			if(_data.status == (int)MailState.UnRead)
			{
				spIconMailState.spriteName = "mail-0003";
			}
			else
			{
				spIconMailState.spriteName = "mail-0004";
			}
			spToggleBackground.spriteName = "menu_btn01";
			spToggleCheck.spriteName = "menu_btn01_b";
			labName.effectColor = new Color(0.66f,0.66f,0f,1f);
		}
		else
		{
			if(_data.status == (int)MailState.UnRead)
			{
				spIconMailState.spriteName = "mail-0001";
			}
			else
			{
				spIconMailState.spriteName = "mail-0002";
			}
			spToggleBackground.spriteName = "menu_btn";
			spToggleCheck.spriteName = "menu_btn_b";
			labName.effectColor = new Color(0f,0.5f,0.78f,1f);
		}
	}

	public int id
	{
		get { return _data.email_id; }
	}


	public void RefState()
	{
        spIconIsGetState.gameObject.SetActive(_data.status != (int)MailState.HaveGet);
	}

	private void Toggle()
	{
		// UIToggle.current is the toggle raising the event; deselection does nothing.
		if(UIToggle.current.value)
		{
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
			MailDataPool.SelectMailId = _data.email_id;
            // Only the icon changes to the read sprite here; _data.status is left as it was.
            if(_data.type == (int)MailType.Award)
            {
                spIconMailState.spriteName = "mail-0004";
            }
            else
            {
                spIconMailState.spriteName = "mail-0002";
            }
			if(MailDataPool.mailContentList.ContainsKey(_data.email_id))
			{
				MailDataPool.SelectMailId = _data.email_id;
				AppPool.GetController<RoleMainController>().RefreshContent();
			}
			else
			{
				AppPool.GetController<RoleMainController>().RequestMailContent(_data.email_id);
			}
		}
	}

	public void Select()
	{
		// Setting the value to true raises onChange, which runs Toggle as if the row were clicked.
		togBackground.value = true;
	}
}
