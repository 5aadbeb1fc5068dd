/*
 * Queues scrolling lobby notices: noticeDataList holds each notice by id, and noticeList is the
 * display order. AddNotice builds the text from the server type and adds the notice after a
 * per-type delay. It also schedules a repeating 30-second check that re-queues still-valid notices
 * once more than 300 seconds have passed since they were last shown. GetNotice pops the head for
 * LobbyController, and UpdateTipData routes tip items either to the popup tip or into AddNotice.
 */
using System.Collections.Generic;

public static class NoticeDataPool
{
    /// <summary>
    /// Seconds between repeats of a notice; it is also the grace period after etime before
    /// GetNotice drops the notice data.
    /// </summary>
    const int intervalTime = 300;
    public static List<int> noticeList = new List<int>();
    public static Dictionary<int, NoticeData> noticeDataList = new Dictionary<int, NoticeData>();
    static vp_Timer.Handle autoNoticetimeHandle = new vp_Timer.Handle();
    public static NoticeTipItemData noticeTipData;

    /// <summary>
    /// Counter for notices without a server id; it is incremented before use, so the first such id
    /// is 50000001.
    /// </summary>
    static int OtherNoticeId = 50000000;
    public static void AddNotice(NoticeResponse_6003 data)
    {
        // An etime of 1, or any past etime above 1, removes the notice instead of adding it; an
        // etime of 0 lets it through.
        if (data.etime == 1 || (data.etime > 1 && data.etime < AppPool.ServerUTCTime))
        {
            noticeList.Remove(data.id);
            noticeDataList.Remove(data.id);
            return;
        }

        if (data.id == 0)
        {
            data.id = ++OtherNoticeId;
        }

        NoticeData ndata = new NoticeData()
        {
            id = data.id,
            content = data.content,
            etime = data.etime,
            lastShowTime = AppPool.ServerUTCTime,
        };

        // Delay before the notice appears. Types without a case keep the server content and 0.1 s;
        // type 7 gets formatted text but keeps 0.1 s.
        float showTime = 0.1f;

        switch (data.type)
        {
            case 1://等级提升
                ndata.content = string.Format(AppPool.Lang.Notice_Type1,
                    data.info.roleName,
                    ThemeDataPool.GetThemeName(data.info.point));
                showTime = 3.5f;
                break;
            case 2://金币奖励
                ndata.content = string.Format(AppPool.Lang.Notice_Type2,
                    data.info.roleName,
                    ThemeDataPool.GetThemeName(data.info.point),
                    data.info.prize.ToMoney());
                showTime = 4;
                break;
            case 3://系统通知
                ndata.content = string.Format(AppPool.Lang.Notice_Type3,
                    data.info.roleName
                    );
                showTime = 0.5f;
                break;
            case 4://二人对决胜利
                ndata.content = string.Format(AppPool.Lang.Notice_Type4, data.info.roleName);
                showTime = 3f;
                break;
            case 5://三人对决
                ndata.content = string.Format(AppPool.Lang.Notice_Type5, data.info.roleName);
                showTime = 3f;
                break;
            case 6://100免费游戏
                ndata.content = string.Format(AppPool.Lang.Notice_Type6, data.info.roleName);
                showTime = 3f;
                break;
            case 7://购物
                ndata.content = string.Format(AppPool.Lang.Notice_Type7, data.info.roleName, data.info.goodsName);
                break;
            case 8:
                ndata.content = string.Format(AppPool.Lang.Notice_Type8, data.info.roleName, (data.info.prize.ToString() + " " + CommonFunc.GetMoneyName(EMoneyType.Diamond)));
                showTime = 3f;
                break;
            case 9:
                // For type 9, a goodsName such as 711_x is shown as a money text built from the
                // part after the underscore; any other name is shown as it is.
                string[] goodsInfo=data.info.goodsName.Split('_');
                if (goodsInfo.Length > 1 && goodsInfo[0] == "711")
                {
                    string money = string.Format(AppPool.Lang.Goods_711_Money,goodsInfo[1]);
                    ndata.content = string.Format(AppPool.Lang.Notice_Type8, data.info.roleName, money);
                }
                else
                    ndata.content = string.Format(AppPool.Lang.Notice_Type8, data.info.roleName, data.info.goodsName);
                showTime = 3f;
                break;
        }

        // Adding by id replaces an earlier notice with the same id, and the id is queued at most
        // once.
        vp_Timer.In(showTime, () =>
        {
            if (noticeDataList.ContainsKey(ndata.id))
            {
                noticeDataList[ndata.id] = ndata;
            }
            else
            {
                noticeDataList.Add(ndata.id, ndata);
            }
            if (!noticeList.Contains(ndata.id))
            {
                noticeList.Add(ndata.id);
            }
            AppPool.GetController<LobbyController>().UpdateNotice();
        });

        // Every 30 s a notice is queued again when its etime is more than 300 s away, more than
        // 300 s have passed since it was last shown, and it is not already queued. Example: a
        // notice shown at 1000 with etime 5000 can return on the first check after 1300.
        vp_Timer.In(30, () =>
        {
            foreach (NoticeData notice in noticeDataList.Values)
            {
                if (notice.etime - intervalTime > AppPool.ServerUTCTime && AppPool.ServerUTCTime - notice.lastShowTime > intervalTime && !noticeList.Contains(notice.id))
                {
                    noticeList.Add(notice.id);
                    notice.lastShowTime = AppPool.ServerUTCTime;
                }
            }
            if (noticeList.Count > 0)
            {
                AppPool.GetController<LobbyController>().UpdateNotice();
            }
        }, 0, 30, autoNoticetimeHandle);
    }

    public static void InsertNotice(string notice)
    {
        NoticeData data = new NoticeData()
        {
            id = ++OtherNoticeId,
            content = notice,
        };
        noticeDataList.Add(data.id, data);
        // Inserted at the head so it shows before queued notices. Its etime stays 0, so GetNotice
        // drops its data once it has been shown.
        noticeList.Insert(0, data.id);
        AppPool.GetController<LobbyController>().UpdateNotice();
    }

    public static string GetNotice()
    {
        if (noticeList.Count > 0)
        {
            // Pops the head id. The data is kept for later repeats unless etime is more than 300 s
            // past.
            NoticeData data = noticeDataList[noticeList[0]];
            string content = data.content;
            if (data.etime < AppPool.ServerUTCTime - intervalTime)
            {
                noticeDataList.Remove(data.id);
            }
            noticeList.Remove(data.id);
            return content;
        }
        return string.Empty;
    }

    public static bool IsHave
    {
        get
        {
            return noticeList.Count > 0;
        }
    }
    public static void UpdateTipData(NoticeTipDataResponse_6010 data)
    {
        foreach (NoticeTipItemData item in data.list)
        {
            // Type 2 items that have not expired become the popup tip, and a later item replaces
            // an earlier one. Type 1 items go through AddNotice as plain text, because their type
            // field stays at its default and matches no case.
            if (item.type == 2)
            {
                if (item.etime >= AppPool.ServerUTCTime)
                {
                    noticeTipData = item;
                    AppPool.GetController<LobbyController>().ShowNoticeTip();
                }
            }
            else if (item.type == 1)
            {
                //滚动通知
                NoticeResponse_6003 notice = new NoticeResponse_6003()
                {
                    id = item.id,
                    content = item.content,
                    etime = item.etime,
                };
                AddNotice(notice);
            }
        }
    }

}
