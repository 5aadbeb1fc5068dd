/*
 * Holds the mail list and the fetched mail bodies, keeps their status fields in step, and
 * maintains AppPool.GData.isEmail as the pending-mail flag. UpdateMailList replaces the list
 * wholesale, UpdateContent caches a body and marks it read, and ChangeState writes a status to
 * both maps before rescanning the list for the flag.
 */
using System.Collections.Generic;

public static class MailDataPool
{
    public static Dictionary<int, Mail> mailList = new Dictionary<int, Mail>();
    public static Dictionary<int, MailContentResponse_5502> mailContentList = new Dictionary<int, MailContentResponse_5502>();
    /// <summary>
    /// Id whose cached body GetCurrContent returns; it returns null while that body has not been
    /// cached.
    /// </summary>
    public static int SelectMailId = 0;

    public static MailContentResponse_5502 GetCurrContent()
    {
        if (mailContentList.ContainsKey(SelectMailId))
        {
            return mailContentList[SelectMailId];
        }
        return null;
    }

    public static void UpdateMailList(Mail[] mails)
    {
        // The list is rebuilt from scratch, so mails missing from the response drop out, but their
        // cached bodies stay.
        mailList = new Dictionary<int, Mail>();
        bool haveUnreadState = false;
        foreach (Mail mail in mails)
        {
            // A mail counts as pending when it is unread, or when it is an unopened award mail;
            // isHaveNotOpenEmail uses the same test.
            if (mail.status == (int)MailState.UnRead || (mail.status == (int)MailState.UnOpen && mail.type == (int)MailType.Award))
            {
                haveUnreadState = true;
            }
            // Add throws if the response holds the same email_id twice.
            mailList.Add(mail.email_id, mail);
            if (mailContentList.ContainsKey(mail.email_id))
            {
                mailContentList[mail.email_id].status = mail.status;
            }
        }
        AppPool.GData.isEmail = haveUnreadState;
    }

    public static void UpdateContent(MailContentResponse_5502 data)
    {
        if (mailContentList.ContainsKey(data.id))
        {
            mailContentList[data.id] = data;
        }
        else
        {
            mailContentList.Add(data.id, data);
        }
        // Opening an unread mail flips it to Read in both maps and recomputes the flag.
        if (data.status == (int)MailState.UnRead)
        {
            ChangeState(data.id, MailState.Read);
        }
    }

    public static string GetMailTypeName(MailType type)
    {
        string typeName = string.Empty;
        switch (type)
        {
            case MailType.System: typeName = AppPool.Lang.Mail_Type_System; break;
            case MailType.Award: typeName = AppPool.Lang.Mail_Type_Award; break;
        }
        // Any type other than System and Award gives an empty name.
        return typeName;
    }

    public static void ChangeState(int id, MailState state)
    {
        if (mailContentList.ContainsKey(id))
        {
            mailContentList[id].status = (int)state;
        }
        if (mailList.ContainsKey(id))
        {
            mailList[id].status = (int)state;
        }
        isHaveNotOpenEmail();
    }

    public static void isHaveNotOpenEmail()
    {
        foreach (Mail email in mailList.Values)
        {
            if (email.status == (int)MailState.UnRead || (email.status == (int)MailState.UnOpen && email.type == (int)MailType.Award))
            {
                AppPool.GData.isEmail = true;
                return;
            }
        }
        AppPool.GData.isEmail = false;
    }
}
