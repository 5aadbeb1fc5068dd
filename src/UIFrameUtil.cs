/*
 * Static helpers over MainUIWidget.UI that look frames up by FrameID, which creates a frame on
 * first request; they return null or do nothing while the UI is unset. Active puts the data into
 * the frame's HTData before activating it. DeActiveAll and ActiveMonopolize close active frames
 * that are in history or WWW-loaded, except the target id and any kept ids. ReturnLobby closes
 * history frames other than the lobby and opens the lobby if needed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 界面操作的便捷入口
/// </summary>
public static class UIFrameUtil
{
    public static T GetFrame<T>(FrameID id) where T : BaseFrame
    {
        return getFrame(id) as T;
    }

    public static void Active(FrameID id)
    {
        Active(id, null);
    }

    /// <summary>
    /// 打开界面, data放入界面的HTData
    /// </summary>
    public static void Active(FrameID id, Hashtable data)
    {
        IFrame frame = getFrame(id);
        if (frame == null)
            return;
        // HTData is replaced even with null, so no data from an earlier activation carries over.
        frame.HTData = data;
        frame.Active();
    }

    public static void DeActive(FrameID id)
    {
        IFrame frame = getFrame(id);
        if (frame != null && frame.Actived)
            frame.DeActive();
    }

    /// <summary>
    /// 关闭所有界面; 不记入历史的内置界面(加载界面, 下载提示)保留
    /// </summary>
    public static void DeActiveAll()
    {
        deActiveOthers(FrameID.None, null);
    }

    /// <summary>
    /// 只打开id界面(和keep中的界面), 其它界面关闭
    /// </summary>
    public static T ActiveMonopolize<T>(FrameID id, FrameID[] keep) where T : BaseFrame
    {
        deActiveOthers(id, keep);
        T frame = GetFrame<T>(id);
        if (frame != null && !frame.Actived)
            frame.Active();
        return frame;
    }

    /// <summary>
    /// 关闭大厅之上记入历史的界面, 回到大厅
    /// </summary>
    public static void ReturnLobby()
    {
        if (MainUIWidget.UI == null)
            return;
        foreach (IFrame frame in MainUIWidget.UI.Frames)
        {
            if (frame.Actived && frame.IsInHistory && frame.ID != FrameID.Lobby)
                frame.DeActive();
        }
        if (!getFrame(FrameID.Lobby).Actived)
            Active(FrameID.Lobby);
    }

    /// <summary>
    /// 把对象挂到UI根节点下
    /// </summary>
    public static void AttachObj(GameObject go)
    {
        // Needs MainUIWidget.UI to be set, since this helper does not check it.
        MainUIWidget.UI.AttachUIObj(go);
    }

    private static IFrame getFrame(FrameID id)
    {
        if (MainUIWidget.UI == null)
            return null;
        return MainUIWidget.UI.GetFrame(id);
    }

    private static void deActiveOthers(FrameID id, FrameID[] keep)
    {
        if (MainUIWidget.UI == null)
            return;
        foreach (IFrame frame in MainUIWidget.UI.Frames)
        {
            if (!frame.Actived || frame.ID == id || (!frame.IsInHistory && !frame.IsWWWLoad))
                continue;
            // keep may be null, in which case no extra frames are spared.
            if (keep != null && System.Array.IndexOf(keep, frame.ID) >= 0)
                continue;
            frame.DeActive();
        }
    }
}
