/*
 * Response holding a total and a list of count-and-prize rows.
 */
using System.Collections.Generic;

public class WheelDiamondResponse_5030
{
    public int total;
    public List<WheelDiamondItemData> list;
}
