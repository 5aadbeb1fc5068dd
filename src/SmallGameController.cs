/*
 * Looks up the SmallGame frame once when built and forwards OpenEndInfo to it only while that
 * frame is active.
 */
using UnityEngine;

public class SmallGameController : AbsController {

    SmallGameFrame smallGameFrame;

    public SmallGameController() 
    {
        smallGameFrame = UIFrameUtil.GetFrame<SmallGameFrame>(FrameID.SmallGame); 
    }



    public void OpenEndInfo()
    {
        if(smallGameFrame.Actived) {
            smallGameFrame.OpenEndInfo();
        }
    }

}
