/*
 * Calls a Lua function from C# with one argument and returns its single result as a typed C#
 * value, in 41 methods that differ only in the return type they convert to. Each method takes the
 * raw Lua state and the translator from luaEnv, then pushes three things in order: the error
 * handler named by errorFuncRef, the Lua function held by luaReference, and the argument. It runs
 * them with lua_pcall. A nonzero status sends control to luaEnv.ThrowExceptionFromError; otherwise
 * the result is read through the translator and cast. The stack is then cut back to the height it
 * had before the handler was pushed.
 */
using System;
using XLua;
using RealStatePtr = System.IntPtr;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Runs the bridged Lua function on p0 and returns its one result as a
        /// SummonerDetailContext, following the push, call, read and reset order that every method
        /// below repeats.
        /// </summary>
        public SummonerDetailContext __Gen_Delegate_Imp408(object p0)
        {
            // rawL is the native pointer to the Lua state, and every LuaAPI call in this method
            // works on that state's stack.
            RealStatePtr L = luaEnv.rawL;
			// Pushes the error handler and keeps its stack index, from which all later positions
			// are counted. Example: with 3 values already on the stack, errFunc is 4, the function
			// goes to 5 and p0 to 6, and after the call the result sits at 5.
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            // Pushes the Lua function this bridge wraps directly above the handler, the slot
            // lua_pcall expects the callee to occupy below its arguments.
            LuaAPI.lua_getref(L, luaReference);
            // The argument goes on top. Because the parameter is typed object, the conversion to a
            // Lua value is left to the translator.
            translator.PushAny(L, p0);
			
            // Asks for one argument and one result, with the handler at errFunc. Lua removes the
            // function and argument and, on success, leaves exactly one value at errFunc + 1. It
            // pads with nil if the function returned nothing and drops any extra results.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            // On a nonzero status the slot at errFunc + 1 holds an error value instead of a
            // result, and errFunc - 1 is handed over as the stack height from before this call.
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // typeof(SummonerDetailContext) gives the translator the target type. The explicit
            // cast still throws InvalidCastException if the object it returns is of an unrelated
            // type.
            SummonerDetailContext __gen_ret = (SummonerDetailContext)translator.GetObject(L, errFunc + 1, typeof(SummonerDetailContext));
            // Drops both the result and the handler. The read must come first, because after this
            // call errFunc + 1 is no longer part of the stack.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public DiamondExchangeContext __Gen_Delegate_Imp409(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			// The handler is pushed before the function so its index stays below everything
			// lua_pcall consumes and is still valid when the call returns.
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Worked from an empty stack: handler at 1, function at 2, argument at 3. After the
            // call the DiamondExchangeContext result is at 2, and settop(0) empties the stack
            // again.
            DiamondExchangeContext __gen_ret = (DiamondExchangeContext)translator.GetObject(L, errFunc + 1, typeof(DiamondExchangeContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public CorrectSummonerNameContext __Gen_Delegate_Imp410(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // Status 0 means success. The check treats every other code lua_pcall can return in
            // the same way, without telling them apart.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The result slot is fixed at errFunc + 1, one above the handler, because the function
            // and its argument are already gone from the stack.
            CorrectSummonerNameContext __gen_ret = (CorrectSummonerNameContext)translator.GetObject(L, errFunc + 1, typeof(CorrectSummonerNameContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public ExchangeCodeContext __Gen_Delegate_Imp411(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            // Nothing of the Lua function is held on the C# side. luaReference is resolved onto
            // the stack anew on every call, so the method runs whatever that reference points to
            // at call time.
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // With 7 values on the stack beforehand: errFunc is 8, the ExchangeCodeContext result
            // is read at 9, and settop(7) restores the original height.
            ExchangeCodeContext __gen_ret = (ExchangeCodeContext)translator.GetObject(L, errFunc + 1, typeof(ExchangeCodeContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public CorrectSummonerIconContext __Gen_Delegate_Imp412(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // The final argument of lua_pcall is an absolute index, not an offset from the top,
            // which is why errFunc can be passed unchanged after two more values were pushed.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            CorrectSummonerIconContext __gen_ret = (CorrectSummonerIconContext)translator.GetObject(L, errFunc + 1, typeof(CorrectSummonerIconContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public EmailContext __Gen_Delegate_Imp413(object p0)
        {
            // The state pointer is read from luaEnv on each call rather than kept in a field of
            // this bridge.
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // If the Lua function raises an error, the handler at errFunc runs first, and its
            // return value, not the raw error, is what ends up at errFunc + 1.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EmailContext __gen_ret = (EmailContext)translator.GetObject(L, errFunc + 1, typeof(EmailContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public SimEmailContext __Gen_Delegate_Imp414(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // LuaDLL.Lua here is the same class the LuaAPI alias names at the top of the file, so
            // this call goes through the same binding as the other stack calls.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SimEmailContext __gen_ret = (SimEmailContext)translator.GetObject(L, errFunc + 1, typeof(SimEmailContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PurchaseGoldCoinContext __Gen_Delegate_Imp415(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // GetObject does not pop the value it reads, so the PurchaseGoldCoinContext result
            // stays on the stack until the settop on the next line removes it.
            PurchaseGoldCoinContext __gen_ret = (PurchaseGoldCoinContext)translator.GetObject(L, errFunc + 1, typeof(PurchaseGoldCoinContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public SettingSystemContext __Gen_Delegate_Imp416(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // With 1 value on the stack beforehand, the handler is at 2 and the
            // SettingSystemContext result is read at 3. settop(1) then leaves only the original
            // value.
            SettingSystemContext __gen_ret = (SettingSystemContext)translator.GetObject(L, errFunc + 1, typeof(SettingSystemContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PagePvpTeamContext __Gen_Delegate_Imp417(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // If the Lua function returns no value, errFunc + 1 still holds nil because one result
            // was requested, so the read below never reaches past the top of the stack.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            PagePvpTeamContext __gen_ret = (PagePvpTeamContext)translator.GetObject(L, errFunc + 1, typeof(PagePvpTeamContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PagePvpFightContext __Gen_Delegate_Imp418(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            // p0 is the only value pushed after the function, matching the argument count 1 given
            // to lua_pcall. Pushing another value without raising that count would shift what the
            // callee receives.
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            PagePvpFightContext __gen_ret = (PagePvpFightContext)translator.GetObject(L, errFunc + 1, typeof(PagePvpFightContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageLeaderboardContext __Gen_Delegate_Imp419(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            PageLeaderboardContext __gen_ret = (PageLeaderboardContext)translator.GetObject(L, errFunc + 1, typeof(PageLeaderboardContext));
            // Restores the height to errFunc - 1 whatever value was read, and has to stay after
            // the read that uses errFunc + 1.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageMissionInfoContext __Gen_Delegate_Imp420(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The translator taken from luaEnv at the start reads this value, pairing it with the
            // same state the value lives in.
            PageMissionInfoContext __gen_ret = (PageMissionInfoContext)translator.GetObject(L, errFunc + 1, typeof(PageMissionInfoContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public SelectHeroStoneContext __Gen_Delegate_Imp421(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            // The single argument sits at errFunc + 2 just before the call and is consumed by it.
            // Nothing of p0 remains on the stack afterwards.
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // With 2 values on the stack beforehand, the SelectHeroStoneContext result is read at
            // 4, one above the handler at 3.
            SelectHeroStoneContext __gen_ret = (SelectHeroStoneContext)translator.GetObject(L, errFunc + 1, typeof(SelectHeroStoneContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public showWishRewardContext __Gen_Delegate_Imp422(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The requested type and the cast target are the same type here,
            // showWishRewardContext, as in every method of this class.
            showWishRewardContext __gen_ret = (showWishRewardContext)translator.GetObject(L, errFunc + 1, typeof(showWishRewardContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public WishRecordContext __Gen_Delegate_Imp423(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // Only the status is inspected before reading. A successful call that returned nil
            // still reaches the read below with nil in the result slot.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            WishRecordContext __gen_ret = (WishRecordContext)translator.GetObject(L, errFunc + 1, typeof(WishRecordContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public HuntFightPageContext __Gen_Delegate_Imp424(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            // The function is pushed after the handler and before the argument. Swapping these
            // pushes would make lua_pcall call the wrong stack slot.
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            HuntFightPageContext __gen_ret = (HuntFightPageContext)translator.GetObject(L, errFunc + 1, typeof(HuntFightPageContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public GuildFightContext __Gen_Delegate_Imp425(object p0)
        {
            // The three values fetched at the start are locals only, so no state is shared between
            // calls except what luaEnv itself holds.
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Reads the single result into a GuildFightContext. If the cast fails, the exception
            // is raised before the settop on the next line runs.
            GuildFightContext __gen_ret = (GuildFightContext)translator.GetObject(L, errFunc + 1, typeof(GuildFightContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public StarDetailContext __Gen_Delegate_Imp426(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // With 5 values on the stack beforehand: handler at 6, function at 7, argument at 8,
            // StarDetailContext result at 7, and settop(5) afterwards.
            StarDetailContext __gen_ret = (StarDetailContext)translator.GetObject(L, errFunc + 1, typeof(StarDetailContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public StarTrekContext __Gen_Delegate_Imp427(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // errFunc + 1 is where the callee stood before the call. lua_pcall replaces the callee
            // and its argument with the one requested result in that position.
            StarTrekContext __gen_ret = (StarTrekContext)translator.GetObject(L, errFunc + 1, typeof(StarTrekContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public MeiZuRewardContent __Gen_Delegate_Imp428(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // Returns exactly one status. Any nonzero value means the MeiZuRewardContent path
            // below is skipped in favour of the error branch.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            MeiZuRewardContent __gen_ret = (MeiZuRewardContent)translator.GetObject(L, errFunc + 1, typeof(MeiZuRewardContent));
            // Trims the stack down to errFunc - 1, which removes two values: the handler and the
            // result.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageItemInfoContext __Gen_Delegate_Imp429(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // Once lua_pcall returns, the stack holds exactly two values above the original top:
            // the handler and either the result or the error value.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The PageItemInfoContext conversion reads from a fixed slot. If the stack grew during
            // the call, only values above errFunc + 1 are affected, and settop removes those too.
            PageItemInfoContext __gen_ret = (PageItemInfoContext)translator.GetObject(L, errFunc + 1, typeof(PageItemInfoContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageItemSellContext __Gen_Delegate_Imp430(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            // p0 is passed as it was received. No check or conversion happens here beyond what
            // PushAny does.
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            PageItemSellContext __gen_ret = (PageItemSellContext)translator.GetObject(L, errFunc + 1, typeof(PageItemSellContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageStarUpSuccessContext __Gen_Delegate_Imp431(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // With 10 values on the stack beforehand, the PageStarUpSuccessContext result is at 12
            // and settop(10) drops it together with the handler at 11.
            PageStarUpSuccessContext __gen_ret = (PageStarUpSuccessContext)translator.GetObject(L, errFunc + 1, typeof(PageStarUpSuccessContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageQualityUpSuccessContext __Gen_Delegate_Imp432(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // nresults 1 makes the result position predictable: it does not depend on how many
            // values the Lua function actually returned.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            PageQualityUpSuccessContext __gen_ret = (PageQualityUpSuccessContext)translator.GetObject(L, errFunc + 1, typeof(PageQualityUpSuccessContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageBlackSmithContext __Gen_Delegate_Imp433(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            // luaReference is pushed with lua_getref and consumed by lua_pcall, so the call leaves
            // no copy of the function behind on the stack.
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The translator is given the target type so it can build or look up a
            // PageBlackSmithContext rather than a general object.
            PageBlackSmithContext __gen_ret = (PageBlackSmithContext)translator.GetObject(L, errFunc + 1, typeof(PageBlackSmithContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageEquipAdvanceSuccessContext __Gen_Delegate_Imp434(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            // The argument count and stack layout here match every sibling method. Only the return
            // type sets this method apart.
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // With 4 values on the stack beforehand: errFunc is 5, the
            // PageEquipAdvanceSuccessContext result is read at 6, and settop(4) follows.
            PageEquipAdvanceSuccessContext __gen_ret = (PageEquipAdvanceSuccessContext)translator.GetObject(L, errFunc + 1, typeof(PageEquipAdvanceSuccessContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageStoreContext __Gen_Delegate_Imp435(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			// errFunc is both the handler's position and the base for the other offsets: errFunc +
			// 1 for the result and errFunc - 1 for the restored height.
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Converts the value still sitting one above the handler into a PageStoreContext
            // before the stack is trimmed.
            PageStoreContext __gen_ret = (PageStoreContext)translator.GetObject(L, errFunc + 1, typeof(PageStoreContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageStoreItemInfoContext __Gen_Delegate_Imp436(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // After an error the slot above the handler holds the handler's output, so the result
            // read below is never attempted on an error value.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            PageStoreItemInfoContext __gen_ret = (PageStoreItemInfoContext)translator.GetObject(L, errFunc + 1, typeof(PageStoreItemInfoContext));
            // The stack drop to errFunc - 1 happens only on this success path, after the
            // PageStoreItemInfoContext value is safely in a local.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageTalentContext __Gen_Delegate_Imp437(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            // The argument must be the last push before lua_pcall. A value pushed later would be
            // taken as the argument instead.
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // With 6 values on the stack beforehand: handler at 7, PageTalentContext result at 8,
            // and settop(6) afterwards.
            PageTalentContext __gen_ret = (PageTalentContext)translator.GetObject(L, errFunc + 1, typeof(PageTalentContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageUpStarInfoContext __Gen_Delegate_Imp438(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            // The same translator that pushes p0 here reads the result back below, so both
            // directions of conversion go through one object.
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            PageUpStarInfoContext __gen_ret = (PageUpStarInfoContext)translator.GetObject(L, errFunc + 1, typeof(PageUpStarInfoContext));
            // Leaves the stack at errFunc - 1, as it was before load_error_func. Repeated calls
            // therefore do not grow the stack.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageActivityContext __Gen_Delegate_Imp439(object p0)
        {
            // The error handler is fetched by errorFuncRef on each call, like the function itself,
            // rather than being left on the stack between calls.
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The PageActivityContext value is at errFunc + 1 because the handler sits below it
            // and nothing else remains from the call.
            PageActivityContext __gen_ret = (PageActivityContext)translator.GetObject(L, errFunc + 1, typeof(PageActivityContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageDailyTaskContext __Gen_Delegate_Imp440(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // Passes errFunc so that a failure is routed through the handler before lua_pcall
            // returns the nonzero status checked below.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            PageDailyTaskContext __gen_ret = (PageDailyTaskContext)translator.GetObject(L, errFunc + 1, typeof(PageDailyTaskContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PagePictureContext __Gen_Delegate_Imp441(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // With 2 values on the stack beforehand: handler at 3, function at 4, argument at 5,
            // PagePictureContext result at 4, and settop(2).
            PagePictureContext __gen_ret = (PagePictureContext)translator.GetObject(L, errFunc + 1, typeof(PagePictureContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageMopUpContext __Gen_Delegate_Imp442(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            // Pushes the referenced Lua function that produces the PageMopUpContext, one slot
            // above the handler at errFunc.
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            PageMopUpContext __gen_ret = (PageMopUpContext)translator.GetObject(L, errFunc + 1, typeof(PageMopUpContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageMidasContext __Gen_Delegate_Imp443(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // The call reports failure only through its return code, which the next line inspects
            // before any result is read.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The PageMidasContext read happens only after a zero status, so it never converts an
            // error value as if it were a result.
            PageMidasContext __gen_ret = (PageMidasContext)translator.GetObject(L, errFunc + 1, typeof(PageMidasContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageMidasRoomContext __Gen_Delegate_Imp444(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            // The reference is pushed here, after the handler; the index lua_pcall receives for
            // the handler was fixed by load_error_func above.
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            PageMidasRoomContext __gen_ret = (PageMidasRoomContext)translator.GetObject(L, errFunc + 1, typeof(PageMidasRoomContext));
            // Removes the PageMidasRoomContext result and the handler together, the last stack
            // change this method makes.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageLuckyContext __Gen_Delegate_Imp445(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            // The single argument p0 is pushed last, directly above the function, forming the call
            // frame for lua_pcall.
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // With 8 values on the stack beforehand: handler at 9, PageLuckyContext result at 10,
            // and settop(8) afterwards.
            PageLuckyContext __gen_ret = (PageLuckyContext)translator.GetObject(L, errFunc + 1, typeof(PageLuckyContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageLuckyPreviewContext __Gen_Delegate_Imp446(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // One argument in, one result out, handler at errFunc: the same three counts used by
            // every method in this class.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The PageLuckyPreviewContext conversion takes the value where the call left it and
            // does not move or pop it.
            PageLuckyPreviewContext __gen_ret = (PageLuckyPreviewContext)translator.GetObject(L, errFunc + 1, typeof(PageLuckyPreviewContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageGetHeroContext __Gen_Delegate_Imp447(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            // A nonzero status from this call skips the read and settop on the success path,
            // handing errFunc - 1 to the error branch instead.
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            PageGetHeroContext __gen_ret = (PageGetHeroContext)translator.GetObject(L, errFunc + 1, typeof(PageGetHeroContext));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public PageBuyPowerContext __Gen_Delegate_Imp448(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
			int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			ObjectTranslator translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Reads the final result as a PageBuyPowerContext from errFunc + 1, just above the
            // handler.
            PageBuyPowerContext __gen_ret = (PageBuyPowerContext)translator.GetObject(L, errFunc + 1, typeof(PageBuyPowerContext));
            // Restores the stack to errFunc - 1, balancing the handler, function and argument
            // pushed at the start of this method.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
    }
}
