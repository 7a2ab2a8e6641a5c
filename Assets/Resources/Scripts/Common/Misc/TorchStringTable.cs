/*
 * Holds the localized string table and the per-language font assets in a scene object that is kept
 * across scene loads. The language is resolved once into a static field, taken from the saved
 * setting or, when none is saved, from the device language, and then written back to settings. The
 * table and the current font are rebuilt from that language at Awake and whenever SetLangId
 * changes it, and every lookup and font getter reads the same shared value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TorchStringTable : MonoBehaviour 
{
	private bool _inited=false;
		
	/// <summary>
	/// One language's font data plus its normal and draw-always materials, filled in the inspector.
	/// </summary>
	[Serializable]
	public class FontContext
	{		
		public TextAsset _font;
		public Material _fontMat;
		public Material _fontMatDrawAlways;
	};
	
	[Serializable]
	public enum	LangID
	{
		e_None = 0,
		e_Korean,
		e_English,
		e_Japanese,
		e_Chinese_Simplified,
		e_Chinese_Traditional
	};	
	
	public FontContext _koreanFont;
	public FontContext _englishFont;
	public FontContext _japaneseFont;
	public FontContext _chineseSimplifiedFont;
	public FontContext _chineseTraditionalFont;

	[HideInInspector]
	public FontContext _currFontContext;
	
	private Dictionary<string,string> Table = new Dictionary<string, string>();
	/// <summary>
	/// Static, so the resolved language outlives any instance; e_None means it is not resolved yet.
	/// </summary>
	private static LangID _langId = LangID.e_None;	

	private static TorchStringTable _instance = null;
	/// <summary>
	/// Returns null when no instance is in the scene; it never creates one.
	/// </summary>
	public static TorchStringTable Instance { // singleton
		get { if(_instance == null) {
			_instance = FindObjectOfType(typeof(TorchStringTable)) as TorchStringTable;

			if (_instance == null) {
				return null;
			}
		}
		return _instance; }
	}
	
	void Awake()
	{
        _instance = this;
        DontDestroyOnLoad(this);
        DontDestroyOnLoad(gameObject);
        
		Instance.Init();		
	}
		
	public void Init()
	{	
		PridaRix.JDGameData.GetInstallId();
	
		// table initialization
		buildLookUpTable();
		_inited = true;
	}
	
	public bool IsInited()
	{
		return _inited;
	}

	private void buildLookUpTable()
	{
		// Cleared first so a language switch leaves no keys behind from the previous table.
		Table.Clear();
		
		LangID langId = GetLangId();
		// Only Korean, Japanese and Traditional Chinese have their own table; English, Simplified
		// Chinese and any other value get the English table and font.
		switch(langId)
		{
		case LangID.e_Korean:
			{
				_currFontContext = _koreanFont;
				TorchLocalizedStringTable.BuildStringTable_e_Korean(Table);
				break;
			}
		case LangID.e_Japanese:
			{
				_currFontContext = _japaneseFont;
				TorchLocalizedStringTable.BuildStringTable_e_Japanese(Table);
				break;
			}
		case LangID.e_Chinese_Traditional:
			{
				_currFontContext = _chineseTraditionalFont;
				TorchLocalizedStringTable.BuildStringTable_e_Chinese_Traditional(Table);
				break;
			}
		default:
			{
				_currFontContext = _englishFont;
				TorchLocalizedStringTable.BuildStringTable_e_English(Table);
				break;
			}
		}
	}
	
	// 스트링 기본 언어 처리 
	public static LangID GetLangId()
	{
		//Settings_Lang 값이 0일때 -> 기본 언어 설정 실행
		if(_langId == LangID.e_None)
		{
			// A saved value of 0 casts to e_None and falls through to detection from the device
			// language.
			_langId = (LangID)PridaRix.JDGameData.Settings_Lang;
			if(_langId==LangID.e_None)
			{	
				// English is the fallback for any system language not matched below.
				_langId = LangID.e_English;
				
				switch(Application.systemLanguage)
				{
				case SystemLanguage.Korean:
					{
						_langId = LangID.e_Korean;
						break;
					}
				case SystemLanguage.Japanese:
					{
						_langId = LangID.e_Japanese;
						break;
					}
				case SystemLanguage.Chinese:
					{
						string currentLanguage = UnityToAndroid.getLanguage ();

						// Chinese devices reporting zh_CN or zh-Hans get English; any other
						// Chinese locale gets Traditional Chinese.
						if(currentLanguage == "zh_CN" || currentLanguage == "zh-Hans")
						{
							_langId = LangID.e_English;
						}
						else
						{
							_langId = LangID.e_Chinese_Traditional;
						}
						TorchLogger.Log("[DEBUG] currentLanguage = " + currentLanguage);
						break;
					}
				}

				// Saving the detected language lets later launches skip detection.
				PridaRix.JDGameData.Settings_Lang = (int)_langId;
				PridaRix.JDGameData.FlushSettings();
			}
		}
		
		return _langId;
	}
			
	public static void SetLangId(LangID langId)
	{
		// Setting the same language does nothing, so the table is not rebuilt or saved again.
		if(_langId != langId) {
			_langId = langId;	
			
			// table initialization
			Instance.buildLookUpTable();
			
			// save settings
			PridaRix.JDGameData.Settings_Lang = (int)_langId;
			PridaRix.JDGameData.FlushSettings();
		}
	}
		
	public string GetString(string key, bool parseMultiLine = true)
	{
		string value = string.Empty;
		
		// A missing key returns a visible marker, e.g. "[NO_KEY] title" for key "title", instead
		// of failing.
		if (!Table.TryGetValue(key, out value)) {
			return "[NO_KEY] " + key;
		}
		
		// Turns the two-character sequence backslash-n stored in table text into a real line
		// break.
		return (parseMultiLine == true) ? (value.Replace("\\n", "\n")) : (value);
	}	
	
	/// <summary>
	/// Unlike the table, each listed language here, including Simplified Chinese, has its own font;
	/// e_None and unknown values get English.
	/// </summary>
	public TextAsset GetFont(LangID langId)
	{
		switch (langId)
		{
			case LangID.e_Korean:     return _koreanFont._font;
			case LangID.e_Japanese:   return _japaneseFont._font;
			case LangID.e_English:    return _englishFont._font;
			case LangID.e_Chinese_Traditional:    return _chineseTraditionalFont._font;
			case LangID.e_Chinese_Simplified: return _chineseSimplifiedFont._font;
			default:    return _englishFont._font; // 기본언어 영어
		}
	}
	
	public Material GetFontMaterial(LangID langId)
	{
		switch (langId)
		{
			case LangID.e_Korean:     return _koreanFont._fontMat;
			case LangID.e_Japanese:   return _japaneseFont._fontMat;
			case LangID.e_English:    return _englishFont._fontMat;
			case LangID.e_Chinese_Traditional:    return _chineseTraditionalFont._fontMat;
			case LangID.e_Chinese_Simplified: return _chineseSimplifiedFont._fontMat;
			default:    return _englishFont._fontMat;
		}
	}
	
	public Material GetFontMaterial_DrawAlways(LangID langId)
	{
		switch (langId)
		{
			case LangID.e_Korean:     return _koreanFont._fontMatDrawAlways;
			case LangID.e_Japanese:   return _japaneseFont._fontMatDrawAlways;
			case LangID.e_English:    return _englishFont._fontMatDrawAlways;
			case LangID.e_Chinese_Traditional:    return _chineseTraditionalFont._fontMatDrawAlways;
			case LangID.e_Chinese_Simplified: return _chineseSimplifiedFont._fontMatDrawAlways;
			default:    return _englishFont._fontMatDrawAlways;
		}
	}
	
	// the font of a player's language as the server gives it (obritia.Shop.Lang: LangID's numbers)
	public TextAsset GetFont(obritia.Shop.Lang langId)
	{
		return GetFont((LangID)(int)langId);
	}

	public Material GetFontMaterial(obritia.Shop.Lang langId)
	{
		return GetFontMaterial((LangID)(int)langId);
	}

	/// <summary>
	/// Calling GetLangId here may resolve and save the language if that has not happened yet.
	/// </summary>
	public TextAsset GetDefaultFont()
	{
		return GetFont(GetLangId()); 
	}
	
	public Material GetDefaultFontMaterial()
	{
		return GetFontMaterial(GetLangId()); 
	}
	
	public Material GetDefaultFontMaterial_DrawAlways()
	{
		return GetFontMaterial_DrawAlways(GetLangId()); 
	}
};
