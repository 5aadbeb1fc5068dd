/*
 * Container whose single field is a list of GoodsType records.
 */
using System.Collections.Generic;

public class GoodsBusinesssByLogResponse_5405
{
    public List<GoodsType> list;
}
