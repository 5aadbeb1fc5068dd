/*
 * Keeps the Facebook friend list that FacebookHelper sets, and a uid-to-gold map filled from 5022
 * replies. GetFriendIds picks the ids of friends who play, and GetFriendMoney looks up their gold.
 */
using System.Collections.Generic;

/// <summary>
/// The Facebook friend list (filled by FacebookHelper) and the game money of the friends who play (5022).
/// </summary>
public static class FBFriendDataPool
{
    public static List<FBFriendData> FriendDataList = null;
    public static int LaseRequestFBInfoTime = 0;
    public static int LaseRequestMoneyTime = 0;

    private static Dictionary<string, ulong> _friendMoney = new Dictionary<string, ulong>();

    public static string[] GetFriendIds()
    {
        List<string> ids = new List<string>();
        // FriendDataList is null until a friend list arrives; the result is then an empty array.
        if (FriendDataList != null)
        {
            foreach (FBFriendData data in FriendDataList)
            {
                if (data.isAppFriend)
                {
                    ids.Add(data.id);
                }
            }
        }
        return ids.ToArray();
    }

    public static void UpdateFrinedMoneyList(List<FBFriendMoneyData> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (FBFriendMoneyData data in list)
        {
            // A later value replaces an earlier one for the same uid, and entries are never
            // removed.
            _friendMoney[data.uid] = data.gold;
        }
    }

    public static ulong GetFriendMoney(string id)
    {
        ulong money;
        // A null or unknown id gives 0, the same as a friend who has no gold.
        if (id != null && _friendMoney.TryGetValue(id, out money))
        {
            return money;
        }
        return 0;
    }
}
