// Stand-in for the game engine's (Unity's) navigation: an agent walks straight to its destination at its speed.
using System;

namespace UnityEngine.AI
{
    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasPath;
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        public bool updateRotation = true;
        public Vector3 destination
        {
            get { return hasPath ? target : transform.position; }
            set { target = value; hasPath = true; }
        }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; } }
        public void Stop() { isStopped = true; }
        /// <summary>The straight path from the agent to the target.</summary>
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.corners = new[] { transform.position, targetPosition };
            return true;
        }

        void Update()
        {
            if (!hasPath || isStopped) return;
            Vector3 d = target - transform.position;
            d.y = 0;
            float dist = d.magnitude;
            // Whole steps until inside the stopping distance, so that it ends within it (as in the engine).
            if (dist < Math.Max(stoppingDistance, 0.01f)) return;
            float step = Math.Min(speed * Time.deltaTime, dist);
            transform.position += d / dist * Math.Max(step, 0f);
            if (updateRotation) transform.rotation = Quaternion.LookRotation(d);
        }
    }
}
