/*
 * Serializable link from a trigger to another event component and an event name.
 */
using System;

[Serializable]
public class EventBaseItem
{
    public EventBase otherEventBase;
    public string otherEventName;
}
