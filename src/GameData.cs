/// <summary>
/// Global mouse sensitivity setting, 1 unless a script changes it.
/// </summary>
public static class GameData
{
	public static float mouseSensitivity = 1;
}
