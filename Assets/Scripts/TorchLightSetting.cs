using UnityEngine;

// a level's light settings, on its LevelRoot (the level scene handler keeps it)
public class TorchLightSetting : MonoBehaviour
{
}
