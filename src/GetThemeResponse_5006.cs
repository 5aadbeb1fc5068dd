/*
 * Container whose single field is a list of integer point values.
 */
using System.Collections.Generic;

public class GetThemeResponse_5006
{
    public List<int> point;
}
