// Plain stand-in for the engine's navigation agent, not a navigation mesh: each frame the agent
// walks straight toward its destination at its speed and faces where it walks.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120, acceleration = 8, radius = 0.5f;
        bool hasDestination;
        Vector3 target;

        public Vector3 destination
        {
            get => hasDestination ? target : transform.position;
            set { target = value; hasDestination = true; }
        }

        internal void Move()
        {
            float step = speed * Time.deltaTime;
            Vector3 way = destination - transform.position;
            if (step <= 0 || way.magnitude == 0) return;
            transform.LookAt(new Vector3(target.x, transform.position.y, target.z));
            transform.position = way.magnitude <= step ? target : transform.position + way.normalized * step;
        }
    }
}
