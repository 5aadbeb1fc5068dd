/*
 * Holds the player's session state: names and ids, counters, a level and four flags. The setters
 * for Level, isHeap, isEmail and isAchievement act only when the value changes, and then dispatch
 * AppPool events or open UI, so screens listen for events instead of polling these fields.
 */
using UnityEngine;

public class GameData
{
    public string UserName;
    public string RoleName;
    public int RoleId;
    /// <summary>
    /// -1 means never set. The Level setter uses it to store the first value without showing
    /// level-up effects.
    /// </summary>
    private int _level = -1;
    private bool _isHeap;
    private bool _isEmail;
    private bool _isAchievement;

    public int Free;
    public int OpenPoint;
    public float ExpPercent;
    public bool isTestStatus;//测试版状态
    public bool isOpenStatus;//公开版状态

    public int Level
    {
        // Clamped, so the unset -1 reads as 1 and anything above 9999 reads as 9999.
        get { return Mathf.Clamp(_level, 1, 9999); }
        set
        {
            if (_level != value)
            {
                // Example: the first set from -1 to 5 skips this block and only stores 5. A later
                // set to 6 opens LevelUp, dispatches the level event and shows help 11. A later
                // set to 1 stores it with no effects.
                if (_level != -1)
                {
                    _level = value;
                    if (_level > 1)
                    {
                        //升级
                        UIFrameUtil.Active(FrameID.LevelUp, null);
                        AppPool.Dispatch("Event_RoleLevel_Change");
                        if (_level == 6) //成就功能达到6级
                        {
                            AppPool.GetController<SystemController>().ShowHelp(11);
                        }
                    }
                }
                _level = value;
            }
        }
    }

    public bool isHeap
    {
        get { return _isHeap; }
        set
        {
            if (_isHeap != value)
            {
                _isHeap = value;
                // Only this flag passes its new value with the event; isEmail and isAchievement
                // dispatch without arguments.
                AppPool.Dispatch("Event_PiggyState_Change", _isHeap);
            }
        }
    }

    public bool isEmail
    {
        get { return _isEmail; }
        set
        {
            if (_isEmail != value)
            {
                _isEmail = value;
                AppPool.Dispatch("Event_EmailState_Change");
            }
        }
    }

    public bool isAchievement
    {
        get { return _isAchievement; }
        set
        {
            if (_isAchievement != value)
            {
                _isAchievement = value;
                AppPool.Dispatch("Event_AchievementState_Change");
            }
        }
    }
}
