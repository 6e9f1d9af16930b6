/*
 * Calls a Lua function from C# through typed adapter methods, one per return type, each taking a
 * single object argument. Every method runs the same steps on the shared Lua state. It pushes the
 * error handler from errorFuncRef, then the function held by luaReference, then the argument
 * through the translator. It then runs lua_pcall with one argument and one result, and converts
 * that result to the method's return type. Stack slots are read and reset relative to the
 * handler's index, so these steps must stay in this order. The methods differ only in the C# type
 * requested from translator.GetObject and cast to.
 */
namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the Lua function with p0 and returns its single result as an
        /// EZData.Collection&lt;RbRankInfor&gt;; p0 arrives as object and is handed to PushAny
        /// unchanged.
        /// </summary>
        public EZData.Collection<RbRankInfor> __Gen_Delegate_Imp1067(object p0)
        {
            // All work goes through the raw state of luaEnv, the same Lua stack that every method
            // in this class uses.
            var L = luaEnv.rawL;
            // The handler goes on the stack first and its index is kept; every later index in this
            // method is computed from errFunc. Example: with 3 values already on the stack, the
            // handler sits at 4, the function at 5 and p0 at 6.
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            // The function must sit directly above the handler and below the argument, because
            // lua_pcall takes the function from just beneath its arguments.
            LuaDLL.Lua.lua_getref(L, luaReference);
            // p0 becomes the single argument counted by the 1 passed to lua_pcall below.
            translator.PushAny(L, p0);
    
            // One argument, one result: Lua pads with nil or drops extra returns, so exactly one
            // value replaces the function and argument, at errFunc + 1. Runtime errors go to the
            // handler at errFunc.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            // A nonzero status means the Lua call raised an error; ThrowExceptionFromError is
            // given errFunc - 1, the stack height from before this method pushed anything.
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Reads the one result at errFunc + 1 (5 in the example above). This is a direct cast,
            // so an object of another type from GetObject raises InvalidCastException.
            EZData.Collection<RbRankInfor> __gen_ret = (EZData.Collection<RbRankInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<RbRankInfor>));
            // Cuts the stack back to errFunc - 1, dropping the handler and the result together, so
            // the call leaves the stack as tall as it found it; in the example the top returns to
            // 3.
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            // The conversion is done before lua_settop, because after it the slot at errFunc + 1
            // is gone.
            return __gen_ret;
        }

        /// <summary>
        /// Same sequence as __Gen_Delegate_Imp1067, but the single Lua result is converted to one
        /// RbRankInfor rather than a collection of them.
        /// </summary>
        public RbRankInfor __Gen_Delegate_Imp1068(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // GetObject is asked for typeof(RbRankInfor) and the result is cast to the same type;
            // both must name one type or the cast can fail.
            RbRankInfor __gen_ret = (RbRankInfor)translator.GetObject(L, errFunc + 1, typeof(RbRankInfor));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Calls the referenced Lua function with p0 and returns its one result as StarUpHead; the
        /// status check runs before any conversion is attempted.
        /// </summary>
        public StarUpHead __Gen_Delegate_Imp1069(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            StarUpHead __gen_ret = (StarUpHead)translator.GetObject(L, errFunc + 1, typeof(StarUpHead));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns the Lua result as EZData.Collection&lt;StarUpAttrPair&gt;; the saved errFunc
        /// lets both the read at errFunc + 1 and the reset to errFunc - 1 find their slots.
        /// </summary>
        public EZData.Collection<StarUpAttrPair> __Gen_Delegate_Imp1070(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Index errFunc + 1 is the slot the function itself occupied before lua_pcall replaced
            // it with the result.
            EZData.Collection<StarUpAttrPair> __gen_ret = (EZData.Collection<StarUpAttrPair>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<StarUpAttrPair>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;MeiZuRewardInfor&gt;; the function is pushed after the
        /// handler and before p0, the layout lua_pcall needs for one argument.
        /// </summary>
        public EZData.Collection<MeiZuRewardInfor> __Gen_Delegate_Imp1071(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<MeiZuRewardInfor> __gen_ret = (EZData.Collection<MeiZuRewardInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<MeiZuRewardInfor>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;WorldFightFieldGoHomeItem&gt;. If the Lua function returns
        /// nothing, one value (nil) still lands at errFunc + 1, because exactly one result was
        /// requested.
        /// </summary>
        public EZData.Collection<WorldFightFieldGoHomeItem> __Gen_Delegate_Imp1072(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // In that nil case GetObject is still called with the collection type; what it yields
            // for nil is decided by the translator.
            EZData.Collection<WorldFightFieldGoHomeItem> __gen_ret = (EZData.Collection<WorldFightFieldGoHomeItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<WorldFightFieldGoHomeItem>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns one WorldFightFieldGoHome. On an empty stack the handler is at 1, the function
        /// at 2, p0 at 3, and after the call the result is at 2.
        /// </summary>
        public WorldFightFieldGoHome __Gen_Delegate_Imp1073(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            WorldFightFieldGoHome __gen_ret = (WorldFightFieldGoHome)translator.GetObject(L, errFunc + 1, typeof(WorldFightFieldGoHome));
            // In that example the reset is to errFunc - 1 = 0, leaving the stack empty as it was
            // on entry.
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns one WorldFightFieldItem; errFunc is local, so a call made while other values sit
        /// on the stack still reads and resets relative to its own handler.
        /// </summary>
        public WorldFightFieldItem __Gen_Delegate_Imp1074(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            WorldFightFieldItem __gen_ret = (WorldFightFieldItem)translator.GetObject(L, errFunc + 1, typeof(WorldFightFieldItem));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;ProtossFightRecordInfor&gt; from the Lua function called
        /// with p0.
        /// </summary>
        public EZData.Collection<ProtossFightRecordInfor> __Gen_Delegate_Imp1075(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            // The status is tested before the result slot is read; after an error, the top of the
            // stack holds what the handler produced rather than a return value.
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<ProtossFightRecordInfor> __gen_ret = (EZData.Collection<ProtossFightRecordInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<ProtossFightRecordInfor>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;NInnerMemberContext&gt;; PushAny receives p0 as object, so
        /// no type-specific push is chosen at compile time.
        /// </summary>
        public EZData.Collection<NInnerMemberContext> __Gen_Delegate_Imp1076(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<NInnerMemberContext> __gen_ret = (EZData.Collection<NInnerMemberContext>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<NInnerMemberContext>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;EmailGoodsContext&gt;; lua_settop runs only after the value
        /// has been converted and stored in __gen_ret.
        /// </summary>
        public EZData.Collection<EmailGoodsContext> __Gen_Delegate_Imp1077(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<EmailGoodsContext> __gen_ret = (EZData.Collection<EmailGoodsContext>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<EmailGoodsContext>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;ModuleOpenRewardItem&gt;; nargs 1 in lua_pcall must match
        /// the one value pushed after the function, or the wrong slot would be called.
        /// </summary>
        public EZData.Collection<ModuleOpenRewardItem> __Gen_Delegate_Imp1078(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<ModuleOpenRewardItem> __gen_ret = (EZData.Collection<ModuleOpenRewardItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<ModuleOpenRewardItem>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;GuildStuffInfor&gt;; the handler index is passed as
        /// lua_pcall's errfunc, so Lua errors are handled at errFunc rather than unwinding past
        /// this method's frame.
        /// </summary>
        public EZData.Collection<GuildStuffInfor> __Gen_Delegate_Imp1079(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<GuildStuffInfor> __gen_ret = (EZData.Collection<GuildStuffInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<GuildStuffInfor>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;InviteTeamItem&gt;. With 7 values on the stack beforehand,
        /// the result is read at 9 and the stack is reset to 7.
        /// </summary>
        public EZData.Collection<InviteTeamItem> __Gen_Delegate_Imp1080(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<InviteTeamItem> __gen_ret = (EZData.Collection<InviteTeamItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<InviteTeamItem>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;TitleItem&gt;; the same requested type appears in both the
        /// typeof argument and the cast.
        /// </summary>
        public EZData.Collection<TitleItem> __Gen_Delegate_Imp1081(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<TitleItem> __gen_ret = (EZData.Collection<TitleItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<TitleItem>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;GuildBossRewardInfor&gt; from the function referenced by
        /// luaReference.
        /// </summary>
        public EZData.Collection<GuildBossRewardInfor> __Gen_Delegate_Imp1082(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            // errFunc - 1 is the height on entry, so it is the value that restores the stack after
            // an error.
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<GuildBossRewardInfor> __gen_ret = (EZData.Collection<GuildBossRewardInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<GuildBossRewardInfor>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;GuildBossHurtInfor&gt;; nresults 1 fixes the result
        /// position at errFunc + 1 however many values the Lua function returns.
        /// </summary>
        public EZData.Collection<GuildBossHurtInfor> __Gen_Delegate_Imp1083(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<GuildBossHurtInfor> __gen_ret = (EZData.Collection<GuildBossHurtInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<GuildBossHurtInfor>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;PassRewardInfor&gt;; the handler, function and argument are
        /// pushed in this order, and the reads depend on it.
        /// </summary>
        public EZData.Collection<PassRewardInfor> __Gen_Delegate_Imp1084(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<PassRewardInfor> __gen_ret = (EZData.Collection<PassRewardInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<PassRewardInfor>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns one HeroIconModerInfor, converted from the single Lua result by the translator.
        /// </summary>
        public HeroIconModerInfor __Gen_Delegate_Imp1085(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            HeroIconModerInfor __gen_ret = (HeroIconModerInfor)translator.GetObject(L, errFunc + 1, typeof(HeroIconModerInfor));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns one GuildFightStateInfor; the whole sequence adds three slots, then lua_pcall
        /// leaves two, and lua_settop removes both.
        /// </summary>
        public GuildFightStateInfor __Gen_Delegate_Imp1086(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            GuildFightStateInfor __gen_ret = (GuildFightStateInfor)translator.GetObject(L, errFunc + 1, typeof(GuildFightStateInfor));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;GuildMemberFightStateInfor&gt;; each call fetches the
        /// function anew with lua_getref instead of keeping it on the stack between calls.
        /// </summary>
        public EZData.Collection<GuildMemberFightStateInfor> __Gen_Delegate_Imp1087(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<GuildMemberFightStateInfor> __gen_ret = (EZData.Collection<GuildMemberFightStateInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<GuildMemberFightStateInfor>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;FriendItem&gt; built from the value the Lua function
        /// returns for p0.
        /// </summary>
        public EZData.Collection<FriendItem> __Gen_Delegate_Imp1088(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<FriendItem> __gen_ret = (EZData.Collection<FriendItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<FriendItem>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;FriendDetailItem&gt;; reading at errFunc + 1 rather than at
        /// the stack top ties the read to this call's own frame.
        /// </summary>
        public EZData.Collection<FriendDetailItem> __Gen_Delegate_Imp1089(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<FriendDetailItem> __gen_ret = (EZData.Collection<FriendDetailItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<FriendDetailItem>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;XuYuanChiLogItem&gt; from the single Lua result.
        /// </summary>
        public EZData.Collection<XuYuanChiLogItem> __Gen_Delegate_Imp1090(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<XuYuanChiLogItem> __gen_ret = (EZData.Collection<XuYuanChiLogItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<XuYuanChiLogItem>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;XuYuanChiRewardItem&gt;; the conversion type is fixed by
        /// this method, not by the Lua value.
        /// </summary>
        public EZData.Collection<XuYuanChiRewardItem> __Gen_Delegate_Imp1091(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<XuYuanChiRewardItem> __gen_ret = (EZData.Collection<XuYuanChiRewardItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<XuYuanChiRewardItem>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;FightItemContext&gt;; __gen_error holds the lua_pcall
        /// status, where 0 is success.
        /// </summary>
        public EZData.Collection<FightItemContext> __Gen_Delegate_Imp1092(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<FightItemContext> __gen_ret = (EZData.Collection<FightItemContext>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<FightItemContext>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;LogInfor&gt; for the value p0 passed into the Lua function.
        /// </summary>
        public EZData.Collection<LogInfor> __Gen_Delegate_Imp1093(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<LogInfor> __gen_ret = (EZData.Collection<LogInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<LogInfor>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;SimplePageSerachTeamContext&gt;; the type name is used as
        /// declared here.
        /// </summary>
        public EZData.Collection<SimplePageSerachTeamContext> __Gen_Delegate_Imp1094(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<SimplePageSerachTeamContext> __gen_ret = (EZData.Collection<SimplePageSerachTeamContext>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<SimplePageSerachTeamContext>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;TabBtnFactionTag&gt;; the handler pushed first is also the
        /// lowest slot removed by the final lua_settop.
        /// </summary>
        public EZData.Collection<TabBtnFactionTag> __Gen_Delegate_Imp1095(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<TabBtnFactionTag> __gen_ret = (EZData.Collection<TabBtnFactionTag>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<TabBtnFactionTag>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;HeroSkinItem&gt; after one protected call of the referenced
        /// Lua function.
        /// </summary>
        public EZData.Collection<HeroSkinItem> __Gen_Delegate_Imp1096(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<HeroSkinItem> __gen_ret = (EZData.Collection<HeroSkinItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<HeroSkinItem>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;EquipBoxCtx&gt;; on success the stack holds the handler and
        /// the result, which are the two slots lua_settop removes.
        /// </summary>
        public EZData.Collection<EquipBoxCtx> __Gen_Delegate_Imp1097(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<EquipBoxCtx> __gen_ret = (EZData.Collection<EquipBoxCtx>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<EquipBoxCtx>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns one HeroCtx converted from the Lua result.
        /// </summary>
        public HeroCtx __Gen_Delegate_Imp1098(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            HeroCtx __gen_ret = (HeroCtx)translator.GetObject(L, errFunc + 1, typeof(HeroCtx));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns one SkillContext converted from the Lua result.
        /// </summary>
        public SkillContext __Gen_Delegate_Imp1099(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The translator reads the same slot, errFunc + 1, for single objects and for
            // collections alike; only the requested type changes.
            SkillContext __gen_ret = (SkillContext)translator.GetObject(L, errFunc + 1, typeof(SkillContext));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;PointAddAttrCtx&gt; from the Lua function called with p0.
        /// </summary>
        public EZData.Collection<PointAddAttrCtx> __Gen_Delegate_Imp1100(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<PointAddAttrCtx> __gen_ret = (EZData.Collection<PointAddAttrCtx>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<PointAddAttrCtx>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;ConsumePointCtx&gt;; indices stay relative to errFunc, so
        /// the method does not assume an empty stack on entry.
        /// </summary>
        public EZData.Collection<ConsumePointCtx> __Gen_Delegate_Imp1101(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<ConsumePointCtx> __gen_ret = (EZData.Collection<ConsumePointCtx>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<ConsumePointCtx>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns an EZData.Property&lt;PageBagContext&gt; rather than a collection; only the type
        /// passed to GetObject and the cast differ.
        /// </summary>
        public EZData.Property<PageBagContext> __Gen_Delegate_Imp1102(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Property<PageBagContext> __gen_ret = (EZData.Property<PageBagContext>)translator.GetObject(L, errFunc + 1, typeof(EZData.Property<PageBagContext>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns one CampTipContext converted from the Lua result.
        /// </summary>
        public CampTipContext __Gen_Delegate_Imp1103(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            CampTipContext __gen_ret = (CampTipContext)translator.GetObject(L, errFunc + 1, typeof(CampTipContext));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns EZData.Collection&lt;SkillItem&gt;, following the same push, call, read and
        /// reset order as every other method here.
        /// </summary>
        public EZData.Collection<SkillItem> __Gen_Delegate_Imp1104(object p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
    
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Collection<SkillItem> __gen_ret = (EZData.Collection<SkillItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<SkillItem>));
            // Resets to the height on entry so the next caller's errFunc is computed from an
            // unchanged stack.
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

    }
}
