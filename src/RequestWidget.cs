/*
 * Defines the path-request contract and an abstract component that implements it with no-op
 * request methods for subclasses to override. Awake caches the transform, runs the subclass
 * initilize hook, and only then marks the widget initialized. The only built-in logic is the
 * distance check against IgnoreDistance.
 */
using UnityEngine;

public interface INavRequestWidget
{
    void SetAgent(IPathRequestAgent agent);

    bool NeedIgnoreDistance(Vector3 target);

    bool IsOpen(Vector3 moveToTarget);

    void RequestPath(Vector3 moveToTarget);
    void RequestPath(GameObject moveToGameObject);

    void CancelRequest();
}

/// <summary>
/// control move path.
/// </summary>
[AddComponentMenu("Game/Component/Player/RequestRoad Widget")]
public abstract class RequestWidget : BaseWidget, INavRequestWidget
{

    protected bool _bInitialized;

    protected bool _doRequest;

    protected IPathRequestAgent _agent;

    protected Transform _transform;

    public float IgnoreDistance = 0.5f;

    protected RequestWidget()
    {
        
    }

    private void Awake()
    {
        _transform = transform;
        
        // Subclasses configure themselves here, after _transform is cached and before
        // _bInitialized becomes true.
        initilize();

        _bInitialized = true;
    }

    protected virtual void initilize() { }

    public void SetAgent(IPathRequestAgent agent)
    {
        _agent = agent;
    }

    public bool NeedIgnoreDistance(Vector3 target)
    {
        // The comparison is inclusive: with the default 0.5, a target exactly 0.5 away returns
        // true.
        if (Vector3.Distance(target, _transform.position) <= IgnoreDistance)
        {
            return true;
        }
        return false;
    }

    public virtual bool IsOpen(Vector3 moveToTarget)
    {
        return true;
    }

    public virtual void RequestPath(Vector3 moveToTarget) { }
    public virtual void RequestPath(GameObject moveToGameObject) { }
    public virtual void CancelRequest() { }

    /// <summary>
    /// Reads _doRequest, which only subclasses set.
    /// </summary>
    public virtual bool HasActiveRequest()
    {
        return _doRequest;
    }
}
