namespace obritia.Common
{
	public enum NoticeType
	{
		e_LocMain = 0,
		e_LocSingle = 1,
		e_LocTower = 2,
		/// <summary>
		/// JUN shares 2 with e_LocTower, and NtRandomMode shares 3 with e_LocDeathMatch; only the
		/// number is sent.
		/// </summary>
		JUN = 2,			// 무한의 탑 메뉴의 공지 (UnlimitedTowerMenuController)
		e_LocDeathMatch = 3,
		e_LocBossRaid = 4,
		e_LocChatting = 5,
		NtRandomMode = e_LocDeathMatch,	// 데스매치 (방 목록) 의 공지
	}

	/// <summary>
	/// camp011 서버를 여러개 운영할 경우를 대비한 서버 타입 정의
	/// </summary>
	public enum ServerType
	{
		e_Tower,
		e_DeathMatch,
		e_BossRaid,

		e_All = 9,		// 모든 서버의 정보를 요청할 경우 사용
	}
}
