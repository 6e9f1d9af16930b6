using UnityEngine;

/// <summary>
/// 触发器模式
/// </summary>
public enum MessengerMode
{
	/// <summary>
	/// DONT_REQUIRE_LISTENER is fixed at 0, so it is the default mode.
	/// </summary>
	DONT_REQUIRE_LISTENER = 0,
	REQUIRE_LISTENER,
}
