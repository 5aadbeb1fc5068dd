/*
 * Response payload holding the list of Activity entries under data.
 */
using System.Collections.Generic;

public class ActivityListResponse_5051
{
    public List<Activity> data;
}
