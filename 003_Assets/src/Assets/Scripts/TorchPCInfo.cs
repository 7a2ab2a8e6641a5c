using System.Collections.Generic;
using obritia.Game;

// a player character in a stage as the game shows it (the _info of TorchPCLocalController and
// TorchPCSimulatedController): who plays it (name, level, the language its name is written in)
// and the levels of its skills
public class TorchPCInfo
{
	public class SimpleInfo
	{
		public string name = string.Empty;
		public uint level = 1;
		public TorchStringTable.LangID langId = TorchStringTable.LangID.e_English;
	}

	public SimpleInfo simpleInfo = new SimpleInfo();
	public List<JDSaveData_v1.PerSkillInfo> skills = new List<JDSaveData_v1.PerSkillInfo>();

	// another player of the room, as the server tells it (Network._roomContext.players_)
	public static TorchPCInfo FromRoomPlayer(CharacterTotalInfo player)
	{
		TorchPCInfo info = new TorchPCInfo();
		if (null != player.simpleInfo) {
			info.simpleInfo.name = player.simpleInfo.name;
			info.simpleInfo.level = player.simpleInfo.level;
			info.simpleInfo.langId = (TorchStringTable.LangID)(int)player.simpleInfo.langId;	// obritia.Shop.Lang 과 같은 번호
		}
		return info;
	}

	// the selected character of the save data, in the game's language
	public static TorchPCInfo FromSelectedChar()
	{
		TorchPCInfo info = new TorchPCInfo();
		info.simpleInfo.langId = TorchStringTable.GetLangId();
		JDSaveData_v1.PerCharData charData = PridaRix.JDGameData.GetSelectedCharData();
		if (null != charData) {
			info.simpleInfo.name = charData.name;
			info.simpleInfo.level = charData.level;
			info.skills.AddRange(charData.skills);
		}
		return info;
	}
}
