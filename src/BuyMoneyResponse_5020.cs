/*
 * Reply to 5020: the list of pack entries plus one activity block.
 */
using System.Collections.Generic;

public class BuyMoneyResponse_5020
{
    public List<BuyMoneyItemData> list;
    public BuyMoneyActivity activity;
}
