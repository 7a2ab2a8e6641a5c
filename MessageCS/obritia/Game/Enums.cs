/**
 * 룸의 타입
 */
namespace obritia.Game
{
	/// <summary>
	/// [사용중]
	/// 게임에서 사용하는 방의 타입
	/// </summary>
	public enum RoomType
	{
		Normal = 0,
		Tower = 1,
		/// <summary>
		/// TOWER and Tower are both 1, just as RT_Deathmatch2 is DeathMatch (2).
		/// </summary>
		TOWER = 1,			// UnlimitedTowerMenuController
		DeathMatch = 2,

		TimeAttack_Single = 3,
		TimeAttack_Network = 4,

		BossRaid = 5,

		DeathMatch_Juggernaut = 6,

		RT_Deathmatch2 = DeathMatch,	// RoomListMenuController 의 방 목록
	}
	/// <summary>
	/// 밴된 플레이어의 이유
	/// </summary>
	public enum BanPlayerReason
	{
		BPR_NO_MOVE,					// 플레이어가 움직이지 않아
		BPR_CHANGE_MATCHING_GROUP,		// 매칭 구간 이동.
		/// <summary>
		/// Several names share 0 and 1, so two of them can't be case labels in one switch, and
		/// ToString may give any of the names.
		/// </summary>
		Hacking = 0,
		Abuse = 1,
		DrawEscape = 0,
		LowWin = 1,
		BPR_DisconnectPlayer = BPR_NO_MOVE,		// 30초 동안 움직이지 않아 끊었다
		BPR_RunawayInStage = Abuse,				// 진행 중인 게임에서 이탈했다
	}
	/// <summary>
	/// 방 상태
	/// </summary>
	public enum RoomState
	{
		RS_Wait,
		RS_Play,
		Playing = RS_Play,
	}
	/// <summary>
	/// AI 상태
	/// </summary>
	public enum AIState
	{
		e_Spawning,
		e_Idle,
		e_Chase,
		e_Attack,
		e_AttackIdle,       //NOT USED
		e_PhaseTransit,
	}

	/// <summary>
	/// 난이도
	/// </summary>
	public enum RoomMatchingCategory
	{
		RMC_Novice,
		RMC_Intermediate,
		RMC_Advanced,
		RMC_Highest,
		RMC_None,			// 아직 모른다 (데스매치 정보를 받기 전)
	}
}
