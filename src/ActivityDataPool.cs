/*
 * Holds the most recently received activity array for other code to read.
 */
using UnityEngine;

public static class ActivityDataPool {
    public static Activity[] activityList { get; private set; }
    public static void UpdateActivityList(Activity[] list){
        activityList = list;
    }
}
