/*
 * Container whose single field is a list of Goods records.
 */
using System.Collections.Generic;

public class GoodsResponse_5401
{
    public List<Goods> list;
}
