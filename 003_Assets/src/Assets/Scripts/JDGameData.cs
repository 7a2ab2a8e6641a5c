using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using obritia.Game;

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
			JDSaveData_v1 saveData = getSaveData();
			Directory.CreateDirectory(Application.persistentDataPath);
			using (FileStream stream = File.Create(_saveDataPath))
				_serializer.Serialize(stream, saveData);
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
			return saveData.chars.Find(c => c.charNo == saveData.curCharNo);
		}

		// read from the file under the data folder at the first call (again when the folder changes); a new one when there is none
		private static JDSaveData_v1 getSaveData()
		{
			string path = Path.Combine(Application.persistentDataPath, SAVE_DATA_FILE_NAME);
			if (null != _saveData && path == _saveDataPath)
				return _saveData;

			_saveDataPath = path;
			_saveData = null;
			if (File.Exists(path)) {
				using (FileStream stream = File.OpenRead(path))
					_saveData = _serializer.Deserialize(stream, null, typeof(JDSaveData_v1)) as JDSaveData_v1;
			}
			if (null == _saveData) {
				_saveData = new JDSaveData_v1();
				_saveData.ver = SAVE_DATA_VERSION;
			}
			return _saveData;
		}

		private static int _settingsLang = 0;
		private static int _settingsServer = -1;
		private static bool _settingsBgSound = true;
		private static bool _settingsLoaded = false;

		// TorchStringTable.LangID (0: not chosen yet)
		public static int Settings_Lang {
			get { loadSettings(); return _settingsLang; }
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

		// one per install: made at the first call and kept in the settings file
		public static string GetInstallId()
		{
			loadSettings();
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
			loadSettings();

			List<string> lines = new List<string>();
			lines.Add("install_id=" + _install_id);
			lines.Add("lang=" + _settingsLang);
			lines.Add("server=" + _settingsServer);
			lines.Add("bgsound=" + (_settingsBgSound ? 1 : 0));

			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(getSettingsPath(), lines.ToArray());
		}

		private static void loadSettings()
		{
			if (_settingsLoaded)
				return;
			_settingsLoaded = true;

			string path = getSettingsPath();
			if (!File.Exists(path))
				return;

			foreach (string line in File.ReadAllLines(path)) {
				int sep = line.IndexOf('=');
				if (sep <= 0)
					continue;
				string value = line.Substring(sep + 1);
				switch (line.Substring(0, sep)) {
				case "install_id":
					_install_id = value;
					break;
				case "lang":
					int.TryParse(value, out _settingsLang);
					break;
				case "server":
					int.TryParse(value, out _settingsServer);
					break;
				case "bgsound":
					_settingsBgSound = value != "0";
					break;
				}
			}
		}

		private static string getSettingsPath()
		{
			return Path.Combine(Application.persistentDataPath, SETTINGS_FILE_NAME);
		}
	}
}
