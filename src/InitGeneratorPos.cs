/*
 * A state whose Enter only runs the base EntityState entry and adds no behaviour of its own.
 */
using UnityEngine;

public class InitGeneratorPos : StateMachine.EntityState
{
    public override void Enter()
    {
        base.Enter();
    }
}
