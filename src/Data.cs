/// <summary>
/// A global pause flag, false until a script sets it.
/// </summary>
public static class Data
{
	public static bool pause;
}
