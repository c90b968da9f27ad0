using UnityEngine.SceneManagement;

namespace StateMachine
{
    /// <summary>
    /// One state of a <see cref="SceneMachineBehaviour"/>; entering it loads its scene.
    /// </summary>
    public class SceneState
    {
        /// <summary>
        /// Name of the scene this state loads on Enter.
        /// </summary>
        public virtual string SceneName { get; protected set; }

        /// <summary>
        /// The machine that owns this state.
        /// </summary>
        public SceneMachineBehaviour Machine;

        /// <summary>
        /// Called once when the state is added to its machine.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Loads the state's scene unless it is already the active one.
        /// </summary>
        public virtual void Enter()
        {
            if (SceneManager.GetActiveScene().name != SceneName)
            {
                SceneManager.LoadScene(SceneName);
            }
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
        public virtual void Update()
        {
        }

        /// <summary>
        /// Called every physics step while this state is current.
        /// </summary>
        public virtual void FixedUpdate()
        {
        }
    }
}
