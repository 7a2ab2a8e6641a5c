using UnityEngine;

// the game's log, to the Unity console
public class TorchLogger
{
	/// <summary>
	/// The message goes to Unity's Debug unchanged; callers add their own tag prefix.
	/// </summary>
	public static void Log(object message)
	{
		Debug.Log(message);
	}

	public static void LogWarning(object message)
	{
		Debug.LogWarning(message);
	}

	public static void LogError(object message)
	{
		Debug.LogError(message);
	}
}
