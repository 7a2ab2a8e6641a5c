// What the level scene handler (ProtoLevelSceneHandler, not in the build yet) does when a stage starts,
// on the stages of the player's scene table: offline play (Network offline), or in a death match the
// room's players spawned (Network.SpawnLocalPC) and the score board shown. It goes when the level
// scene handler comes.
using UnityEngine;

namespace TorchPlayer
{
	public class StageStart : MonoBehaviour
	{
		void Start()
		{
			if (JDConfig.Instance.IsPVP()) {
				obritia.Game.Network.Instance.SpawnLocalPC();
				if (null != DeathMatchContext.Instance)
					DeathMatchContext.Instance.Show(true);
			}
			else
				obritia.Game.Network.Instance._offlineMode = true;
		}
	}
}
