/*
 * Response 6010 that holds a list of notice tip items.
 */
using System.Collections.Generic;

public class NoticeTipDataResponse_6010
{
    public List<NoticeTipItemData> list;
}
