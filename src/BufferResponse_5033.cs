/*
 * Reply to 5033: a list of BufferData entries.
 */
using System.Collections.Generic;

public class BufferResponse_5033
{
    public List<BufferData> list;
}
