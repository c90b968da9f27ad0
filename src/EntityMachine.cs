using System;
using System.Collections.Generic;

namespace StateMachine
{
    /// <summary>
    /// State machine of one entity. A state change is recorded and takes effect at the next OnUpdate.
    /// </summary>
    public class EntityMachine
    {
        private readonly IEntity _entity;
        private readonly Dictionary<Type, EntityState> _states = new Dictionary<Type, EntityState>();
        private EntityState _initialState;
        private EntityState _currentState;
        private EntityState _pendingState;

        /// <summary>
        /// Creates a machine for the given entity.
        /// </summary>
        public EntityMachine(IEntity entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// Creates a state of type T, binds it to this machine and initializes it with the entity.
        /// </summary>
        public void AddState<T>() where T : EntityState, new()
        {
            T state = new T();
            state.Machine = this;
            _states[typeof(T)] = state;
            state.Initialize(_entity);
        }

        /// <summary>
        /// Chooses the state entered by Start.
        /// </summary>
        public void SetInitialState<T>() where T : EntityState
        {
            _initialState = _states[typeof(T)];
        }

        /// <summary>
        /// Enters the initial state at once.
        /// </summary>
        public void Start()
        {
            _currentState = _initialState;
            if (_currentState != null)
            {
                _currentState.Enter();
            }
        }

        /// <summary>
        /// Records T as the next state; the change (also into the same state) happens at the next OnUpdate.
        /// </summary>
        public void ChangeState<T>() where T : EntityState
        {
            _pendingState = _states[typeof(T)];
        }

        /// <summary>
        /// True when the current (not the pending) state is of type T.
        /// </summary>
        public bool IsCurrentState<T>() where T : EntityState
        {
            return _currentState != null && _currentState.GetType() == typeof(T);
        }

        /// <summary>
        /// Applies a pending state change, then updates the current state.
        /// </summary>
        public void OnUpdate()
        {
            if (_pendingState != null)
            {
                EntityState next = _pendingState;
                _pendingState = null;
                if (_currentState != null)
                {
                    _currentState.Exit();
                }

                _currentState = next;
                _currentState.Enter();
            }

            if (_currentState != null)
            {
                _currentState.OnUpdate();
            }
        }

        /// <summary>
        /// Forwards the physics step to the current state.
        /// </summary>
        public void OnFixedUpdate()
        {
            if (_currentState != null)
            {
                _currentState.OnFixedUpdate();
            }
        }

        /// <summary>
        /// Forwards the late update to the current state.
        /// </summary>
        public void OnLateUpdate()
        {
            if (_currentState != null)
            {
                _currentState.OnLateUpdate();
            }
        }
    }
}
