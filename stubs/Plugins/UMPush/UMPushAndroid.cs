// Stand-in for the Umeng push bridge: there is no push service here, so no device registration id is issued.
public static class UMPushAndroid
{
	public static void enable() { }

	public static string getRegistrationId()
	{
		return string.Empty;
	}
}
