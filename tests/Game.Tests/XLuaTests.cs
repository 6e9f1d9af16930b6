/*
 * Calls Lua functions through an xLua DelegateBridge's generated method and checks the result, and
 * that the Lua stack is left empty after both a success and a Lua error.
 */
using System;
using XLua;
using Xunit;

public class XLuaTests
{
    [Fact]
    public void BridgeReturnsTheValueOfTheLuaFunction()
    {
        using (var env = new LuaEnv())
        {
            // DoString returns the chunk's results. The first result is the function, which is
            // cast to a bridge.
            var bridge = (DelegateBridge)env.DoString("return function(self, a, b) return string.format('%s: %d', self, a * b) end")[0];
            Assert.Equal("calc: 42", bridge.__Gen_Delegate_Imp567("calc", 6, 7));
            // A top of 0 means the call left nothing on the Lua stack.
            Assert.Equal(0, XLua.LuaDLL.Lua.lua_gettop(env.rawL));
        }
    }

    [Fact]
    public void LuaErrorInBridgeSurfacesAsCSharpException()
    {
        using (var env = new LuaEnv())
        {
            var bridge = (DelegateBridge)env.DoString("return function(self, a, b) error('bad count ' .. a) end")[0];
            // The Lua error arrives as a LuaException, with a = 3 formatted into the message.
            var e = Assert.Throws<LuaException>(() => bridge.__Gen_Delegate_Imp567(null, 3, 4));
            Assert.Contains("bad count 3", e.Message);
            Assert.Equal(0, XLua.LuaDLL.Lua.lua_gettop(env.rawL));
        }
    }
}
