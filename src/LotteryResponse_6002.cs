/*
 * Response with one max entry and a list of entries.
 */
using System.Collections.Generic;

public class LotteryResponse_6002
{
    public LotteryResponse_6002_C max;
    public List<LotteryResponse_6002_C> list;
}
