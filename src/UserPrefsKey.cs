/// <summary>
/// PlayerPrefs keys of the player's settings ("1" on, "0" off).
/// </summary>
public enum UserPrefsKey
{
	SystemAudio,
	SystemMusic,
}
