using System;
using System.Collections.Generic;
using UnityEngine;

namespace StateMachine
{
    /// <summary>
    /// Component running a set of <see cref="SceneState"/>s; a state change takes effect at once.
    /// </summary>
    public class SceneMachineBehaviour : MonoBehaviour
    {
        private readonly Dictionary<Type, SceneState> _states = new Dictionary<Type, SceneState>();
        private SceneState _initialState;
        private SceneState _currentState;

        /// <summary>
        /// First step of Awake, before the states are added.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Second step of Awake: add the states and pick the initial one.
        /// </summary>
        public virtual void AddStates()
        {
        }

        /// <summary>
        /// Creates a state of type T, binds it to this machine and initializes it.
        /// </summary>
        public void AddState<T>() where T : SceneState, new()
        {
            T state = new T();
            state.Machine = this;
            _states[typeof(T)] = state;
            state.Initialize();
        }

        /// <summary>
        /// Chooses the state entered on Start.
        /// </summary>
        public void SetInitialState<T>() where T : SceneState
        {
            _initialState = _states[typeof(T)];
        }

        /// <summary>
        /// Leaves the current state and enters the state of type T at once.
        /// </summary>
        public void ChangeState<T>() where T : SceneState
        {
            SceneState next = _states[typeof(T)];
            if (_currentState != null)
            {
                _currentState.Exit();
            }

            // Set before Enter, because a state may change state again from inside Enter.
            _currentState = next;
            _currentState.Enter();
        }

        protected virtual void Awake()
        {
            Initialize();
            AddStates();
        }

        protected virtual void Start()
        {
            _currentState = _initialState;
            if (_currentState != null)
            {
                _currentState.Enter();
            }
        }

        protected virtual void Update()
        {
            if (_currentState != null)
            {
                _currentState.Update();
            }
        }

        protected virtual void FixedUpdate()
        {
            if (_currentState != null)
            {
                _currentState.FixedUpdate();
            }
        }
    }
}
