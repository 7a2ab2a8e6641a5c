/*
 * Keeps one spinner object alive across scene loads and spins its child picture while it is shown.
 * Instance finds or creates the object, Awake builds the hidden child, ShowSpinner shows or hides
 * it, and Update turns it.
 */
using UnityEngine;

// the spinner shown in front of everything while the game waits for a server (login, save, purchase)
public class TorchSpinner : MonoBehaviour
{
	private const float TURN_PER_SECOND = 360.0f;

	private static TorchSpinner _instance = null;
	public static TorchSpinner Instance { // singleton
		// A spinner object is created only when none is in the scene; AddComponent runs its Awake,
		// which registers it.
		get { if (_instance == null) {
			_instance = FindObjectOfType(typeof(TorchSpinner)) as TorchSpinner;

			if (_instance == null) {
				GameObject container = new GameObject("TorchSpinner");
				_instance = container.AddComponent<TorchSpinner>();
			}
		}
		return _instance; }
	}

	private GameObject _spinner = null;		// 도는 그림

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);

		_spinner = new GameObject("img_spinner");
		_spinner.transform.parent = transform;
		_spinner.AddComponent<UIButton>();
		_spinner.SetActiveRecursively(false);
	}

	void OnDestroy()
	{
		// Once cleared, the next Instance call finds or creates a new spinner.
		if (this == _instance)
			_instance = null;
	}

	public void ShowSpinner(bool isShow = true)
	{
		// Returning early also keeps a repeated show from resetting the rotation.
		if (_spinner.active == isShow)
			return;
		_spinner.transform.localRotation = Quaternion.identity;
		_spinner.SetActiveRecursively(isShow);
	}

	void Update()
	{
		// Scaling by Time.deltaTime keeps one turn a second at any frame rate: at 30 frames each
		// frame turns 12 degrees.
		if (_spinner.active)
			_spinner.transform.Rotate(Vector3.forward, -TURN_PER_SECOND * Time.deltaTime);
	}
}
