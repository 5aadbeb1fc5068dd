/*
 * Holds the VIP frame and redraws it on Refresh, but only while that frame is active.
 */
using UnityEngine;

public class VipController : AbsController
{
    private VipFrame _vipFrame;

    public VipController()
    {
        _vipFrame = UIFrameUtil.GetFrame<VipFrame>(FrameID.Vip);
    }

    public void Refresh()
    {
        if (_vipFrame.Actived)
        {
            _vipFrame.Refresh();
        }
    }
}
