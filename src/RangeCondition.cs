/*
 * Tests whether a target lies within an angular sector or a radius around a searcher, for use when
 * finding objects.
 */
using UnityEngine;

/// <summary>
/// 范围条件
/// 用于寻找对象条件
/// </summary>
public class RangeCondition
{
    private float _angle;
    private float _radius;
    private bool _useReverse;

    public RangeCondition(float angle, float radius, bool useReverse = false)
    {
        UpdateCondition(angle, radius, useReverse);
    }

    /// <summary>
    /// 修改查找条件
    /// </summary>
    /// <param name="angle">角度(1-360)</param>
    /// <param name="radius">范围（半径）</param>
    /// <param name="useReverse">反向 默认为否</param>
    public void UpdateCondition(float angle, float radius, bool useReverse)
    {
        _angle = angle;
        _radius = radius;
        _useReverse = useReverse;
    }

    //计算两个对象范围关系是否符合寻找条件
    //search 开始寻找方 target判断方
    public bool Calculate(BaseWidget search,BaseWidget target)
    {
        if (search == null || target == null) return false;

        // Angle and radius both zero accept every target.
        if (_angle == 0 && _radius == 0) return true;
        // The radius is used only when the angle is zero. A nonzero angle checks direction alone,
        // at any distance.
        if (_angle == 0 && Vector3.Distance(search.transform.position, target.transform.position) <= _radius)
            return true;

        Vector3 towardsDirection = target.transform.position - search.transform.position;
        // Vector3.Angle returns the unsigned angle between forward and the target direction, from
        // 0 to 180.
        float angle = Vector3.Angle(search.transform.forward, towardsDirection);

        if (_useReverse)
        {
            // In reverse, with _angle 90, targets at 45 to 180 degrees from forward pass.
            if ((angle >= _angle / 2 && angle <= 180) || (angle <= 180 + _angle / 2 && angle > 180))
            {
                return true;
            }
        }
        else
        {
            // With _angle 90, targets up to 45 degrees from forward pass.
            if ((angle <= _angle / 2 && _angle > 0) || (angle >= 360 - _angle / 2 && angle <= 360))
            {
                return true;
            }
        }
        return false;
    }
}
