/*
 * Interface with one exchange method over an Array, which Lua can implement through CSharpCallLua.
 */
using System;
using XLua;

namespace XLuaTest
{
    [CSharpCallLua]
	public interface IExchanger
	{
        void exchange(Array arr);
	}
}
