using obritia.Game;

// the play chosen in the menus, kept between the menu scene and the game scene:
// the account id, the room type (game mode), the level and whether it is played over the network
public class JDConfig
{
	public const uint TowerKeyPriceGem = 10;		// 무한의 탑 열쇠 한 개의 젬

	private static JDConfig _instance = null;
	public static JDConfig Instance { // singleton
		// Made at first use and never reset, so the chosen play outlives scene loads.
		get { if (null == _instance)
			_instance = new JDConfig();
		return _instance; }
	}

	public string _id = string.Empty;				// 계정 id (로그인 서버가 준 것)
	public RoomType _roomType = RoomType.Normal;	// 게임 모드
	public uint _levelIndex = 0;					// 들어갈 레벨 (LevelRoot 아래의 이름)
	public bool _isNetworkPlay = false;
	public bool _menuPhase = true;					// 메뉴 씬에 있는 동안 true
	public string _menuName = string.Empty;			// 지금 메뉴 (MenuManager.ChangeMenu 의 이름)

	public bool IsUnlimitTower()
	{
		return _roomType == RoomType.Tower;
	}

	public bool IsTimeAttack()
	{
		return _roomType == RoomType.TimeAttack_Single || _roomType == RoomType.TimeAttack_Network;
	}

	public bool IsSingleTimeAttack()
	{
		return _roomType == RoomType.TimeAttack_Single;
	}

	// 대전: 데스매치 (저거너트 모드 포함)
	public bool IsPVP()
	{
		// Juggernaut counts as PVP as well; check IsPVP_JuggernautMode first where the two modes
		// differ.
		return _roomType == RoomType.DeathMatch || _roomType == RoomType.DeathMatch_Juggernaut;
	}

	public bool IsPVP_JuggernautMode()
	{
		return _roomType == RoomType.DeathMatch_Juggernaut;
	}

	public bool IsBossRaid()
	{
		return _roomType == RoomType.BossRaid;
	}
}
