/*
 * Delegate that returns true or false for the value at idx, read through the IntPtr L.
 */
using System;

namespace XLua
{
	public delegate bool ObjectCheck(IntPtr L, int idx);
}
