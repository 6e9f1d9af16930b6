/*
 * Each method runs one Lua function, the one held by the bridge's luaReference, as a typed C# call
 * and returns its result. Every method follows the same sequence on the shared Lua state
 * luaEnv.rawL. It pushes the error handler named by errorFuncRef, then the target function, then
 * the arguments from left to right. It then runs lua_pcall, sends a nonzero status to
 * luaEnv.ThrowExceptionFromError, reads any result, and cuts the stack back to its height before
 * the call. The methods differ in the number and types of their arguments and in how the single
 * result, if any, is converted.
 */
using System;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the Lua function with one argument and converts its one return value to
        /// PageTimeLuckyContext; the stack steps spelled out here are the ones every later method
        /// repeats.
        /// </summary>
        public PageTimeLuckyContext __Gen_Delegate_Imp531(object p0)
        {
			// errFunc is used as the stack slot of the handler just pushed: the first result later
			// lands at errFunc + 1, and errFunc - 1 is the height before this method touched the
			// stack. Example: with 3 values already on the stack, the handler sits at 4, the
			// function at 5 and p0 at 6; after the call the result occupies slot 5.
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			// The function has to go on after the handler and before any argument, because
			// lua_pcall calls the value lying directly below its nargs arguments.
			LuaAPI.lua_getref(L, luaReference);
			// PushAny takes a plain object, so how p0 looks on the Lua side depends on how the
			// translator treats its runtime type.
			translator.PushAny(L, p0);
			// One result is requested, and Lua pads with nil or drops extras, so after a
			// successful call slot errFunc + 1 holds exactly one value; passing errFunc makes Lua
			// run that handler on a runtime error.
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			// A nonzero status means the Lua function raised an error and the slot above the
			// handler holds the handler's output rather than a return value, so the error goes to
			// ThrowExceptionFromError together with the pre-call height errFunc - 1.
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			// The explicit cast throws InvalidCastException if GetObject yields an object of
			// another type, while a null result passes through as null.
			PageTimeLuckyContext __gen_ret = (PageTimeLuckyContext)translator.GetObject(L, errFunc + 1, typeof(PageTimeLuckyContext));
			// The result must be read before this line, because resetting the top to errFunc - 1
			// discards the handler and the result; without it each call would leave two extra
			// slots on the shared stack.
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// Same one-argument call as above, with the result converted to PageServerWelfareContext.
        /// </summary>
        public PageServerWelfareContext __Gen_Delegate_Imp532(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PageServerWelfareContext __gen_ret = (PageServerWelfareContext)translator.GetObject(L, errFunc + 1, typeof(PageServerWelfareContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// Only the type given to GetObject and the cast differ from the methods above, so changing
        /// this return type means changing both together.
        /// </summary>
        public PageXuYuanChiContext __Gen_Delegate_Imp533(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PageXuYuanChiContext __gen_ret = (PageXuYuanChiContext)translator.GetObject(L, errFunc + 1, typeof(PageXuYuanChiContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// The argument count 1 passed to lua_pcall must match the single PushAny call; a mismatch
        /// would make Lua treat a different stack value as the function.
        /// </summary>
        public PageIntegralGiftContext __Gen_Delegate_Imp534(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PageIntegralGiftContext __gen_ret = (PageIntegralGiftContext)translator.GetObject(L, errFunc + 1, typeof(PageIntegralGiftContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// Returns PageLHJContext through the same GetObject-then-cast step on slot errFunc + 1.
        /// </summary>
        public PageLHJContext __Gen_Delegate_Imp535(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PageLHJContext __gen_ret = (PageLHJContext)translator.GetObject(L, errFunc + 1, typeof(PageLHJContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// One-argument call returning PageResFindContext; the stack is back at its starting height
        /// before the value is returned.
        /// </summary>
        public PageResFindContext __Gen_Delegate_Imp536(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PageResFindContext __gen_ret = (PageResFindContext)translator.GetObject(L, errFunc + 1, typeof(PageResFindContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// One-argument call whose result is converted to PageConvertStoneContext.
        /// </summary>
        public PageConvertStoneContext __Gen_Delegate_Imp537(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PageConvertStoneContext __gen_ret = (PageConvertStoneContext)translator.GetObject(L, errFunc + 1, typeof(PageConvertStoneContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// One-argument call whose result is converted to PageHeroResetContext.
        /// </summary>
        public PageHeroResetContext __Gen_Delegate_Imp538(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PageHeroResetContext __gen_ret = (PageHeroResetContext)translator.GetObject(L, errFunc + 1, typeof(PageHeroResetContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// The return type here is WorldFightFieldLog, not one of the Page context types, but the
        /// conversion is done the same way.
        /// </summary>
        public WorldFightFieldLog __Gen_Delegate_Imp539(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			WorldFightFieldLog __gen_ret = (WorldFightFieldLog)translator.GetObject(L, errFunc + 1, typeof(WorldFightFieldLog));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// One-argument call returning PageWashContext.
        /// </summary>
        public PageWashContext __Gen_Delegate_Imp540(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PageWashContext __gen_ret = (PageWashContext)translator.GetObject(L, errFunc + 1, typeof(PageWashContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// One-argument call returning PageClimbTowerContext.
        /// </summary>
        public PageClimbTowerContext __Gen_Delegate_Imp541(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PageClimbTowerContext __gen_ret = (PageClimbTowerContext)translator.GetObject(L, errFunc + 1, typeof(PageClimbTowerContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// One-argument call returning PageTitleContext.
        /// </summary>
        public PageTitleContext __Gen_Delegate_Imp542(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PageTitleContext __gen_ret = (PageTitleContext)translator.GetObject(L, errFunc + 1, typeof(PageTitleContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// One-argument call returning PageCombineExchangeContext.
        /// </summary>
        public PageCombineExchangeContext __Gen_Delegate_Imp543(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PageCombineExchangeContext __gen_ret = (PageCombineExchangeContext)translator.GetObject(L, errFunc + 1, typeof(PageCombineExchangeContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// One-argument call returning BaseHeroFetersContext.
        /// </summary>
        public BaseHeroFetersContext __Gen_Delegate_Imp544(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			BaseHeroFetersContext __gen_ret = (BaseHeroFetersContext)translator.GetObject(L, errFunc + 1, typeof(BaseHeroFetersContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// One-argument call returning PageSerachTeamContext; the type name is used exactly as
        /// declared.
        /// </summary>
        public PageSerachTeamContext __Gen_Delegate_Imp545(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PageSerachTeamContext __gen_ret = (PageSerachTeamContext)translator.GetObject(L, errFunc + 1, typeof(PageSerachTeamContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// One-argument call returning PageInvitedTeamContext, the last of the object-converting
        /// one-argument methods.
        /// </summary>
        public PageInvitedTeamContext __Gen_Delegate_Imp546(object p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PageInvitedTeamContext __gen_ret = (PageInvitedTeamContext)translator.GetObject(L, errFunc + 1, typeof(PageInvitedTeamContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// Two arguments: p0 goes through PushAny and the MissionType value through the
        /// translator's typed Push overload, in that order, so the Lua function receives them as
        /// its first and second parameters.
        /// </summary>
        public int __Gen_Delegate_Imp547(object p0, MissionType p1)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			translator.Push(L, p1);
			// nargs is 2 to cover both pushes; one result is still requested.
			int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			// The result is read as an integer with xlua_tointeger rather than through the
			// translator.
			int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// Takes the same arguments as the int-returning method above but converts the result to
        /// System.Collections.IEnumerator, with the same cast behaviour as the context-returning
        /// methods.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp548(object p0, MissionType p1)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			translator.Push(L, p1);
			int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// Seven arguments and no result: lua_pcall is asked for 0 results, so after success only
        /// the handler remains above the pre-call height, and the closing settop removes it.
        /// </summary>
        public void __Gen_Delegate_Imp549(object p0, object p1, object p2, object p3, object p4, bool p5, object p6)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			translator.PushAny(L, p1);
			translator.PushAny(L, p2);
			translator.PushAny(L, p3);
			translator.PushAny(L, p4);
			// The bool is pushed as a native Lua boolean rather than through the translator, and
			// it keeps sixth place among the seven arguments.
			LuaAPI.lua_pushboolean(L, p5);
			translator.PushAny(L, p6);
			int __gen_error = LuaAPI.lua_pcall(L, 7, 0, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Seven object arguments, each through PushAny, with no result; nargs 7 matches the seven
        /// pushes.
        /// </summary>
        public void __Gen_Delegate_Imp550(object p0, object p1, object p2, object p3, object p4, object p5, object p6)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			translator.PushAny(L, p1);
			translator.PushAny(L, p2);
			translator.PushAny(L, p3);
			translator.PushAny(L, p4);
			translator.PushAny(L, p5);
			translator.PushAny(L, p6);
			int __gen_error = LuaAPI.lua_pcall(L, 7, 0, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Ten arguments and no result; the two bools sit at positions eight and nine, between the
        /// seven objects and p9.
        /// </summary>
        public void __Gen_Delegate_Imp551(object p0, object p1, object p2, object p3, object p4, object p5, object p6, bool p7, bool p8, object p9)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			translator.PushAny(L, p1);
			translator.PushAny(L, p2);
			translator.PushAny(L, p3);
			translator.PushAny(L, p4);
			translator.PushAny(L, p5);
			translator.PushAny(L, p6);
			LuaAPI.lua_pushboolean(L, p7);
			LuaAPI.lua_pushboolean(L, p8);
			translator.PushAny(L, p9);
			// 10 counts the seven PushAny calls, the two booleans and the trailing p9.
			int __gen_error = LuaAPI.lua_pcall(L, 10, 0, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Ten arguments where a single bool at position eight is followed by two objects; it
        /// differs from the method above only in how p8 is pushed.
        /// </summary>
        public void __Gen_Delegate_Imp552(object p0, object p1, object p2, object p3, object p4, object p5, object p6, bool p7, object p8, object p9)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			translator.PushAny(L, p1);
			translator.PushAny(L, p2);
			translator.PushAny(L, p3);
			translator.PushAny(L, p4);
			translator.PushAny(L, p5);
			translator.PushAny(L, p6);
			LuaAPI.lua_pushboolean(L, p7);
			translator.PushAny(L, p8);
			translator.PushAny(L, p9);
			int __gen_error = LuaAPI.lua_pcall(L, 10, 0, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Seven arguments ending in two native booleans; nothing is returned.
        /// </summary>
        public void __Gen_Delegate_Imp553(object p0, object p1, object p2, object p3, object p4, bool p5, bool p6)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			translator.PushAny(L, p1);
			translator.PushAny(L, p2);
			translator.PushAny(L, p3);
			translator.PushAny(L, p4);
			LuaAPI.lua_pushboolean(L, p5);
			LuaAPI.lua_pushboolean(L, p6);
			int __gen_error = LuaAPI.lua_pcall(L, 7, 0, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Eight arguments: seven objects and then one boolean; nargs must stay at 8 if a parameter
        /// is added or removed.
        /// </summary>
        public void __Gen_Delegate_Imp554(object p0, object p1, object p2, object p3, object p4, object p5, object p6, bool p7)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			translator.PushAny(L, p1);
			translator.PushAny(L, p2);
			translator.PushAny(L, p3);
			translator.PushAny(L, p4);
			translator.PushAny(L, p5);
			translator.PushAny(L, p6);
			LuaAPI.lua_pushboolean(L, p7);
			int __gen_error = LuaAPI.lua_pcall(L, 8, 0, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Nine arguments: seven objects and two trailing booleans.
        /// </summary>
        public void __Gen_Delegate_Imp555(object p0, object p1, object p2, object p3, object p4, object p5, object p6, bool p7, bool p8)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			translator.PushAny(L, p1);
			translator.PushAny(L, p2);
			translator.PushAny(L, p3);
			translator.PushAny(L, p4);
			translator.PushAny(L, p5);
			translator.PushAny(L, p6);
			LuaAPI.lua_pushboolean(L, p7);
			LuaAPI.lua_pushboolean(L, p8);
			int __gen_error = LuaAPI.lua_pcall(L, 9, 0, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Thirteen arguments mixing an integer, booleans and objects; the push order defines the
        /// Lua parameter order, so any reordering here must also happen on the Lua side.
        /// </summary>
        public void __Gen_Delegate_Imp556(object p0, int p1, object p2, object p3, object p4, object p5, object p6, bool p7, object p8, object p9, object p10, object p11, bool p12)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			// The int is pushed as a Lua integer with xlua_pushinteger, so it does not go through
			// the translator.
			LuaAPI.xlua_pushinteger(L, p1);
			translator.PushAny(L, p2);
			translator.PushAny(L, p3);
			translator.PushAny(L, p4);
			translator.PushAny(L, p5);
			translator.PushAny(L, p6);
			LuaAPI.lua_pushboolean(L, p7);
			translator.PushAny(L, p8);
			translator.PushAny(L, p9);
			translator.PushAny(L, p10);
			translator.PushAny(L, p11);
			LuaAPI.lua_pushboolean(L, p12);
			// 13 = 1 (p0) + 1 (p1) + 5 (p2 to p6) + 1 (p7) + 4 (p8 to p11) + 1 (p12).
			int __gen_error = LuaAPI.lua_pcall(L, 13, 0, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Five arguments: the PressDirection enum goes through the typed Push overload, the bool
        /// goes on natively, and the rest go through PushAny.
        /// </summary>
        public void __Gen_Delegate_Imp557(object p0, bool p1, object p2, object p3, PressDirection p4)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			LuaAPI.lua_pushboolean(L, p1);
			translator.PushAny(L, p2);
			translator.PushAny(L, p3);
			translator.Push(L, p4);
			int __gen_error = LuaAPI.lua_pcall(L, 5, 0, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Six arguments, including two enum values (PressDirection and PressShowType), each pushed
        /// with the typed Push overload.
        /// </summary>
        public void __Gen_Delegate_Imp558(object p0, bool p1, object p2, PressDirection p3, PressShowType p4, object p5)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			LuaAPI.lua_pushboolean(L, p1);
			translator.PushAny(L, p2);
			translator.Push(L, p3);
			translator.Push(L, p4);
			translator.PushAny(L, p5);
			int __gen_error = LuaAPI.lua_pcall(L, 6, 0, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Five arguments, including the nested CommonPageMgr.CostLimitType enum and an integer;
        /// one result is read as a boolean.
        /// </summary>
        public bool __Gen_Delegate_Imp559(object p0, CommonPageMgr.CostLimitType p1, int p2, object p3, object p4)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			translator.Push(L, p1);
			LuaAPI.xlua_pushinteger(L, p2);
			translator.PushAny(L, p3);
			translator.PushAny(L, p4);
			int __gen_error = LuaAPI.lua_pcall(L, 5, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			// lua_toboolean follows Lua truth rules: only nil and false give false, so a Lua
			// return of 0 or an empty string reads as true.
			bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// Four arguments and a string result; the float goes on as a Lua number with
        /// lua_pushnumber.
        /// </summary>
        public string __Gen_Delegate_Imp560(object p0, object p1, float p2, bool p3)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			translator.PushAny(L, p1);
			LuaAPI.lua_pushnumber(L, p2);
			LuaAPI.lua_pushboolean(L, p3);
			int __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			// The string is taken from the stack before the settop below pops the slot it
			// occupies.
			string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// Same as the method above without its second object argument: three arguments and a
        /// string result.
        /// </summary>
        public string __Gen_Delegate_Imp561(object p0, float p1, bool p2)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			LuaAPI.lua_pushnumber(L, p1);
			LuaAPI.lua_pushboolean(L, p2);
			int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// Two arguments and a UnityEngine.Color result.
        /// </summary>
        public UnityEngine.Color __Gen_Delegate_Imp562(object p0, int p1)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			LuaAPI.xlua_pushinteger(L, p1);
			int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			// The Color is filled through translator.Get with an out parameter instead of
			// GetObject and a cast.
			UnityEngine.Color __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// A single int argument and a HeroCamp result, which is read through translator.Get.
        /// </summary>
        public HeroCamp __Gen_Delegate_Imp563(int p0)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			// No object argument here: the integer is the only parameter, so nargs is 1.
			LuaAPI.xlua_pushinteger(L, p0);
			int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			HeroCamp __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
        /// <summary>
        /// Two arguments, the second a UserKey pushed with the typed Push overload; no result is
        /// requested.
        /// </summary>
        public void __Gen_Delegate_Imp564(object p0, UserKey p1)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			translator.Push(L, p1);
			int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Six arguments with no object first: two integers through xlua_pushinteger, two floats as
        /// Lua numbers and two objects, in declared order.
        /// </summary>
        public void __Gen_Delegate_Imp565(int p0, float p1, float p2, object p3, object p4, int p5)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			LuaAPI.xlua_pushinteger(L, p0);
			LuaAPI.lua_pushnumber(L, p1);
			LuaAPI.lua_pushnumber(L, p2);
			translator.PushAny(L, p3);
			translator.PushAny(L, p4);
			LuaAPI.xlua_pushinteger(L, p5);
			int __gen_error = LuaAPI.lua_pcall(L, 6, 0, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Pushes HeroCamp in the opposite direction to the method that returns it, with the typed
        /// Push overload; nothing is returned.
        /// </summary>
        public void __Gen_Delegate_Imp566(object p0, HeroCamp p1)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			translator.Push(L, p1);
			int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Three arguments, an object and two integers, and one result read as a string before the
        /// stack is restored.
        /// </summary>
        public string __Gen_Delegate_Imp567(object p0, int p1, int p2)
        {
			IntPtr L = luaEnv.rawL;int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			LuaAPI.xlua_pushinteger(L, p1);
			LuaAPI.xlua_pushinteger(L, p2);
			int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
			
			if (__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
        
	}
}
