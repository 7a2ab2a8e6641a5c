// the graphics quality the game runs with: high on this player (a phone would pick by its device)
public class TorchQualitySetting
{
	public enum Quality
	{
		low,
		high,
	}

	private static TorchQualitySetting _instance = null;
	public static TorchQualitySetting Instance
	{
		get {
			if (null == _instance)
				_instance = new TorchQualitySetting();
			return _instance;
		}
	}

	/// <summary>
	/// nothing here changes it, so IsHighQuality always returns true.
	/// </summary>
	private Quality _currSetting = Quality.high;

	public Quality GetCurrSetting()
	{
		return _currSetting;
	}

	// trails, extra particles and the like are shown only in high quality
	public bool IsHighQuality()
	{
		return Quality.high == _currSetting;
	}
}
