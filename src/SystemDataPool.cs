/*
 * Tracks tutorial progress for five helper types, packed into one decimal number with one digit
 * per type. SetCurrHelperStep unpacks it into step ids of type*10+digit. FinishCurrStep advances a
 * type to its config's NextId, and SaveHelperProgress packs the digits back and sends them to
 * SystemController.
 */
using System;
using System.Collections.Generic;

public static class SystemDataPool
{
    public static SystemCustomerResponse_5602 ContactsInfo;
    public static Dictionary<EHelperType, int> currHelperStep = new Dictionary<EHelperType, int>();

    public static bool HelpIsFinish(EHelperType type)
    {
        if (currHelperStep.ContainsKey(type))
        {
            HelperConfig curr = ConfigDataPool.Select<HelperConfig>(currHelperStep[type]);
            // A type counts as finished when its stored step id has no HelperConfig entry.
            if (curr == null)
            {
                return true;
            }
        }
        return false;
    }

    public static bool HelpStepIsCurr(int id)
    {
        // Step ids carry their type in the tens digit, e.g. 23 is step 3 of type 2.
        EHelperType type = (EHelperType)(id / 10);
        if (currHelperStep.ContainsKey(type))
        {
            if (currHelperStep[type] == id)
            {
                return true;
            }
        }
        return false;
    }

    public static void SetCurrHelperStep(ulong progress)
    {
        currHelperStep.Clear();
        // Example: progress 12030 gives NewPlayer 0, LevelUp 3, Achievement 0, Chat 2 and Friend
        // 1.
        setHelperProgress(EHelperType.NewPlayer, (int)(progress % 10));
        setHelperProgress(EHelperType.LevelUp, (int)(progress % 100 / 10));
        setHelperProgress(EHelperType.Achievement, (int)(progress % 1000 / 100));
        setHelperProgress(EHelperType.Chat, (int)(progress % 10000 / 1000));
        setHelperProgress(EHelperType.Friend, (int)(progress % 100000 / 10000));
    }
    //新手，升级，成就，聊天，好友
    static void setHelperProgress(EHelperType type, int currid)
    {
        if (currid == 0)
        {
            // A zero digit maps to the first step, type*10+1.
            currHelperStep.Add(type, ((int)type) * 10 + 1);
        }
        else
        {
            currHelperStep.Add(type, ((int)type) * 10 + currid%10);
        }
    }

    public static void FinishCurrStep(int currid)
    {
        EHelperType type = (EHelperType)(currid / 10);
        if (currHelperStep.ContainsKey(type))
        {
            HelperConfig curr = ConfigDataPool.Select<HelperConfig>(currid);
            if (curr != null)
            {
                currHelperStep[type] = curr.NextId;
                SaveHelperProgress();
            }
        }
    }

    public static void SaveHelperProgress()
    {
        // Only the last digit of each step id is saved, Friend first. All five keys must be
        // present, which SetCurrHelperStep ensures. Convert.ToUInt64 drops any leading zeros.
        string str = (currHelperStep[EHelperType.Friend] % 10).ToString() 
            + (currHelperStep[EHelperType.Chat] % 10).ToString()
            + (currHelperStep[EHelperType.Achievement] % 10).ToString()
            + (currHelperStep[EHelperType.LevelUp] % 10).ToString()
            + (currHelperStep[EHelperType.NewPlayer] % 10).ToString();
        ulong progress = Convert.ToUInt64(str);
        AppPool.GetController<SystemController>().SaveHelperProgress(progress);
    }
}
