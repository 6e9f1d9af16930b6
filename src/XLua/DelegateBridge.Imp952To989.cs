/*
 * Calls a Lua function held by reference from C#, passing one object argument and returning the
 * function's first result converted to a fixed C# type, with one method per return type. Each
 * method pushes the error handler, then the referenced function, then the argument, and runs
 * lua_pcall with that handler. It then converts the value left in the function's old slot and
 * trims the Lua stack back to its height on entry. All methods read the same shared state: luaEnv
 * with its raw state pointer and translator, plus the errorFuncRef and luaReference registry
 * handles. A Lua error leaves the method through luaEnv.ThrowExceptionFromError before any
 * conversion is tried.
 */
using System;
using XLua.LuaDLL;
using RealStatePtr = System.IntPtr;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        
        
        /// <summary>
        /// Invokes the Lua function stored under luaReference with p0 as its only argument and
        /// returns its first result as EZData.Collection&lt;CombineExchangeStoreItem&gt;. Every
        /// method below runs these same steps and differs only in the target type.
        /// </summary>
        public EZData.Collection<CombineExchangeStoreItem> __Gen_Delegate_Imp952(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            // load_error_func pushes the error handler found through errorFuncRef, and the method
            // uses the returned value as that handler's stack slot. Every later index is counted
            // from errFunc, so this push has to come first.
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            // The argument count is one pushed value plus no extra ones, and one result is
            // requested. Example: with 3 values already on the stack, the handler sits at 4
            // (errFunc), the function at 5 and p0 at 6. After the call the result sits at 5.
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // The single result replaces the function slot, errFunc + 1, so it is read from there.
            // The conversion happens before the stack is trimmed because the value is gone after
            // lua_settop.
            EZData.Collection<CombineExchangeStoreItem> __gen_ret = (EZData.Collection<CombineExchangeStoreItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<CombineExchangeStoreItem>));
            
            // Setting the top to errFunc - 1 drops both the result and the handler, leaving the
            // stack as it was on entry. In the example above the top goes back to 3.
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<CombineExchangeTaskItem> __Gen_Delegate_Imp953(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            // The function is pushed after the handler and right before the argument, because
            // lua_pcall finds the function just below its arguments. Swapping this with the
            // PushAny call would make Lua try to call p0.
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            // On failure lua_pcall puts the error value in the slot the result would use, errFunc
            // + 1. For that reason the status is checked before that slot is read as a collection.
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<CombineExchangeTaskItem> __gen_ret = (EZData.Collection<CombineExchangeTaskItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<CombineExchangeTaskItem>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<TitleTaskItem> __Gen_Delegate_Imp954(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            // p0 is declared as object, so PushAny chooses how to represent it in Lua from its
            // runtime type, not from any parameter type.
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // The typeof argument tells the translator which C# type to build from the Lua value.
            // The explicit cast then throws InvalidCastException if a non-null object of some
            // other type comes back.
            EZData.Collection<TitleTaskItem> __gen_ret = (EZData.Collection<TitleTaskItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<TitleTaskItem>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<TileTabItem> __Gen_Delegate_Imp955(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            // Requesting exactly one result means Lua pads with nil when the function returns
            // nothing and drops extra values when it returns several. Either way, the slot at
            // errFunc + 1 is filled after a successful call.
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<TileTabItem> __gen_ret = (EZData.Collection<TileTabItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<TileTabItem>));
            
            // This trim runs only on the success path. The error branch instead hands errFunc - 1,
            // the same entry height, to ThrowExceptionFromError.
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<DailyTaskActivityItem> __Gen_Delegate_Imp956(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            // Worked example: entering with an empty stack, the handler lands at slot 1, so
            // errFunc is 1, the function goes to 2 and p0 to 3. The result ends at 2, and
            // lua_settop(L, 0) empties the stack again.
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<DailyTaskActivityItem> __gen_ret = (EZData.Collection<DailyTaskActivityItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<DailyTaskActivityItem>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        /// <summary>
        /// Unlike the collection-returning methods around it, this one converts the result to a
        /// single BountyTaskContext. The stack handling is the same.
        /// </summary>
        public BountyTaskContext __Gen_Delegate_Imp957(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            BountyTaskContext __gen_ret = (BountyTaskContext)translator.GetObject(L, errFunc + 1, typeof(BountyTaskContext));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<BaseUnitContext> __Gen_Delegate_Imp958(object p0)
        {
            // L is read from luaEnv on each call rather than kept in a field, so the method works
            // on whatever raw state luaEnv holds at call time.
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            // The argument count passed to lua_pcall must match the number of values pushed here.
            // One PushAny call matches the 1 + 0 below.
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<BaseUnitContext> __gen_ret = (EZData.Collection<BaseUnitContext>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<BaseUnitContext>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<BountyTaskHeroItem> __Gen_Delegate_Imp959(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            // errFunc is passed as the message handler, so on failure Lua runs that handler before
            // unwinding. Its return value becomes the error value in the result slot.
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<BountyTaskHeroItem> __gen_ret = (EZData.Collection<BountyTaskHeroItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<BountyTaskHeroItem>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<BountyTaskCondition> __Gen_Delegate_Imp960(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // Converting before lua_settop matters: once the stack is trimmed, the Lua value at
            // errFunc + 1 is no longer on the stack and may be collected.
            EZData.Collection<BountyTaskCondition> __gen_ret = (EZData.Collection<BountyTaskCondition>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<BountyTaskCondition>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<GrowupFundItem> __Gen_Delegate_Imp961(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            // lua_getref pushes the value named by luaReference without removing it from the
            // registry, so the same method can be called again with the same function.
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<GrowupFundItem> __gen_ret = (EZData.Collection<GrowupFundItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<GrowupFundItem>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<HugemoenyRewardInfo> __Gen_Delegate_Imp962(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // The read slot is errFunc + 1 because lua_pcall replaces the function and all its
            // arguments with the results. A version with two arguments would still find its first
            // result at errFunc + 1.
            EZData.Collection<HugemoenyRewardInfo> __gen_ret = (EZData.Collection<HugemoenyRewardInfo>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<HugemoenyRewardInfo>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<HugemoenyRewardIcon> __Gen_Delegate_Imp963(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            // Example with two values already on the stack: the handler is at 3, the function at 4
            // and p0 at 5. lua_pcall consumes 4 and 5 and leaves the collection at 4, then
            // lua_settop(L, 2) removes slots 3 and 4.
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<HugemoenyRewardIcon> __gen_ret = (EZData.Collection<HugemoenyRewardIcon>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<HugemoenyRewardIcon>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<CumulativeChargeReward> __Gen_Delegate_Imp964(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            // Any nonzero status from lua_pcall, whether a runtime error, a memory error or an
            // error inside the handler, takes this same branch.
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<CumulativeChargeReward> __gen_ret = (EZData.Collection<CumulativeChargeReward>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<CumulativeChargeReward>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        /// <summary>
        /// Returns a single WorldBossMainPanel instead of a collection, converting the Lua
        /// function's first result directly to that type.
        /// </summary>
        public WorldBossMainPanel __Gen_Delegate_Imp965(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            WorldBossMainPanel __gen_ret = (WorldBossMainPanel)translator.GetObject(L, errFunc + 1, typeof(WorldBossMainPanel));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public WorldBossRobIntegralContext __Gen_Delegate_Imp966(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            // The handler is pushed below the function so that it stays on the stack after
            // lua_pcall removes the function and argument. The final lua_settop then clears it.
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            WorldBossRobIntegralContext __gen_ret = (WorldBossRobIntegralContext)translator.GetObject(L, errFunc + 1, typeof(WorldBossRobIntegralContext));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public WorldBossRuleInfo __Gen_Delegate_Imp967(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // The declared type appears in the signature, in the typeof passed to GetObject and in
            // the cast. Changing the return type means updating all three together.
            WorldBossRuleInfo __gen_ret = (WorldBossRuleInfo)translator.GetObject(L, errFunc + 1, typeof(WorldBossRuleInfo));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        /// <summary>
        /// Converts the first result to a single WorldBossOverNotice object. Any change to the push
        /// order must keep handler, then function, then argument, because errFunc + 1 and errFunc -
        /// 1 depend on it.
        /// </summary>
        public WorldBossOverNotice __Gen_Delegate_Imp968(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            WorldBossOverNotice __gen_ret = (WorldBossOverNotice)translator.GetObject(L, errFunc + 1, typeof(WorldBossOverNotice));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<WorldBossRobItemContext> __Gen_Delegate_Imp969(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // A failed conversion here is not routed through ThrowExceptionFromError. That branch
            // only handles a nonzero lua_pcall status.
            EZData.Collection<WorldBossRobItemContext> __gen_ret = (EZData.Collection<WorldBossRobItemContext>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<WorldBossRobItemContext>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        /// <summary>
        /// Returns one WorldBossRankItem. The method after next returns a collection of the same
        /// item type, and each needs its own signature because the conversion target is fixed per
        /// method.
        /// </summary>
        public WorldBossRankItem __Gen_Delegate_Imp970(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            WorldBossRankItem __gen_ret = (WorldBossRankItem)translator.GetObject(L, errFunc + 1, typeof(WorldBossRankItem));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public WorldBossHpContext __Gen_Delegate_Imp971(object p0)
        {
            // If a caller already has five values on the stack, errFunc is 6 and the function and
            // p0 sit at 7 and 8. The result lands at 7, and lua_settop(L, 5) leaves the caller's
            // five values untouched.
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            WorldBossHpContext __gen_ret = (WorldBossHpContext)translator.GetObject(L, errFunc + 1, typeof(WorldBossHpContext));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<WorldBossRankItem> __Gen_Delegate_Imp972(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // The translator is asked for the wrapping EZData.Collection type, not the element
            // type used by the single-item method above.
            EZData.Collection<WorldBossRankItem> __gen_ret = (EZData.Collection<WorldBossRankItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<WorldBossRankItem>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<WorldBossRewardItem> __Gen_Delegate_Imp973(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            // The argument goes on top of the function. Adding a parameter to a method like this
            // means another push here and a matching increase of the argument count in lua_pcall.
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<WorldBossRewardItem> __gen_ret = (EZData.Collection<WorldBossRewardItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<WorldBossRewardItem>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<OverNoticeItemData> __Gen_Delegate_Imp974(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<OverNoticeItemData> __gen_ret = (EZData.Collection<OverNoticeItemData>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<OverNoticeItemData>));
            
            // errFunc - 1 equals the height on entry only because load_error_func was the first
            // push. Any value pushed before it would shift this level.
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        /// <summary>
        /// Returns a single BaseEquipContext rather than a collection, exactly as the translator
        /// produced it, with no further check here.
        /// </summary>
        public BaseEquipContext __Gen_Delegate_Imp975(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            BaseEquipContext __gen_ret = (BaseEquipContext)translator.GetObject(L, errFunc + 1, typeof(BaseEquipContext));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public PressShowRewards __Gen_Delegate_Imp976(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            // lua_pcall runs the Lua function in protected mode, so a Lua error does not jump
            // through this C# frame. It comes back as a status code that the next line checks.
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            PressShowRewards __gen_ret = (PressShowRewards)translator.GetObject(L, errFunc + 1, typeof(PressShowRewards));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        /// <summary>
        /// Converts the first Lua result to a single PressShowBaseContext object.
        /// </summary>
        public PressShowBaseContext __Gen_Delegate_Imp977(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            PressShowBaseContext __gen_ret = (PressShowBaseContext)translator.GetObject(L, errFunc + 1, typeof(PressShowBaseContext));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<ChestStateInfor> __Gen_Delegate_Imp978(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            // lua_pcall consumes both the function and its one argument whether it succeeds or
            // fails. Afterwards a single value sits above the handler: either the result or the
            // error value.
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<ChestStateInfor> __gen_ret = (EZData.Collection<ChestStateInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<ChestStateInfor>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<MissionRewardItem> __Gen_Delegate_Imp979(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            // The same translator pushes p0 and later reads the returned collection, so both
            // directions go through one object mapping.
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<MissionRewardItem> __gen_ret = (EZData.Collection<MissionRewardItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<MissionRewardItem>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        /// <summary>
        /// Reads the first Lua result as EZData.Collection&lt;MissionStarItem&gt;. p0 is pushed as
        /// given, with no check before the call.
        /// </summary>
        public EZData.Collection<MissionStarItem> __Gen_Delegate_Imp980(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<MissionStarItem> __gen_ret = (EZData.Collection<MissionStarItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<MissionStarItem>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<ResFindItem> __Gen_Delegate_Imp981(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<ResFindItem> __gen_ret = (EZData.Collection<ResFindItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<ResFindItem>));
            
            // After this line the stack has the same height as on entry, so any stack indexes a
            // caller held before the call still point at the same values.
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<PictureRecommendItem> __Gen_Delegate_Imp982(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            // The handler is loaded from errorFuncRef on every call rather than left on the stack
            // between calls, so each call's stack use ends when it returns.
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<PictureRecommendItem> __gen_ret = (EZData.Collection<PictureRecommendItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<PictureRecommendItem>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<HeroItemContext> __Gen_Delegate_Imp983(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // Worked example: with ten values on entry, errFunc is 11 and the result is read from
            // 12. The same offsets hold for any entry height.
            EZData.Collection<HeroItemContext> __gen_ret = (EZData.Collection<HeroItemContext>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<HeroItemContext>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<EquipItemContext> __Gen_Delegate_Imp984(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<EquipItemContext> __gen_ret = (EZData.Collection<EquipItemContext>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<EquipItemContext>));
            
            // On success this removes exactly two slots: the handler at errFunc and the result at
            // errFunc + 1.
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        /// <summary>
        /// Returns EZData.Collection&lt;FeterHeroInfor&gt;. Apart from that type every line matches
        /// the other methods, so a change to the shared sequence has to be made in each of them.
        /// </summary>
        public EZData.Collection<FeterHeroInfor> __Gen_Delegate_Imp985(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<FeterHeroInfor> __gen_ret = (EZData.Collection<FeterHeroInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<FeterHeroInfor>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<FeterStarInfor> __Gen_Delegate_Imp986(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // Only the value at errFunc + 1 is converted. Anything else above the entry height is
            // left for lua_settop to discard.
            EZData.Collection<FeterStarInfor> __gen_ret = (EZData.Collection<FeterStarInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<FeterStarInfor>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<StoreItemCtx> __Gen_Delegate_Imp987(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            // Pushing p0 after lua_getref puts it at errFunc + 2, directly above the function,
            // which is where lua_pcall takes its single argument from.
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<StoreItemCtx> __gen_ret = (EZData.Collection<StoreItemCtx>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<StoreItemCtx>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        public EZData.Collection<HeroIconBaseModel> __Gen_Delegate_Imp988(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            // ThrowExceptionFromError is given the entry height, not the error value's slot. At
            // this point the error value itself sits at errFunc + 1.
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            EZData.Collection<HeroIconBaseModel> __gen_ret = (EZData.Collection<HeroIconBaseModel>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<HeroIconBaseModel>));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
        /// <summary>
        /// Converts the first result of the referenced Lua function to a single AvatarContext.
        /// </summary>
        public AvatarContext __Gen_Delegate_Imp989(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = Lua.load_error_func(L, this.errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1 + 0, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            AvatarContext __gen_ret = (AvatarContext)translator.GetObject(L, errFunc + 1, typeof(AvatarContext));
            
            Lua.lua_settop(L, errFunc-1);
            return __gen_ret;
        }
        
        
    }
}
