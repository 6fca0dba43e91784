using System;
using System.Collections.Generic;

// The game-wide timer list, which also runs its updators each Update; Main ticks it every frame.
public class Scheduler : FightUpdater
{
    public static readonly Scheduler Instance = new Scheduler();

    private List<Action> _updators = new List<Action>();

    public new void Update()
    {
        base.Update();
        // A copy, so an updator may add or remove updators.
        foreach (var updator in _updators.ToArray())
        {
            updator();
        }
    }

    public void AddUpdator(Action updator)
    {
        _updators.Add(updator);
    }

    public void RemoveUpdator(Action updator)
    {
        _updators.Remove(updator);
    }
}
