using StateMachine;
using UnityEngine;

/// <summary>
/// A pooled scene actor created by a <see cref="Context{TEntity,TDefine,TContext}"/> and driven by
/// its own entity state machine.
/// </summary>
public class RoleActorEntity<TDefine> : MonoBehaviour, IEntity
{
    /// <summary>
    /// The table record of this actor, given by its context.
    /// </summary>
    public TDefine ObjectData;

    /// <summary>
    /// The actor's state machine, built by its context.
    /// </summary>
    public EntityMachine InternalEntityMachine;

    /// <summary>
    /// The machine runs only while this is true.
    /// </summary>
    public bool IsEnable;

    /// <summary>
    /// Set by the context: hands this actor back to it.
    /// </summary>
    internal System.Action ReleaseToContext;

    /// <summary>
    /// Adds the actor's states and picks the initial one.
    /// </summary>
    public virtual void AddActorEntityStates()
    {
    }

    /// <summary>
    /// Called once, when the actor is first created, after ObjectData is set.
    /// </summary>
    public virtual void OnCreateDataInitialize()
    {
    }

    /// <summary>
    /// Called each time the actor is taken from the pool.
    /// </summary>
    public virtual void OnActorAcquire()
    {
    }

    /// <summary>
    /// Called each time the actor goes back to the pool.
    /// </summary>
    public virtual void OnActorRelease()
    {
    }

    /// <summary>
    /// Hands the actor back to its context, which returns it to the pool.
    /// </summary>
    public void Destroy()
    {
        if (ReleaseToContext != null)
        {
            ReleaseToContext();
        }
    }

    protected virtual void Update()
    {
        if (IsEnable && InternalEntityMachine != null)
        {
            InternalEntityMachine.OnUpdate();
        }
    }

    protected virtual void FixedUpdate()
    {
        if (IsEnable && InternalEntityMachine != null)
        {
            InternalEntityMachine.OnFixedUpdate();
        }
    }

    protected virtual void LateUpdate()
    {
        if (IsEnable && InternalEntityMachine != null)
        {
            InternalEntityMachine.OnLateUpdate();
        }
    }
}
