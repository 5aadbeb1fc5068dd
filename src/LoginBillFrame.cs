/*
 * Shows queued login bills one at a time. Active takes the next data and texture pair from
 * BillDataPool's two queues and opens the frame. Each close takes the next pair and refreshes in
 * place, so the frame only really closes once the data queue is empty. Clicking the image opens
 * that bill's billing URL.
 */
using UnityEngine;

public class LoginBillFrame : BaseFrame
{
    private Texture texture;
    private LoginBillData data;

    public LoginBillFrame()
        : base(FrameID.LoginBill, "Lobby/LoginBillUI", false, true)
    {

    }

    private LoginBillUI ui
    {
        get
        {
            return FrameObj ? FrameObj.GetComponent<LoginBillUI>() : null;
        }
    }

    public override void Active()
    {
        // Active checks only the image queue but dequeues from both, so the two queues are read in
        // step. If the image queue is empty, the frame stays closed.
        if (BillDataPool.loginBillImgQueue.Count > 0)
        {
            data = BillDataPool.loginBillQueue.Dequeue();
            texture = BillDataPool.loginBillImgQueue.Dequeue();
            base.Active();
        }
    }

    public override void DeActive()
    {
        // When more bills are queued, the frame stays open and shows the next one instead of
        // closing.
        if (BillDataPool.loginBillQueue.Count > 0)
        {
            data = BillDataPool.loginBillQueue.Dequeue();
            texture = BillDataPool.loginBillImgQueue.Dequeue();
            Refresh();
        }
        else
        {
            base.DeActive();
        }
    }

    public override void Init()
    {
        // Closing goes through DeActive, so the button may advance to the next bill rather than
        // hide the frame.
        UIEventListener.Get(ui.btnClose.gameObject).onClick = (GameObject obj) => {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            DeActive();
        };

        UIEventListener.Get(ui.billTexture.gameObject).onClick = (GameObject obj) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            // Clicks before any bill is loaded do nothing.
            if (data != null)
            {
                CommonFunc.OpenURL(data.billing_url, FrameID.LoginBill);
            }
        };

        base.Init();
    }

    public override void Refresh()
    {
        ui.billTexture.mainTexture = texture;
        // Texture size is clamped to between 640x360 and 1280x720. For example, 1920x1080 becomes
        // 1280x720 and 500x300 becomes 640x360.
        ui.billTexture.width = Mathf.Clamp(texture.width,640,1280);
        ui.billTexture.height = Mathf.Clamp(texture.height, 360, 720);
        UIWidget _widget = ui.btnClose.GetComponent<UIWidget>();
        _widget.Update();
        Vector3 _pos = ui.btnClose.transform.localPosition;
        // On a very wide bill the anchor is dropped and the button is pinned at x 640, half of the
        // 1280 maximum width; the height check below does the same with y 360.
        if (ui.billTexture.width > 1180)
        {
            _widget.SetAnchor(null, 0, 0, 0, 0);
            _pos.x = 640;
        }
        if (ui.billTexture.height > 640)
        {
            _widget.SetAnchor(null, 0, 0, 0, 0);
            _pos.y = 360;
        }
        ui.btnClose.transform.localPosition = _pos;
    }

    public override void InitControl()
    {
        
    }
}
