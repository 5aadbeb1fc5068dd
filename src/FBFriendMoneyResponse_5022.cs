/*
 * Reply to 5022; FBFriendDataPool.UpdateFrinedMoneyList merges its list.
 */
using System.Collections.Generic;

public class FBFriendMoneyResponse_5022
{
    public List<FBFriendMoneyData> list;
}
