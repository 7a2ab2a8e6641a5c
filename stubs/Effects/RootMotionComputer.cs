// Stand-in for the asset store's RootMotionComputer (moves a character by its animation's root bone):
// it holds its settings (the pelvis bone, what it computes, whether it applies the motion or is run
// by its owner); no motion is computed.
using UnityEngine;

public enum RootMotionComputationMode
{
	ZTranslation,
	XZTranslation,
}

public class RootMotionComputer : MonoBehaviour
{
	public Transform pelvis;
	public RootMotionComputationMode computationMode = RootMotionComputationMode.ZTranslation;
	public bool applyMotion = true;
	public bool isManagedExternally = false;

	public void Initialize()
	{
	}
}
