/*
 * Bridges C# delegate calls into one Lua function, with a separate method for each combination of
 * parameter and return types from 151 to 184. Every method uses the same sequence on the shared
 * Lua state `luaEnv.rawL`. It pushes the error handler from `errorFuncRef` and then the function
 * held by `luaReference`. It pushes the arguments left to right and runs them with `lua_pcall`. A
 * nonzero status becomes an exception. Otherwise the method reads the results just above the
 * handler and restores the stack with `lua_settop`. Only the count and types of pushes, the result
 * count and how the result is converted differ between methods.
 */
using XLua;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        
        
        /// <summary>
        /// Calls the wrapped Lua function with `p0` and `p1` and returns the Lua truth value of its
        /// single result.
        /// </summary>
        public bool __Gen_Delegate_Imp151(object p0, NGainBuffType p1)
        {
            
            // `L` is the raw state shared by every method here, and all stack indices below are
            // absolute positions on it.
            System.IntPtr L = luaEnv.rawL;
            // Pushes the error handler and keeps its absolute index. Everything this call pushes
            // sits above it, so `errFunc - 1` is the stack height at entry and `errFunc + 1` is
            // where results land.
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            // The function has to be pushed before its arguments, because `lua_pcall` takes the
            // function from just below the arguments it is told about.
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            // `p0` is declared as `object`, so it goes through `PushAny` rather than a typed
            // overload.
            translator.PushAny(L, p0);
            // `p1` has a specific declared type, so it uses the translator's `Push` overload for
            // that type instead of `PushAny`.
            translator.Push(L, p1);
            
            // Two arguments, one result. Worked trace: with an empty stack at entry, `errFunc` is
            // 1, the function is at 2 and the arguments at 3 and 4. After the call, the single
            // result replaces them at index 2, which is `errFunc + 1`.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            // On failure the method leaves by throwing. It passes the entry stack height, and the
            // `lua_settop` below never runs on this path.
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Lua truthiness applies here: only `nil` and `false` give false, so a returned 0 or
            // empty string gives true. Because `lua_pcall` pads missing results with `nil`, a
            // function that returns nothing also yields false.
            bool __gen_ret = XLua.LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
            // Drops the result and the error handler, returning the stack to its height at entry.
            // Without this, every call would leave two slots behind.
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with an object and an int, and converts its result to a list of
        /// `SuitTicketData`.
        /// </summary>
        public System.Collections.Generic.List<SuitTicketData> __Gen_Delegate_Imp152(object p0, int p1)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            // The `int` is pushed as a Lua integer rather than through the translator.
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The translator converts the Lua value at the result slot to the requested list type.
            // This has to happen before the `lua_settop` below, which removes that slot.
            System.Collections.Generic.List<SuitTicketData> __gen_ret = (System.Collections.Generic.List<SuitTicketData>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<SuitTicketData>));
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with one object and converts its result to a list of
        /// `SuitTicketData`.
        /// </summary>
        public System.Collections.Generic.List<SuitTicketData> __Gen_Delegate_Imp153(object p0)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            // Only one argument is counted, so `lua_pcall` takes the function from directly below
            // `p0`. The result still lands at `errFunc + 1`.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.Generic.List<SuitTicketData> __gen_ret = (System.Collections.Generic.List<SuitTicketData>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<SuitTicketData>));
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with two objects and converts its single result to
        /// `SuitTicketData`.
        /// </summary>
        public SuitTicketData __Gen_Delegate_Imp154(object p0, object p1)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The cast relies on `GetObject` returning a value of the `typeof` type given to it.
            // The read happens while the result is still on the stack.
            SuitTicketData __gen_ret = (SuitTicketData)translator.GetObject(L, errFunc + 1, typeof(SuitTicketData));
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with five mixed arguments and returns its result as a string.
        /// </summary>
        public string __Gen_Delegate_Imp155(object p0, object p1, int p2, bool p3, int p4)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            // Each argument uses the push routine that matches its declared type: integers and
            // booleans go straight to the Lua API, and objects go through the translator.
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p3);
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p4);
            
            // The argument count of 5 must match the number of pushes above. A lower count would
            // make Lua treat a leading argument as the function, and a higher one would reach the
            // function slot or below.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 5, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Reads the first result as text. Under Lua's rules a numeric result is converted to
            // its string form.
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with six arguments and returns nothing to C#.
        /// </summary>
        public void __Gen_Delegate_Imp156(object p0, object p1, object p2, object p3, int p4, bool p5)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            translator.PushAny(L, p3);
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p4);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p5);
            
            // A result count of 0 makes Lua discard whatever the function returns. After a
            // successful call only the handler remains above the entry height.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 6, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // With no results, this pop removes just the error handler.
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Calls the Lua function with three objects, an int and a bool, and discards its results.
        /// </summary>
        public void __Gen_Delegate_Imp157(object p0, object p1, object p2, int p3, bool p4)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p3);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p4);
            
            // Five arguments are counted: three objects, one integer and one boolean.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 5, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Restores the entry stack height after a successful call.
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Calls the Lua function with three objects, two ints and a bool, and discards its
        /// results.
        /// </summary>
        public void __Gen_Delegate_Imp158(object p0, object p1, object p2, int p3, int p4, bool p5)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p3);
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p4);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p5);
            
            // Six arguments are counted. The two integers keep their order, `p3` before `p4`, as
            // Lua parameters.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 6, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Calls the Lua function with eight arguments and discards its results. This method has
        /// the largest fixed argument count in this range.
        /// </summary>
        public void __Gen_Delegate_Imp159(object p0, object p1, object p2, object p3, object p4, bool p5, int p6, object p7)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            translator.PushAny(L, p3);
            translator.PushAny(L, p4);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p5);
            // `p6` is pushed before `p7`, so the Lua side receives them in declaration order even
            // though their types alternate.
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p6);
            translator.PushAny(L, p7);
            
            // Eight arguments are counted. With an empty stack at entry the function sits at 2 and
            // the arguments at 3 to 10.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 8, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Same as the previous method without the trailing object. It calls the Lua function with
        /// seven arguments and discards its results.
        /// </summary>
        public void __Gen_Delegate_Imp160(object p0, object p1, object p2, object p3, object p4, bool p5, int p6)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            translator.PushAny(L, p3);
            translator.PushAny(L, p4);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p5);
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p6);
            
            // Seven arguments are counted, ending with the integer `p6`.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 7, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Calls the Lua function with two objects, two bools, an int and an object, and returns
        /// its result as a string.
        /// </summary>
        public string __Gen_Delegate_Imp161(object p0, object p1, bool p2, bool p3, int p4, object p5)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p2);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p3);
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p4);
            translator.PushAny(L, p5);
            
            // Six arguments and one result are requested. Any extra values the Lua function
            // returns are dropped by `lua_pcall`.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 6, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The string is read before the stack is trimmed, because trimming removes the result
            // slot.
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with two objects and converts its result to a string-to-int
        /// dictionary.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, int> __Gen_Delegate_Imp162(object p0, object p1)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The result is converted to a `Dictionary<string, int>` by the translator. How a Lua
            // table becomes that dictionary depends on the translator, not on this method.
            System.Collections.Generic.Dictionary<string, int> __gen_ret = (System.Collections.Generic.Dictionary<string, int>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string, int>));
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with an object, an int and a `GuildBattleForecastKey`, and
        /// returns its result as a string.
        /// </summary>
        public string __Gen_Delegate_Imp163(object p0, int p1, GuildBattleForecastKey p2)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
            // The key parameter is pushed with the typed `Push` overload for its declared type,
            // after the object and the integer.
            translator.Push(L, p2);
            
            // Three arguments are counted: the object, the integer and the key.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with two objects and converts its result to a list of
        /// string-to-string dictionaries.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> __Gen_Delegate_Imp164(object p0, object p1)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The nested generic type is passed to `GetObject` so the translator can build the
            // whole structure, and the cast then relies on that type.
            System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> __gen_ret = (System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>>));
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with an object and a `Guild_req_battleKey`, and returns its
        /// result as a string.
        /// </summary>
        public string __Gen_Delegate_Imp165(object p0, Guild_req_battleKey p1)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            // The key goes through the typed `Push` overload, the same as in the next two methods.
            translator.Push(L, p1);
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with two objects and a `Guild_req_battleKey`, and returns its
        /// result as a string.
        /// </summary>
        public string __Gen_Delegate_Imp166(object p0, object p1, Guild_req_battleKey p2)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.Push(L, p2);
            
            // Three arguments are counted, with the key last.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with an object, an int and a `Guild_req_battleKey`, and returns
        /// its result as a string.
        /// </summary>
        public string __Gen_Delegate_Imp167(object p0, int p1, Guild_req_battleKey p2)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
            // The key is pushed after the integer, so it becomes the third Lua parameter.
            translator.Push(L, p2);
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with two fixed objects followed by every element of `p2` as
        /// separate arguments, and returns its result as a string.
        /// </summary>
        public string __Gen_Delegate_Imp168(object p0, object p1, object[] p2)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            // A null array adds no arguments instead of failing, so the Lua function then receives
            // only `p0` and `p1`.
            if (p2 != null)
            {
                // Each element is pushed in array order as its own Lua argument, so the array is
                // not passed as a single table.
                for (int __gen_i = 0; __gen_i < p2.Length; ++__gen_i)
                {
                    translator.PushAny(L, p2[__gen_i]);
                }
            }
            
            // The argument count is computed the same way the pushes were made. For example, a
            // `p2` of length 3 gives 2 + 3 = 5 arguments, and a null or empty `p2` gives 2.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2 + (p2 == null ? 0 : p2.Length), 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Whatever the argument count, the single result lands at `errFunc + 1`, because
            // `lua_pcall` replaces the function and all its arguments with the results.
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with four objects and a bool, and discards its results.
        /// </summary>
        public void __Gen_Delegate_Imp169(object p0, object p1, object p2, object p3, bool p4)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            translator.PushAny(L, p3);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p4);
            
            // Five arguments and no results are requested, so only the handler remains to be
            // popped.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 5, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Calls the Lua function with four objects and returns its result as a string.
        /// </summary>
        public string __Gen_Delegate_Imp170(object p0, object p1, object p2, object p3)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            translator.PushAny(L, p3);
            
            // Four arguments are counted, all pushed through `PushAny`.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with three objects and a bool. The string comes from the first
        /// Lua result, and the second Lua result is written back into `p3`.
        /// </summary>
        public string __Gen_Delegate_Imp171(object p0, object p1, object p2, ref bool p3)
        {
            
			System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            // The incoming value of `p3` is passed to Lua as an ordinary boolean argument.
            XLua.LuaDLL.Lua.lua_pushboolean(L, p3);
            
            // Two results are requested, so Lua places them at `errFunc + 1` and `errFunc + 2`. If
            // the function returns only one value, the second slot is padded with `nil`.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 2, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The second result sets `p3` by Lua truthiness. For example, a Lua return of `"ok",
            // true` sets `p3` to true, and a missing second result sets it to false. On an error
            // `p3` is left unchanged, because the exception is thrown first.
            p3 = LuaAPI.lua_toboolean(L, errFunc + 2);
            // The first result becomes the returned string. Both reads happen before the trim
            // below removes both result slots.
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with three objects and a `HeroSkinKey`, and returns its result as
        /// a string.
        /// </summary>
        public string __Gen_Delegate_Imp172(object p0, object p1, object p2, HeroSkinKey p3)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            // The key is pushed last through the typed `Push` overload.
            translator.Push(L, p3);
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with two objects and two bools, and converts its result to
        /// `SkinHeroData`.
        /// </summary>
        public SkinHeroData __Gen_Delegate_Imp173(object p0, object p1, bool p2, bool p3)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p2);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p3);
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The translator converts the result slot to `SkinHeroData` before the stack is
            // trimmed.
            SkinHeroData __gen_ret = (SkinHeroData)translator.GetObject(L, errFunc + 1, typeof(SkinHeroData));
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with the same argument shape as the previous method, but returns
        /// its result as a string.
        /// </summary>
        public string __Gen_Delegate_Imp174(object p0, object p1, bool p2, bool p3)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p2);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p3);
            
            // Four arguments are counted: two objects and two booleans.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with two objects and a `TalentAwakeSecondKey`, and returns its
        /// result as a string.
        /// </summary>
        public string __Gen_Delegate_Imp175(object p0, object p1, TalentAwakeSecondKey p2)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            // The key goes through the typed `Push` overload after the two objects.
            translator.Push(L, p2);
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with two objects and converts its result to a dictionary of
        /// string-to-string dictionaries.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> __Gen_Delegate_Imp176(object p0, object p1)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The full nested type is handed to `GetObject`, and the read happens while the result
            // is still on the stack.
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> __gen_ret = (System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>));
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with two objects and a bool, and converts its result to a
        /// string-to-string dictionary.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> __Gen_Delegate_Imp177(object p0, object p1, bool p2)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p2);
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The converted dictionary is taken from the result slot before `lua_settop` pops it
            // along with the handler.
            System.Collections.Generic.Dictionary<string, string> __gen_ret = (System.Collections.Generic.Dictionary<string, string>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string, string>));
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with an object and an int, and returns the Lua truth value of its
        /// result.
        /// </summary>
        public bool __Gen_Delegate_Imp178(object p0, int p1)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // As in the first method, only `nil` or `false` give false, and a Lua 0 counts as
            // true.
            bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with two objects and two bools, and converts its result to a
        /// string-to-string dictionary.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> __Gen_Delegate_Imp179(object p0, object p1, bool p2, bool p3)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p2);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p3);
            
            // Four arguments are counted, in the order the parameters are declared.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.Generic.Dictionary<string, string> __gen_ret = (System.Collections.Generic.Dictionary<string, string>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string, string>));
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with three objects and two bools, and converts its result to a
        /// string-to-string dictionary.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> __Gen_Delegate_Imp180(object p0, object p1, object p2, bool p3, bool p4)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p3);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p4);
            
            // Five arguments are counted, and the result is at `errFunc + 1` as in every
            // single-result method here.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 5, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.Generic.Dictionary<string, string> __gen_ret = (System.Collections.Generic.Dictionary<string, string>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string, string>));
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with three objects and a bool, and converts its result to a
        /// string-to-string dictionary.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> __Gen_Delegate_Imp181(object p0, object p1, object p2, bool p3)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p3);
            
            // Four arguments are counted: three objects and a trailing boolean.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.Generic.Dictionary<string, string> __gen_ret = (System.Collections.Generic.Dictionary<string, string>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string, string>));
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with two objects and a `RoleKey`, and returns its result as a
        /// string.
        /// </summary>
        public string __Gen_Delegate_Imp182(object p0, object p1, RoleKey p2)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            // The key uses the typed `Push` overload, while `p0` and `p1` use `PushAny`.
            translator.Push(L, p2);
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with an object, a bool and another object, and converts its
        /// result to a string-to-string dictionary.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> __Gen_Delegate_Imp183(object p0, bool p1, object p2)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            // The boolean sits between the two objects, so it becomes the second Lua parameter.
            XLua.LuaDLL.Lua.lua_pushboolean(L, p1);
            translator.PushAny(L, p2);
            
            // Three arguments are counted, and a failure throws before any conversion is
            // attempted.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.Generic.Dictionary<string, string> __gen_ret = (System.Collections.Generic.Dictionary<string, string>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string, string>));
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with an object, an int, a bool and an object, and converts its
        /// result to a string-to-string dictionary.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> __Gen_Delegate_Imp184(object p0, int p1, bool p2, object p3)
        {
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            // The integer and the boolean go straight to the Lua API between the two translator
            // pushes, which keeps the declared parameter order.
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
            XLua.LuaDLL.Lua.lua_pushboolean(L, p2);
            translator.PushAny(L, p3);
            
            // Four arguments are counted, matching the four pushes above.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The result is converted before `lua_settop` restores the entry height, as in the
            // other methods.
            System.Collections.Generic.Dictionary<string, string> __gen_ret = (System.Collections.Generic.Dictionary<string, string>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string, string>));
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
    }
}
