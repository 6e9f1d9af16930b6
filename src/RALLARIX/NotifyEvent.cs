/*
 * Holds the switch and the callback used when CSecureVarBase finds a mismatch. SetCallback turns
 * checking on and replaces the handler, which drops any handler added through the event.
 * NotifyFalsification calls whatever handler is set. Adding a handler through the event does not
 * turn checking on.
 */
namespace RALLARIX
{
	internal static class NotifyEvent
	{
		public delegate void CallbackFalsificationNotify();

		public static bool bEnable;
		private static CallbackFalsificationNotify sCallbackFalsificationNotifyHandler;
		
		public static event CallbackFalsificationNotify CallbackFalsificationNotifyHandler
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				sCallbackFalsificationNotifyHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				sCallbackFalsificationNotifyHandler -= value;
			}
		}
		
		public static void SetCallback(CallbackFalsificationNotify callback)
		{
			bEnable = true;
			sCallbackFalsificationNotifyHandler = callback;
		}
		public static void NotifyFalsification()
		{
			if(null != sCallbackFalsificationNotifyHandler)
			{
				sCallbackFalsificationNotifyHandler();
			}
		}
	}
}
