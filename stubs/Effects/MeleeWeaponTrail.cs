// Stand-in for the asset store's MeleeWeaponTrail (the trail a weapon draws as it swings): it holds
// its settings and whether it is in use and emitting; nothing is drawn.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
	[SerializeField]
	private bool _emit = true;
	[SerializeField]
	private bool _use = true;

	public float _emitTime = 0.0f;
	public float _lifeTime = 1.0f;
	public Material _material;
	public Color[] _colors = new Color[0];
	public float[] _sizes = new float[0];

	public bool Emit
	{
		get { return _emit; }
		set { _emit = value; }
	}

	public bool Use
	{
		get { return _use; }
		set { _use = value; }
	}

	// makes the trail ready to draw (its points cleared)
	public void Initialize()
	{
	}
}
