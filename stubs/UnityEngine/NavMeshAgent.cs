// Stand-in for the Unity engine's navigation agent (UnityEngine.AI.NavMeshAgent); not the real engine.
// There is no navigation mesh: the agent walks straight to its destination.
namespace UnityEngine.AI
{
    /// <summary>
    /// While enabled, walks straight to its destination at its speed, facing where it goes.
    /// Disabling it drops the destination.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        private bool _hasPath;
        private Vector3 _destination;

        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8;

        public Vector3 destination
        {
            get { return _destination; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            _destination = target;
            _hasPath = true;
            return true;
        }

        private void Update()
        {
            if (!_hasPath)
            {
                return;
            }
            Vector3 offset = _destination - transform.position;
            float step = speed * Time.deltaTime;
            if (offset.magnitude <= step)
            {
                transform.position = _destination;
                _hasPath = false;
                return;
            }
            transform.position += offset.normalized * step;
            transform.rotation = Quaternion.LookRotation(new Vector3(offset.x, 0, offset.z), Vector3.up);
        }

        private void OnDisable()
        {
            _hasPath = false;
        }
    }
}
