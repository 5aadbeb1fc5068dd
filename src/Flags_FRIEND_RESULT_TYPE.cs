/// <summary>
/// Lists friend request result codes as consecutive integers 0 to 17, with BEGIN and END sentinels
/// bounding the range.
/// </summary>
public enum Flags_FRIEND_RESULT_TYPE
{
    /// <summary>
    /// Shares 0 with SUCC, so success also marks the range start.
    /// </summary>
    MSG_FRIEND_RESULT_TYPE_BEGIN = 0,
    MSG_FRIEND_RESULT_TYPE_SUCC = 0,
    MSG_FRIEND_RESULT_TYPE_FAIL = 1,
    MSG_FRIEND_RESULT_TYPE_NOT_EXIST = 2,
    MSG_FRIEND_RESULT_TYPE_NOT_FRIEND = 3,
    MSG_FRIEND_RESULT_TYPE_OLD_FRIEND = 4,
    MSG_FRIEND_RESULT_TYPE_OFF_LINE = 5,
    MSG_FRIEND_RESULT_TYPE_NOT_EXIST_OR_OFFLINE = 6,
    MSG_FRIEND_RESULT_TYPE_AT_THE_LIMIT = 7,
    MSG_FRIEND_RESULT_TYPE_EXIST_REQUESTER = 8,
    MSG_FRIEND_RESULT_TYPE_NOT_REQUESTER = 9,
    MSG_FRIEND_RESULT_TYPE_EMPTY_LIST = 10,
    MSG_FRIEND_RESULT_TYPE_START_SENDING = 11,
    MSG_FRIEND_RESULT_TYPE_SENDING = 12,
    MSG_FRIEND_RESULT_TYPE_LAST_PACKAGE = 13,
    MSG_FRIEND_RESULT_TYPE_NO_SUITABLE = 14,
    MSG_FRIEND_RESULT_TYPE_NOT_SELF = 15,
    MSG_FRIEND_RESULT_TYPE_GIFT_GOT = 16,
    MSG_FRIEND_RESULT_TYPE_NO_GIFT = 17,
    /// <summary>
    /// One past the last code: valid values satisfy BEGIN &lt;= v &lt; END, so new codes go before
    /// it.
    /// </summary>
    MSG_FRIEND_RESULT_TYPE_END = 18
}
