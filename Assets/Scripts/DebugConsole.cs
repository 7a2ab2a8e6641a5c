using UnityEngine;

// the in-game debug console's log: the messages go to the Unity console
public class DebugConsole
{
	public static void LogWarning(object message)
	{
		// Both methods pass the message straight to UnityEngine.Debug.
		Debug.LogWarning(message);
	}

	public static void LogError(object message)
	{
		Debug.LogError(message);
	}
}
