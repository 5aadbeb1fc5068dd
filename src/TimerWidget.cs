/*
 * Dispatches Update and FixedUpdate to registered IUpdate objects in the order they were
 * registered. It persists across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 计时器组件
/// </summary>
public class TimerWidget : BaseWidget
{
    /// <summary>
    /// Keyed by WidgetID, so IDs must be unique, because Dictionary.Add throws on a duplicate key.
    /// </summary>
    private Dictionary<int,IUpdate> _updateDict = new Dictionary<int, IUpdate>();      //更新对象

    private List<int> _fixedupdateIndexs = new List<int>();
    /// <summary>
    /// Holds the dispatch order. The dictionary serves lookup.
    /// </summary>
    private List<int> _updateIndexs = new List<int>();

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public void AddUpdater(IUpdate updater)
    {
        _updateIndexs.Add(updater.WidgetID());
        _updateDict.Add(updater.WidgetID(), updater);
    }

    public void RemoveUpdater(IUpdate updater)
    {
        _updateIndexs.Remove(updater.WidgetID());
        _updateDict.Remove(updater.WidgetID());
    }


    void Update()
    {
        for (int i = 0; i < _updateIndexs.Count; i++)
        {
            _updateDict[_updateIndexs[i]].GUpdate();
        }
    }

    void FixedUpdate()
    {
        for (int i = 0; i < _updateIndexs.Count; i++)
        {
            // Fixed updates use the same registration list.
            _updateDict[_updateIndexs[i]].GFixedUpdate();
        }
    }

}
