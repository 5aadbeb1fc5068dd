using UnityEngine;

/// <summary>
/// 移动组件: 朝目标点移动, 每步以位移量调用moveHandler
/// </summary>
public class MoveWidget : BaseWidget
{
    public float Speed = 1f;
    public float StoppingDistance = 0.1f;

    protected bool _useFixedMove;
    protected bool _detectCollisions;
    protected bool _isMoving;
    protected Vector3 _target;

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

    public void MoveTo(Vector3 target)
    {
        _target = target;
        _isMoving = true;
    }

    public bool IsMoving
    {
        get { return _isMoving; }
    }

    void Update()
    {
        if (!_useFixedMove) step(Time.deltaTime);
    }

    void FixedUpdate()
    {
        if (_useFixedMove) step(Time.fixedDeltaTime);
    }

    void step(float deltaTime)
    {
        if (!_isMoving) return;
        Vector3 offset = _target - transform.position;
        float distance = offset.magnitude;
        if (distance <= StoppingDistance)
        {
            _isMoving = false;
            return;
        }
        moveHandler(offset.normalized * Mathf.Min(Speed * deltaTime, distance));
    }

    protected virtual void moveHandler(Vector3 movement) { }
}
