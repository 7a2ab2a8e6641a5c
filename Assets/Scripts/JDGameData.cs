using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using obritia.Game;
using obritia.Shop;

namespace PridaRix
{
	// the game's data; the settings are kept in a file under Application.persistentDataPath
	// the save data (gold, gem, BP, the characters) in another one there, as JDSaveData_v1 (protobuf)
	public class JDGameData
	{
		private const string SETTINGS_FILE_NAME = "settings.jd";

		public static string _install_id = null;

		private const string SAVE_DATA_FILE_NAME = "savedata.jd";
		private const uint SAVE_DATA_VERSION = 1;
		private const int BASE_INVEN_SIZE = 30;		// 가방의 기본 칸 (PerCharData.invenSize 는 늘린 칸)

		// the save data (JDSaveData_v1, protobuf) and the file it was read from
		private static JDSaveData_v1 _saveData = null;
		private static string _saveDataPath = null;
		private static MessageSerializer _serializer = new MessageSerializer();

		public static uint Gold {
			get { return getSaveData().gold; }
			set { getSaveData().gold = value; }
		}

		public static uint Gem {
			get { return getSaveData().gem; }
			set { getSaveData().gem = value; }
		}

		// battle point
		public static uint BP {
			get { return getSaveData().battlePoint; }
			set { getSaveData().battlePoint = value; }
		}

		// writes the save data to its file
		public static void Flush()
		{
			// getSaveData comes first so that _saveDataPath is set for the current data folder
			// before the file is created.
			JDSaveData_v1 saveData = getSaveData();
			Directory.CreateDirectory(Application.persistentDataPath);
			// File.Create replaces the whole file; SetDirty only marks changes, and nothing
			// reaches the disk without this call.
			using (FileStream stream = File.Create(_saveDataPath))
				_serializer.Serialize(stream, saveData);
			_dirty = false;
		}

		// the save data as it is (the characters, the selected one)
		public static JDSaveData_v1 GetSaveData()
		{
			return getSaveData();
		}

		public static int GetCharCount()
		{
			return getSaveData().chars.Count;
		}

		// the selected character (curCharNo); null when there is none
		public static JDSaveData_v1.PerCharData GetSelectedCharData()
		{
			JDSaveData_v1 saveData = getSaveData();
			// Find gives the first match, so charNo is expected to be unique within the save data.
			return saveData.chars.Find(c => c.charNo == saveData.curCharNo);
		}

		// LoadGameData 의 결과
		public enum GameDataError
		{
			e_None,
			e_NotExist,			// 저장 파일이 없다
			e_Corrupted,		// 읽을 수 없다
			e_OutOfMemory
		}

		private static bool _dirty = false;		// 쓰지 않은 바뀜이 있다 (Flush 가 쓴다)

		// the character with that charNo; null when there is none
		public static JDSaveData_v1.PerCharData GetCharData(uint charNo)
		{
			return getSaveData().chars.Find(c => c.charNo == charNo);
		}

		// selects the index-th character of the save data
		public static void SelectChar(int index)
		{
			JDSaveData_v1 saveData = getSaveData();
			// An index out of range leaves the selection as it was and does not mark the data
			// dirty.
			if (index < 0 || index >= saveData.chars.Count)
				return;
			saveData.curCharNo = saveData.chars[index].charNo;
			SetDirty();
		}

		// the selected character's class (TorchRaceContext.eRaceID), level, name, stage; 0 or empty when none is selected
		public static uint GetSelCharClassType()
		{
			JDSaveData_v1.PerCharData charData = GetSelectedCharData();
			return null == charData ? 0 : charData.classType;
		}

		public static uint Level {
			get { JDSaveData_v1.PerCharData charData = GetSelectedCharData(); return null == charData ? 0 : charData.level; }
		}

		public static string Name {
			get { JDSaveData_v1.PerCharData charData = GetSelectedCharData(); return null == charData ? string.Empty : charData.name; }
		}

		public static uint Stage {
			get { JDSaveData_v1.PerCharData charData = GetSelectedCharData(); return null == charData ? 0 : charData.curStageNo; }
		}

		// 선택한 캐릭터에게 배울 스킬이 있다 (스킬 메뉴의 느낌표)
		public static bool DirtySkill {
			get { JDSaveData_v1.PerCharData charData = GetSelectedCharData(); return null != charData && charData.dirtySkill; }
			set {
				JDSaveData_v1.PerCharData charData = GetSelectedCharData();
				// An unchanged value returns early so that the data is not marked dirty for
				// nothing.
				if (null == charData || charData.dirtySkill == value)
					return;
				charData.dirtySkill = value;
				SetDirty();
			}
		}

		// the selected character's skill of that index; null when it has not learned it
		public static JDSaveData_v1.PerSkillInfo GetSelCharSkill(uint skillIndex)
		{
			JDSaveData_v1.PerCharData charData = GetSelectedCharData();
			if (null == charData)
				return null;
			return charData.skills.Find(s => s.skillIndex == skillIndex);
		}

		// the selected character has the skill at that level (learned now when it had not got it)
		public static void LearnSkill(uint skillIndex, uint skillLevel)
		{
			JDSaveData_v1.PerCharData charData = GetSelectedCharData();
			if (null == charData)
				return;
			JDSaveData_v1.PerSkillInfo skill = GetSelCharSkill(skillIndex);
			// A skill index is held once: learning it again only changes its level.
			if (null == skill) {
				skill = new JDSaveData_v1.PerSkillInfo();
				skill.skillIndex = skillIndex;
				charData.skills.Add(skill);
			}
			skill.skillLevel = skillLevel;
			SetDirty();
		}

		public static void DelSelCharSkill(uint skillIndex)
		{
			JDSaveData_v1.PerCharData charData = GetSelectedCharData();
			if (null == charData)
				return;
			if (charData.skills.RemoveAll(s => s.skillIndex == skillIndex) > 0)
				SetDirty();
		}

		// the selected character's first item of that type; null when it has none (or none is selected)
		public static JDSaveData_v1.PerItemInfo GetSelCharItem(TorchItemDef.ItemType itemType)
		{
			JDSaveData_v1.PerCharData charData = GetSelectedCharData();
			if (null == charData)
				return null;
			return charData.items.Find(i => i.itemType == (uint)itemType);
		}

		// the item goes to the selected character: a stackable one onto its stack when it has one with room, else in a slot of its own
		// with the next item serial; isNew marks it new in the inventory
		public static void AddSelCharItem(JDSaveData_v1.PerItemInfo item, bool isNew)
		{
			JDSaveData_v1.PerCharData charData = GetSelectedCharData();
			if (null == charData)
				return;

			TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)item.itemType);
			JDSaveData_v1.PerItemInfo stack = null;
			// A maxStackSize of 1, or a type with no table row, never stacks; each such item takes
			// its own slot.
			if (null != itemData && itemData.maxStackSize > 1)
				stack = GetSelCharItem(itemData.id);
			// A stack is never partly filled: with maxStack 99, a stack of 90 plus 10 more makes
			// 100, so all ten go to a new slot.
			if (null != stack && stack.stackCount + item.stackCount <= itemData.maxStackSize) {
				stack.stackCount += item.stackCount;
				// From here on, item is the stack, so the new-item mark uses the stack's serial
				// and the passed object is not kept.
				item = stack;
			}
			else {
				// Incremented before use, so the first serial is 1 and no serial repeats within a
				// save, even after items are removed.
				item.serial = ++getSaveData().curItemSerial;
				charData.items.Add(item);
			}
			if (isNew) {
				charData.newItemSerials.Add(item.serial);
				charData.dirtyInven = true;
			}
			SetDirty();
		}

		// count of the selected character's item goes (the whole slot when that is all it holds)
		public static void RemoveSelCharItem(JDSaveData_v1.PerItemInfo item, uint count)
		{
			JDSaveData_v1.PerCharData charData = GetSelectedCharData();
			if (null == charData)
				return;
			// A count equal to or above the stack removes the whole slot; an item not in the list
			// is left alone, but the data is still marked dirty.
			if (item.stackCount > count)
				item.stackCount -= count;
			else
				charData.items.Remove(item);
			SetDirty();
		}

		// the selected character's statistics (made at the first call); null when none is selected
		public static Statistics GetStatistics()
		{
			JDSaveData_v1.PerCharData charData = GetSelectedCharData();
			if (null == charData)
				return null;
			if (null == charData.statistics)
				charData.statistics = new Statistics();
			return charData.statistics;
		}

		// 무한의 탑: the selected character's floor (the last one it reached) and best score, as the tower ranking gives them
		public static void UpdateTowerLevelScore(int level, int score)
		{
			JDSaveData_v1.PerCharData charData = GetSelectedCharData();
			if (null == charData)
				return;
			charData.towerLevel = (uint)level;
			charData.towerBestScore = (uint)score;
			SetDirty();
		}

		// a new tower season: the selected character starts from the first floor again
		public static void ClearTowerLevel()
		{
			UpdateTowerLevelScore(0, 0);
		}

		// the selected character's bag: the slots its items take, and its slots (the base ones and those it was extended by)
		public static int CurInvenSize {
			get { JDSaveData_v1.PerCharData charData = GetSelectedCharData(); return null == charData ? 0 : charData.items.Count; }
		}

		public static int MaxInvenSize {
			// With invenSize 10 this is 40; with no character selected it is the base 30.
			get { JDSaveData_v1.PerCharData charData = GetSelectedCharData(); return BASE_INVEN_SIZE + (null == charData ? 0 : (int)charData.invenSize); }
		}

		// gem purchases made while the shop server was not reached (resurrect, skill); sent to it later, removed once it has them
		public static List<PurchaseInfo> GetOfflinePurchaseRecords()
		{
			// Returns the list inside the save data, so changes to it are written at the next
			// Flush but do not mark the data dirty by themselves.
			return getSaveData().purchases;
		}

		// the save data has changed since it was written
		public static void SetDirty()
		{
			_dirty = true;
		}

		public static bool SaveFileExists()
		{
			return File.Exists(Path.Combine(Application.persistentDataPath, SAVE_DATA_FILE_NAME));
		}

		public static void DeleteSaveFile()
		{
			string path = Path.Combine(Application.persistentDataPath, SAVE_DATA_FILE_NAME);
			if (File.Exists(path))
				File.Delete(path);
			// With _saveData dropped, the next access starts with fresh empty data, since the file
			// is gone.
			_saveData = null;
			_dirty = false;
		}

		// reads the save file; id is the id of the data's owner (the install)
		public static GameDataError LoadGameData(ref string id)
		{
			string path = Path.Combine(Application.persistentDataPath, SAVE_DATA_FILE_NAME);
			// Without a file, the data in memory and id are left as they are.
			if (!File.Exists(path))
				return GameDataError.e_NotExist;

			JDSaveData_v1 saveData = null;
			try {
				using (FileStream stream = File.OpenRead(path))
					saveData = _serializer.Deserialize(stream, null, typeof(JDSaveData_v1)) as JDSaveData_v1;
			}
			catch (OutOfMemoryException) {
				return GameDataError.e_OutOfMemory;
			}
			catch (Exception e) {
				TorchLogger.LogError("[JDGameData] cannot read " + path + ": " + e.Message);
				return GameDataError.e_Corrupted;
			}
			// The as cast gives null for any other type, which is treated as a corrupt file.
			if (null == saveData)
				return GameDataError.e_Corrupted;

			// Reached only on success: on any failure above, the previous data, path and id stay
			// unchanged.
			_saveData = saveData;
			_saveDataPath = path;
			_dirty = false;
			id = GetInstallId();
			return GameDataError.e_None;
		}

		// new save data (no characters), written at once
		public static void ResetGameData()
		{
			_saveData = new JDSaveData_v1();
			_saveData.ver = SAVE_DATA_VERSION;
			_saveDataPath = Path.Combine(Application.persistentDataPath, SAVE_DATA_FILE_NAME);
			// Overwrites any existing save file at once.
			Flush();
		}

		// how the load of the save data went (the id and token it was loaded for): logged, without the token, when it failed
		public static void SetGameDataError(GameDataError error, string id, string accessToken)
		{
			if (GameDataError.e_None != error)
				TorchLogger.Log(string.Format("[JDGameData] save data: {0} (id {1})", error, id));
		}

		// read from the file under the data folder at the first call (again when the folder changes); a new one when there is none
		// or it cannot be read (the login finds it corrupted and starts it anew: LoadGameData)
		private static JDSaveData_v1 getSaveData()
		{
			string path = Path.Combine(Application.persistentDataPath, SAVE_DATA_FILE_NAME);
			// A change of persistentDataPath makes the data be read again from the new folder.
			if (null != _saveData && path == _saveDataPath)
				return _saveData;

			_saveDataPath = path;
			_saveData = null;
			if (File.Exists(path)) {
				try {
					using (FileStream stream = File.OpenRead(path))
						_saveData = _serializer.Deserialize(stream, null, typeof(JDSaveData_v1)) as JDSaveData_v1;
				}
				catch (Exception e) {
					// A file that cannot be read is replaced in memory by fresh data, which the
					// next Flush writes over it; only a memory shortage gets through.
					if (e is OutOfMemoryException)
						throw;
				}
			}
			if (null == _saveData) {
				_saveData = new JDSaveData_v1();
				// ver is set only on new data; data read from the file keeps its own.
				_saveData.ver = SAVE_DATA_VERSION;
			}
			return _saveData;
		}

		private static int _settingsLang = 0;
		private static int _settingsServer = -1;
		private static bool _settingsBgSound = true;
		private static bool _settingsLoaded = false;
		private static bool _settingsShowChat = true;
		private static bool _accountBased = false;
		private static bool _tutorialCompleted = false;

		// TorchStringTable.LangID (0: not chosen yet)
		public static int Settings_Lang {
			get { loadSettings(); return _settingsLang; }
			// loadSettings runs before the set, or a first load afterwards would read the file
			// over the new value; the setters only change memory, and FlushSettings writes.
			set { loadSettings(); _settingsLang = value; }
		}

		// Network 의 서버 목록에서 고른 서버 (-1: not chosen yet)
		public static int Settings_Server {
			get { loadSettings(); return _settingsServer; }
			set { loadSettings(); _settingsServer = value; }
		}

		// 배경음 on/off
		public static bool Settings_BgSound {
			get { loadSettings(); return _settingsBgSound; }
			set { loadSettings(); _settingsBgSound = value; }
		}

		// 채팅 보기 on/off
		public static bool Settings_ShowChat {
			get { loadSettings(); return _settingsShowChat; }
			set { loadSettings(); _settingsShowChat = value; }
		}

		// 계정 (Ralratia id) 기반: 기기가 아니라 계정으로 로그인하고 데이터를 서버에 둔다; kept in the settings file
		public static bool IsAccountBased()
		{
			loadSettings();
			return _accountBased;
		}

		public static void SetAccountBased(bool accountBased)
		{
			loadSettings();
			_accountBased = accountBased;
			FlushSettings();
		}

		// 튜토리얼을 마쳤다 (불러온 데이터가 있으면 다시 하지 않는다); kept in the settings file
		public static void SetTutorialCompleted()
		{
			loadSettings();
			_tutorialCompleted = true;
			FlushSettings();
		}

		// one per install: made at the first call and kept in the settings file
		public static string GetInstallId()
		{
			loadSettings();
			// A missing or empty id gets a new 32-hex-digit Guid, written at once so that it stays
			// the same across runs.
			if (string.IsNullOrEmpty(_install_id)) {
				_install_id = Guid.NewGuid().ToString("N");
				FlushSettings();
			}
			return _install_id;
		}

		// the device's id (CS code); on this player the install id stands for it
		public static string GetUUID()
		{
			return GetInstallId();
		}

		public static void FlushSettings()
		{
			// Loading first keeps values not yet read from being written out as defaults.
			loadSettings();

			List<string> lines = new List<string>();
			lines.Add("install_id=" + _install_id);
			lines.Add("lang=" + _settingsLang);
			lines.Add("server=" + _settingsServer);
			lines.Add("bgsound=" + (_settingsBgSound ? 1 : 0));
			lines.Add("showchat=" + (_settingsShowChat ? 1 : 0));
			lines.Add("accountbased=" + (_accountBased ? 1 : 0));
			lines.Add("tutorial=" + (_tutorialCompleted ? 1 : 0));

			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(getSettingsPath(), lines.ToArray());
		}

		private static void loadSettings()
		{
			// 데이터 폴더가 바뀌었다 (다른 설치): 그 폴더의 설정을 읽는다
			if (_settingsLoaded && getSettingsPath() != _settingsPath)
				resetSettings();
			if (_settingsLoaded)
				return;
			// Marked as loaded before the read, so a missing file leaves the defaults and is not
			// looked for again.
			_settingsLoaded = true;
			_settingsPath = getSettingsPath();

			string path = getSettingsPath();
			if (!File.Exists(path))
				return;

			foreach (string line in File.ReadAllLines(path)) {
				int sep = line.IndexOf('=');
				// Lines without '=' or with an empty key are skipped; the value is everything
				// after the first '=', further '=' included.
				if (sep <= 0)
					continue;
				string value = line.Substring(sep + 1);
				switch (line.Substring(0, sep)) {
				case "install_id":
					_install_id = value;
					break;
				case "lang":
					// On a bad number TryParse sets the field to 0, so server becomes 0, not -1.
					int.TryParse(value, out _settingsLang);
					break;
				case "server":
					int.TryParse(value, out _settingsServer);
					break;
				case "bgsound":
					// bgsound and showchat are on unless the value is exactly "0"; accountbased
					// and tutorial are on only when it is exactly "1".
					_settingsBgSound = value != "0";
					break;
				case "showchat":
					_settingsShowChat = value != "0";
					break;
				case "accountbased":
					_accountBased = value == "1";
					break;
				case "tutorial":
					_tutorialCompleted = value == "1";
					break;
				}
			}
		}

		private static string _settingsPath = null;		// 읽은 설정 파일

		private static void resetSettings()
		{
			_settingsLoaded = false;
			// The install id is cleared too, so a new data folder reads or makes its own.
			_install_id = null;
			_settingsLang = 0;
			_settingsServer = -1;
			_settingsBgSound = true;
			_settingsShowChat = true;
			_accountBased = false;
			_tutorialCompleted = false;
		}

		private static string getSettingsPath()
		{
			return Path.Combine(Application.persistentDataPath, SETTINGS_FILE_NAME);
		}
	}
}
