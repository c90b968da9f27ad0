using StateMachine;

/// <summary>
/// A game system that is not a scene object, driven by its own entity state machine.
/// </summary>
public class LogicSystemEntity : IEntity
{
    /// <summary>
    /// The system's state machine, built by Initialize.
    /// </summary>
    public EntityMachine InternalEntityMachine;

    /// <summary>
    /// The machine is updated only while this is true.
    /// </summary>
    public bool IsEnable;

    /// <summary>
    /// Adds the system's states and picks the initial one.
    /// </summary>
    public virtual void AddSystemStates()
    {
    }

    /// <summary>
    /// Builds the machine, adds the states and enters the initial state.
    /// </summary>
    public virtual void Initialize(IEntity entity = null)
    {
        InternalEntityMachine = new EntityMachine(this);
        AddSystemStates();
        InternalEntityMachine.Start();
    }

    /// <summary>
    /// Stops driving the machine.
    /// </summary>
    public virtual void UnInitialize()
    {
        IsEnable = false;
    }

    /// <summary>
    /// Updates the machine while enabled.
    /// </summary>
    public virtual void OnUpdate()
    {
        if (IsEnable && InternalEntityMachine != null)
        {
            InternalEntityMachine.OnUpdate();
        }
    }

    /// <summary>
    /// Forwards the physics step to the machine while enabled.
    /// </summary>
    public virtual void OnFixedUpdate()
    {
        if (IsEnable && InternalEntityMachine != null)
        {
            InternalEntityMachine.OnFixedUpdate();
        }
    }

    /// <summary>
    /// Forwards the late update to the machine while enabled.
    /// </summary>
    public virtual void OnLateUpdate()
    {
        if (IsEnable && InternalEntityMachine != null)
        {
            InternalEntityMachine.OnLateUpdate();
        }
    }
}
