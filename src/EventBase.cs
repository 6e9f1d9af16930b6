/*
 * Base for scene events; both BeginEvent overloads do nothing by default.
 */
using UnityEngine;

public class EventBase : MonoBehaviour
{
	public virtual void BeginEvent()
	{
	}
	public virtual void BeginEvent(string eventName)
	{
	}
}
