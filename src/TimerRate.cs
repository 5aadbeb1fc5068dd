/*
 * Splits a total duration into a queue of intervals. HasArrival reports each time the caller's
 * running time passes the current interval, until the whole duration has been used. Mode Linear
 * gives equal intervals; mode Exp gives intervals that halve each time.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class TimerRate
{
    private float _Rate;
    private Queue<float> _Rates;
    private float _allTimer = 0;
    private float _currentTimer;
    private float _lastTimer;
    private float _usedTimer;

    public bool Stop;
    private float Rate
    {
        get
        {
            // Once the queue is empty, the last interval keeps repeating.
            if (_Rates.Count == 0)
                return _Rate;

            return _Rates.Dequeue();
        }
    }

    public void SetRate(float allTimer, int callRepeat)
    {
        SetRate(allTimer, callRepeat, TimeRateMode.Linear);
    }

    public void SetRate(float allTimer, int callRepeat, TimeRateMode mode)
    {
        _allTimer = allTimer;
        _Rates = new Queue<float>();

        int index = 1;
        // Enqueues callRepeat + 1 intervals. Linear with a total of 3 and callRepeat 3 gives
        // [1,1,1,1]. Exp with a total of 8 and callRepeat 2 gives [4,2,1].
        for (int i = 0; i < callRepeat + 1; i++)
        {
            if (mode == TimeRateMode.Linear)
                _Rates.Enqueue(allTimer / callRepeat);
            else if (mode == TimeRateMode.Exp)
            {
                _Rates.Enqueue(allTimer / Mathf.Pow(2, index));
                index++;
            }
        }

        // Dequeues the first interval as the current one.
        _Rate = Rate;

        _usedTimer = 0;
        _lastTimer = 0;
        _currentTimer = 0;
    }

    /// <summary>
    /// timer is the caller's cumulative time. Only the change since _lastTimer is added.
    /// </summary>
    public bool HasArrival(float timer)
    {
        // After the full duration it always returns false and resets the per-interval counters.
        if (_usedTimer >= _allTimer)
        {
            _lastTimer = 0;
            _currentTimer = 0;
            return false;
        }

        _currentTimer += timer - _lastTimer;
        if (_currentTimer >= _Rate)
        {
            _Rate = Rate;
            _usedTimer += _currentTimer;
            _currentTimer = 0;
            _lastTimer = timer;
            return true;
        }
        else
        {
            _lastTimer = timer;
            return false;
        }
    }
}
