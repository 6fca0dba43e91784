/*
 * Runs delayed and repeating callbacks against Unity's game time, polled by whoever calls Update.
 * Timers are kept in a list and compared with Time.time; one-shot entries are dropped before their
 * callback runs, so a callback can schedule itself again. AddTimer ignores an entry identical in
 * callback, time and loop flag.
 */
using UnityEngine;
using System.Collections.Generic;
public class FightUpdater
{
    public delegate void OnScheduler();
    private class TimeScheduler
    {
        public uint ID;
        public float RealTime;
        public float Time;
        public bool IsLoop;
        public OnScheduler Callback;
    }
    private List<TimeScheduler> _timeSchedulers;
    private uint _curFrame;
    private uint _curAllotID;

    public FightUpdater()
    {
        _curFrame = 0;
        _curAllotID = 0;
        _timeSchedulers = new List<TimeScheduler>();
    }

    ~FightUpdater()
    {
        _timeSchedulers.Clear();
        _timeSchedulers = null;
    }

    public void Update()
    {
        _curFrame++;
        UpdateTimeScheduler();
    }

    private void UpdateTimeScheduler()
    {
        // Walking backwards lets RemoveAt on the current index leave the entries still to be
        // visited in place.
        for (int i = _timeSchedulers.Count - 1; i >= 0; i--)
        {
            // A callback may have removed other timers, leaving i past the end of the list.
            if (i >= _timeSchedulers.Count)
                continue;
            TimeScheduler sch = _timeSchedulers[i];
            if (sch.RealTime <= Time.time)
            {
                if (!sch.IsLoop)
                {
                    _timeSchedulers.RemoveAt(i);
                    sch.Callback();
                    continue;
                }
                else
                {
                    // A repeating timer moves forward one period per poll, so late frames catch up
                    // gradually; e.g. period 1, due at 5 and polled at 5.3, next falls due at 6.
                    sch.RealTime += sch.Time;
                    sch.Callback();
                }
            }
        }
    }

    public  void AddTimer(float time, bool loop, OnScheduler callback)
    {
        if (IsAddTimer(time, loop, callback))
            return;

        _curAllotID++;

        TimeScheduler ts = new TimeScheduler()
        {
            ID = _curAllotID,
            Time = time,
            RealTime = time + Time.time,
            IsLoop = loop,
            Callback = callback
        };

        _timeSchedulers.Add(ts);
    }

    public bool IsAddTimer(float time, bool loop, OnScheduler callback)
    {
        for (int i = 0; i < _timeSchedulers.Count; i++)
        {
            TimeScheduler obj = _timeSchedulers[i];
            // Delegates compare equal when they share target and method, so the same instance
            // method of one object matches even as a fresh delegate.
            if(obj.Callback == callback)
            {
                if(time == obj.Time && loop == obj.IsLoop )
                    return true;
            }
        }

        return false;
    }

    public void RemoveTimer(OnScheduler callback)
    {
        if (callback == null)
            return;

        for (int i = 0; i < _timeSchedulers.Count; i++)
        {
            TimeScheduler obj = _timeSchedulers[i];
            if (obj.Callback == callback)
            {
                // Only the first match is removed; a second timer for the same callback with
                // another time stays scheduled.
                _timeSchedulers.RemoveAt(i);
                break;
            }
        }
    }
}
