// Stand-in for the Umeng push bridge: there is no push service here, so no device registration id is issued.
public static class UMPushAndroid
{
	public static bool enabled;

	public static void enable()
	{
		enabled = true;
	}

	public static string getRegistrationId()
	{
		return string.Empty;
	}
}
