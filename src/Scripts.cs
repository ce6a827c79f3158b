/// <summary>
/// Holds one shared AudioManager for scripts to play sounds through.
/// </summary>
public static class Scripts
{
	public static AudioManager audioManager = new AudioManager ();
}
