using UnityEngine;

// the prefabs and materials every stage uses (the weapons' elemental effects, the x-ray material of a
// character behind a wall): the prefab TorchGlobalPrefabs, made once and kept across scenes
public class TorchGlobalPrefabs : MonoBehaviour
{
	private const string PREFAB_NAME = "TorchGlobalPrefabs";

	private static TorchGlobalPrefabs _instance = null;
	public static TorchGlobalPrefabs Instance
	{
		get {
			// Lookup order is the cached field, then an instance already in the scene, then a new
			// copy of the Resources prefab. It gives null only when that prefab cannot be loaded.
			if (null == _instance) {
				_instance = FindObjectOfType(typeof(TorchGlobalPrefabs)) as TorchGlobalPrefabs;
				if (null == _instance) {
					GameObject prefab = Resources.Load(PREFAB_NAME) as GameObject;
					if (null == prefab) {
						TorchLogger.LogError("[TorchGlobalPrefabs] cannot load " + PREFAB_NAME);
						return null;
					}
					GameObject go = Instantiate(prefab) as GameObject;
					_instance = go.GetComponent<TorchGlobalPrefabs>();
				}
			}
			return _instance;
		}
	}

	public Material _xRayMat;

	// 무기 속성 이펙트: 검(암살자, 소서리스), 활(궁수), 클로(버서커)
	public Transform _swordElemental_Fire;
	public Transform _swordElemental_Fire_ScaleUp;
	public Transform _swordElemental_Ice;
	public Transform _swordElemental_Ice_ScaleUp;
	public Transform _swordElemental_Poison;
	public Transform _swordElemental_Poison_ScaleUp;
	public Transform _bowElemental_Fire;
	public Transform _bowElemental_Fire_ScaleUp;
	public Transform _bowElemental_Ice;
	public Transform _bowElemental_Ice_ScaleUp;
	public Transform _bowElemental_Poison;
	public Transform _bowElemental_Poison_ScaleUp;
	public Transform _clawElemental_Fire;
	public Transform _clawElemental_Fire_ScaleUp;
	public Transform _clawElemental_Ice;
	public Transform _clawElemental_Ice_ScaleUp;
	public Transform _clawElemental_Poison;
	public Transform _clawElemental_Poison_ScaleUp;

	void Awake()
	{
		// This runs during Instantiate, so _instance is already set when the getter's GetComponent
		// runs. DontDestroyOnLoad keeps the same object, and its prefab references, across scene
		// loads.
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
