/*
 * Wraps the arguments of an event dispatch, turning a null array into an empty one. GetData
 * returns default(T) for an out-of-range index or a null value. Otherwise it casts when the value
 * is already a T, uses Enum.ToObject when T is an enum, and falls back to Convert.ChangeType.
 */
using System;

/// <summary>
/// 事件参数: 派发时传入的参数
/// </summary>
public class TriggerEventArgs
{
    private object[] _args;

    public TriggerEventArgs(params object[] args)
    {
        _args = args ?? new object[0];
    }

    /// <summary>
    /// 单个参数时为该参数, 多个参数时为参数数组, 无参数时为null
    /// </summary>
    public object Data
    {
        get
        {
            if (_args.Length == 0)
                return null;
            if (_args.Length == 1)
                return _args[0];
            return _args;
        }
    }

    public T GetData<T>()
    {
        return GetData<T>(0);
    }

    public T GetData<T>(int index)
    {
        if (index < 0 || index >= _args.Length || _args[index] == null)
            return default(T);

        object val = _args[index];
        if (val is T)
            return (T)val;
        if (typeof(T).IsEnum)
            return (T)Enum.ToObject(typeof(T), val);
        return (T)Convert.ChangeType(val, typeof(T));
    }
}
