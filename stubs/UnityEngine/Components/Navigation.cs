// Stand-in for Unity's NavMeshAgent and NavMeshObstacle (plain: no navigation mesh; the agent walks a straight line to its destination).
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance;
		public int avoidancePriority = 50;
		public bool isStopped, updateRotation = true, hasPath, pathPending;		// pending from SetDestination to the next Update, as the path is computed
		public Vector3 velocity;
		Vector3 dest;

		public Vector3 destination { get => dest; set => SetDestination(value); }
		public float remainingDistance => hasPath ? Vector3.Distance(transform.position, dest) : 0f;
		public bool SetDestination(Vector3 target) { dest = target; hasPath = pathPending = true; return true; }
		public void ResetPath() { hasPath = false; velocity = Vector3.zero; }
		public bool Warp(Vector3 p) { transform.position = p; ResetPath(); return true; }
		void OnDisable() => ResetPath();

		void Update()
		{
			velocity = Vector3.zero;
			pathPending = false;
			if (!hasPath || isStopped) return;
			Vector3 d = dest - transform.position;
			float dist = d.magnitude;
			if (dist <= stoppingDistance || dist < 0.0001f) return;
			Vector3 dir = d / dist;
			transform.position += dir * Mathf.Min(speed * Time.deltaTime, dist - stoppingDistance);
			velocity = dir * speed;
			if (updateRotation && (dir.x != 0f || dir.z != 0f)) transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.z));
		}
	}

	public class NavMeshObstacle : Behaviour { }
}
