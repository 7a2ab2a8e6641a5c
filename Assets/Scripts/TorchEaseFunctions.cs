// easing curves (iTween's): the value between start and end at value (0..1) of the way
public class TorchEaseFunctions
{
	public static float easeOutQuad(float start, float end, float value)
	{
		// Example: start 0, end 10, value 0.5 gives 7.5.
		end -= start;
		return -end * value * (value - 2.0f) + start;
	}

	public static float easeInCubic(float start, float end, float value)
	{
		end -= start;
		return end * value * value * value + start;
	}

	public static float easeOutCubic(float start, float end, float value)
	{
		// Shifting to value-1 makes the cubic reach end at value 1. Example: start 0, end 10,
		// value 0.5 gives 8.75.
		value--;
		end -= start;
		return end * (value * value * value + 1.0f) + start;
	}
}
