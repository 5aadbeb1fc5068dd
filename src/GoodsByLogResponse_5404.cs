/*
 * Container whose single field is a list of GoodsByLog records.
 */
using System.Collections.Generic;

public class GoodsByLogResponse_5404
{
    public List<GoodsByLog> list;
}
