/*
 * Stores movement settings for subclasses: stopping distance, whether to move in fixed update, and
 * whether to detect collisions. Awake calls the overridable initilize hook, and moveHandler is an
 * empty hook that subclasses override to apply a displacement.
 */
using UnityEngine;

/// <summary>
/// 移动组件: 移动方式与碰撞检测的设置, 位移交给moveHandler
/// </summary>
public class MoveWidget : BaseWidget
{
    public float StoppingDistance = 0.1f;

    protected bool _useFixedMove;
    protected bool _detectCollisions;

    void Awake()
    {
        initilize();
    }

    protected virtual void initilize() { }

    public void UseFixedMove(bool useFixed)
    {
        _useFixedMove = useFixed;
    }

    public void DetectCollisions(bool detect)
    {
        _detectCollisions = detect;
    }

    protected virtual void moveHandler(Vector3 movement) { }
}
