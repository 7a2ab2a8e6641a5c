using UnityEngine;

// tells its listeners about the colliders of other objects that overlap this object's trigger collider
// (a projectile's hit box), each frame they do (Unity's OnTriggerEnter and OnTriggerStay); the listener
// decides whether a collider it has seen counts again
public class TriggerDetector : MonoBehaviour
{
	public delegate void OnCollisionTrigger(Collider other);
	public event OnCollisionTrigger EvtCollisionTrigger;

	// after the frame's moves
	void LateUpdate()
	{
		Collider mine = collider;
		// a disabled collider reports nothing.
		if (null == mine || !mine.enabled)
			return;

		Bounds bounds = mine.bounds;
		// the sphere only gathers candidates; the box test below decides.
		float radius = Mathf.Max(bounds.extents.x, Mathf.Max(bounds.extents.y, bounds.extents.z));
		foreach (Collider other in Physics.OverlapSphere(bounds.center, radius)) {
			// colliders under this object's own root are never reported.
			if (other.transform.root == transform.root)
				continue;
			Bounds theirs = other.bounds;
			// world-space bounding boxes are compared, not exact shapes.
			if (theirs.min.x > bounds.max.x || theirs.max.x < bounds.min.x || theirs.min.y > bounds.max.y || theirs.max.y < bounds.min.y ||
				theirs.min.z > bounds.max.z || theirs.max.z < bounds.min.z)
				continue;
			// a collider seen here can also be reported by Unity's own OnTriggerStay in the same
			// frame.
			OnTriggerStay(other);
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (null != EvtCollisionTrigger)
			EvtCollisionTrigger(other);
	}
}
