/*
 * Event that rebroadcasts its name as an EventTriggerMsg message.
 */
using UnityEngine;

public class MessageEvent : EventBase {

	public override void BeginEvent(string eventName)
	{
		Messenger<string>.Broadcast("EventTriggerMsg", eventName);
	}
}
