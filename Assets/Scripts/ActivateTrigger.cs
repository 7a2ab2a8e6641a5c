using UnityEngine;

// a stage trigger on an area (a spawn area): it fires when the local PC comes within _radius of it
public class ActivateTrigger : TorchTrigger
{
	public float _radius = 5.0f;

	void Update()
	{
		if (!isPrevTriggered())
			return;

		Transform pc = ObjectManager.Instance.GetLocalPC();
		if (null != pc) {
			Vector3 dist = pc.position - transform.position;
			// Height is ignored. The distance is compared squared to avoid a square root.
			dist.y = 0.0f;
			if (dist.sqrMagnitude <= _radius * _radius)
				_triggered = true;
		}

		// Runs every frame once the previous trigger has fired, whether or not this one has.
		triggerActions();
	}
}
