// Stand-in for the device bridge (UnityToAndroid, the game's Java plug-in on the phone):
// answers from the machine this runs on.
using System.Globalization;

public class UnityToAndroid
{
	// the phone's locale as Java's Locale.toString() gives it ("ko_KR", "zh_CN", "en_US")
	public static string getLanguage()
	{
		// a phone always has a locale: the machine's invariant culture reads as en_US
		string name = CultureInfo.CurrentUICulture.Name;
		return (name.Length > 0 ? name : "en-US").Replace('-', '_');
	}
}
