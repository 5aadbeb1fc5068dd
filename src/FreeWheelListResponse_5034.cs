/*
 * Container whose single field is a list of FreeWheelData records.
 */
using System.Collections.Generic;

public class FreeWheelListResponse_5034
{
    public List<FreeWheelData> list;
}
