using UnityEngine;

namespace StateMachine
{
    /// <summary>
    /// One state of an <see cref="EntityMachine"/>.
    /// </summary>
    public class EntityState
    {
        /// <summary>
        /// The machine that owns this state; set before Initialize.
        /// </summary>
        public EntityMachine Machine;

        /// <summary>
        /// Called once when the state is added, with the entity the machine drives.
        /// </summary>
        public virtual void Initialize(IEntity entity)
        {
        }

        /// <summary>
        /// Called when the machine enters this state.
        /// </summary>
        public virtual void Enter()
        {
        }

        /// <summary>
        /// Called when the machine leaves this state.
        /// </summary>
        public virtual void Exit()
        {
        }

        /// <summary>
        /// Called every frame while this state is current.
        /// </summary>
        public virtual void OnUpdate()
        {
        }

        /// <summary>
        /// Called every physics step while this state is current.
        /// </summary>
        public virtual void OnFixedUpdate()
        {
        }

        /// <summary>
        /// Called after every frame's updates while this state is current.
        /// </summary>
        public virtual void OnLateUpdate()
        {
        }

        /// <summary>
        /// Returns the component T of the object, adding it when missing.
        /// </summary>
        protected T GetAct<T>(GameObject go) where T : Component
        {
            T act = go.GetComponent<T>();
            if (act == null)
            {
                act = go.AddComponent<T>();
            }

            return act;
        }
    }
}
