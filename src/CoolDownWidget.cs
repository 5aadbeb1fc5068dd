/*
 * Runs a one-shot cooldown measured in real time, so Time.timeScale does not affect it. The agent
 * is notified once when the interval is reached. Call SetAgent before Begin, because the agent is
 * used without a null check.
 */
using UnityEngine;

public interface ICoolDownWidget
{
    void SetAgent(ICoolDownAgent agent);
    void Begin(float interval);
    void Stop();
    void Pause();
    void Resume();
}

public interface ICoolDownAgent
{
    void TimerUpdate(float timer);
}

/// <summary>
/// 冷却组件
/// </summary>
public class CoolDownWidget : BaseWidget, ICoolDownWidget
{
    private float _lastTime = 0;
    private float _nowTime;
    private float _usedTime = 0;
    private float _interval = 0;

    /// <summary>
    /// Starts true, so Update does nothing until Begin is called.
    /// </summary>
    private bool _bComplete = true;
    
    private bool _bPause;

    private ICoolDownAgent _agent;

    public void SetAgent(ICoolDownAgent agent)
    {
        _agent = agent;
    }

    public void Begin(float interval)
    {
        _usedTime = 0;
        _interval = interval;
        _lastTime = Time.realtimeSinceStartup;
        _bComplete = false;
    }

    public void Stop()
    {
        _bComplete = true;
        _usedTime = 0;
    }

    public void Pause()
    {
        _bPause = true;
    }

    public void Resume()
    {
        _bPause = false;
    }

    void Start()
    {
        _lastTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        if (_bPause)
        {
            // Moving _lastTime forward on every paused frame keeps paused time out of _usedTime.
            _lastTime = Time.realtimeSinceStartup;
            return;
        }
        if (_bComplete) return;

        _nowTime = Time.realtimeSinceStartup;
        _usedTime += _nowTime - _lastTime;
        if (_usedTime >= _interval)
        {
            // The agent receives the overshot total, for example 2.03 with an interval of 2, not
            // the interval itself.
            _agent.TimerUpdate(_usedTime);
            Stop();
        }
        _lastTime = Time.realtimeSinceStartup;
    }

    
}
