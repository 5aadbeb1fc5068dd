/*
 * Response 6005 that holds a list of theme activity items.
 */
using System.Collections.Generic;

public class ThemeActivityDataResponse_6005
{
    public List<ThemeActivityItemData> list;
}
