/*
 * Receives every lifecycle call of a logic system entity and passes each one straight to the base
 * implementation, with no states, setup, per-frame work or teardown of its own.
 */
using UnityEngine;

public class BrawlModeSystem : LogicSystemEntity
{
    public override void AddSystemStates()
    {
        base.AddSystemStates();
    }

    public override void Initialize(IEntity entity = null)
    {
        base.Initialize(entity);
    }

    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void OnLateUpdate()
    {
        base.OnLateUpdate();
    }

    public override void UnInitialize()
    {
        base.UnInitialize();
    }
}
