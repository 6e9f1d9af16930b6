/*
 * Delegate that turns the value at idx, read through the IntPtr L, into an object, with a target
 * object passed in.
 */
using System;

namespace XLua
{
	public delegate object ObjectCast(IntPtr L, int idx, object target);
}
