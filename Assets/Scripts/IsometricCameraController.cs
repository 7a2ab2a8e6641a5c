using UnityEngine;
using System.Collections;

// the stage's camera (on the main camera): looks down at the local PC from its angle, distance away,
// and follows it; shakes on a hit (a named shake of the iTween paths)
public class IsometricCameraController : MonoBehaviour
{
	public float distance = 20.0f;
	public float _pitch = 45.0f;		// 내려다보는 각도
	public float _yaw = 45.0f;
	public float _shakeAmount = 0.2f;

	private string _shakeName = string.Empty;
	private float _shakeEndTime = 0.0f;

	void LateUpdate()
	{
		Transform target = ObjectManager.Instance.GetLocalPC();
		if (null == target)
			return;

		Quaternion rot = Quaternion.Euler(_pitch, _yaw, 0.0f);
		// Backs off distance units against the view direction so the target stays at the screen
		// centre; pitch 45 and distance 20 put the camera about 14.1 units above it.
		Vector3 pos = target.position - distance * (rot * Vector3.forward);
		// The offset is rolled again every frame until _shakeEndTime, only along world x and y,
		// and the rotation is left as it is.
		if (Time.time < _shakeEndTime)
			pos += new Vector3(Random.Range(-_shakeAmount, _shakeAmount), Random.Range(-_shakeAmount, _shakeAmount), 0.0f);
		transform.position = pos;
		transform.rotation = rot;
	}

	// the shake of that name for duration seconds, after delay seconds
	public void ShakeCamera_iTweenPath(string shakeName, float duration, float delay)
	{
		StartCoroutine(Process_Shake(shakeName, duration, delay));
	}

	IEnumerator Process_Shake(string shakeName, float duration, float delay)
	{
		if (delay > 0.0f)
			yield return new WaitForSeconds(delay);
		_shakeName = shakeName;
		// A later shake replaces the end time, even when it ends sooner than the one already
		// running.
		_shakeEndTime = Time.time + duration;
	}
}
