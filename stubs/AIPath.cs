// Stand-in for AIPath, the path-following base class of the third-party A* Pathfinding Project
// package, with the members the zombies use. The path is the straight line from the feet to the
// target on the ground; there is no navigation graph.
using UnityEngine;

public class AIPath : MonoBehaviour
{
	public Transform target;
	public float speed = 3;
	protected Transform tr;
	protected Vector3 targetDirection;

	public virtual void Awake()
	{
		tr = transform;
	}

	public virtual void Start() { }

	protected Vector3 CalculateVelocity(Vector3 currentPosition)
	{
		targetDirection = target == null ? Vector3.zero : target.position - currentPosition;
		targetDirection.y = 0;
		return targetDirection.normalized * speed;
	}

	// Turns the yaw toward the direction.
	protected virtual void RotateTowards(Vector3 dir)
	{
		tr.eulerAngles = new Vector3(0, Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg, 0);
	}
}
