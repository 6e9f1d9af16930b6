#if USE_UNI_LUA
using LuaAPI = UniLua.Lua;
using RealStatePtr = UniLua.ILuaState;
#else
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
#endif

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
		public EZData.Collection<WorldFightAssignItem> __Gen_Delegate_Imp913(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<WorldFightAssignItem> __gen_ret = (EZData.Collection<WorldFightAssignItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<WorldFightAssignItem>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public PrayInfor __Gen_Delegate_Imp914(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PrayInfor __gen_ret = (PrayInfor)translator.GetObject(L, errFunc + 1, typeof(PrayInfor));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<PrayPRewardInfor> __Gen_Delegate_Imp915(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<PrayPRewardInfor> __gen_ret = (EZData.Collection<PrayPRewardInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<PrayPRewardInfor>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public PersonRanking __Gen_Delegate_Imp916(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			PersonRanking __gen_ret = (PersonRanking)translator.GetObject(L, errFunc + 1, typeof(PersonRanking));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public GuildRanking __Gen_Delegate_Imp917(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			GuildRanking __gen_ret = (GuildRanking)translator.GetObject(L, errFunc + 1, typeof(GuildRanking));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<PersonRanking> __Gen_Delegate_Imp918(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<PersonRanking> __gen_ret = (EZData.Collection<PersonRanking>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<PersonRanking>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<GuildRanking> __Gen_Delegate_Imp919(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<GuildRanking> __gen_ret = (EZData.Collection<GuildRanking>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<GuildRanking>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<WorldFightRankItem> __Gen_Delegate_Imp920(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<WorldFightRankItem> __gen_ret = (EZData.Collection<WorldFightRankItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<WorldFightRankItem>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public WorldFightRankItem __Gen_Delegate_Imp921(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			WorldFightRankItem __gen_ret = (WorldFightRankItem)translator.GetObject(L, errFunc + 1, typeof(WorldFightRankItem));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<HugemoneyFightSInfor> __Gen_Delegate_Imp922(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<HugemoneyFightSInfor> __gen_ret = (EZData.Collection<HugemoneyFightSInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<HugemoneyFightSInfor>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public Activity1Context __Gen_Delegate_Imp923(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			Activity1Context __gen_ret = (Activity1Context)translator.GetObject(L, errFunc + 1, typeof(Activity1Context));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<EmailShowItemContext> __Gen_Delegate_Imp924(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<EmailShowItemContext> __gen_ret = (EZData.Collection<EmailShowItemContext>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<EmailShowItemContext>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<HugemoneySelectTeamInfor> __Gen_Delegate_Imp925(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<HugemoneySelectTeamInfor> __gen_ret = (EZData.Collection<HugemoneySelectTeamInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<HugemoneySelectTeamInfor>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<NewHeroInfor> __Gen_Delegate_Imp926(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<NewHeroInfor> __gen_ret = (EZData.Collection<NewHeroInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<NewHeroInfor>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<BlacksmithItem> __Gen_Delegate_Imp927(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<BlacksmithItem> __gen_ret = (EZData.Collection<BlacksmithItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<BlacksmithItem>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<HeroProCtx> __Gen_Delegate_Imp928(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<HeroProCtx> __gen_ret = (EZData.Collection<HeroProCtx>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<HeroProCtx>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public SuitContext __Gen_Delegate_Imp929(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			SuitContext __gen_ret = (SuitContext)translator.GetObject(L, errFunc + 1, typeof(SuitContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public StrengthenContext __Gen_Delegate_Imp930(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			StrengthenContext __gen_ret = (StrengthenContext)translator.GetObject(L, errFunc + 1, typeof(StrengthenContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public BlacksmithLevelUpInfo __Gen_Delegate_Imp931(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			BlacksmithLevelUpInfo __gen_ret = (BlacksmithLevelUpInfo)translator.GetObject(L, errFunc + 1, typeof(BlacksmithLevelUpInfo));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public BlacksmithAdvanceContext __Gen_Delegate_Imp932(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			BlacksmithAdvanceContext __gen_ret = (BlacksmithAdvanceContext)translator.GetObject(L, errFunc + 1, typeof(BlacksmithAdvanceContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EquipSoulContext __Gen_Delegate_Imp933(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EquipSoulContext __gen_ret = (EquipSoulContext)translator.GetObject(L, errFunc + 1, typeof(EquipSoulContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EquipUpStarContext __Gen_Delegate_Imp934(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EquipUpStarContext __gen_ret = (EquipUpStarContext)translator.GetObject(L, errFunc + 1, typeof(EquipUpStarContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EquipAutoUpStarContext __Gen_Delegate_Imp935(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EquipAutoUpStarContext __gen_ret = (EquipAutoUpStarContext)translator.GetObject(L, errFunc + 1, typeof(EquipAutoUpStarContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public BlacksmithItem __Gen_Delegate_Imp936(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			BlacksmithItem __gen_ret = (BlacksmithItem)translator.GetObject(L, errFunc + 1, typeof(BlacksmithItem));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<SuitTicketItem> __Gen_Delegate_Imp937(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<SuitTicketItem> __gen_ret = (EZData.Collection<SuitTicketItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<SuitTicketItem>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public SuitTicketItem __Gen_Delegate_Imp938(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			SuitTicketItem __gen_ret = (SuitTicketItem)translator.GetObject(L, errFunc + 1, typeof(SuitTicketItem));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public StrengthenItem __Gen_Delegate_Imp939(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			StrengthenItem __gen_ret = (StrengthenItem)translator.GetObject(L, errFunc + 1, typeof(StrengthenItem));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<StrengthenItem> __Gen_Delegate_Imp940(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<StrengthenItem> __gen_ret = (EZData.Collection<StrengthenItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<StrengthenItem>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<EquipLevelUpAttrPair> __Gen_Delegate_Imp941(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<EquipLevelUpAttrPair> __gen_ret = (EZData.Collection<EquipLevelUpAttrPair>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<EquipLevelUpAttrPair>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public AdvanceItem __Gen_Delegate_Imp942(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			AdvanceItem __gen_ret = (AdvanceItem)translator.GetObject(L, errFunc + 1, typeof(AdvanceItem));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<EquipSoulItem> __Gen_Delegate_Imp943(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<EquipSoulItem> __gen_ret = (EZData.Collection<EquipSoulItem>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<EquipSoulItem>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EquipSoulItem __Gen_Delegate_Imp944(object p0, object p1)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			translator.PushAny(L, p1);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EquipSoulItem __gen_ret = (EquipSoulItem)translator.GetObject(L, errFunc + 1, typeof(EquipSoulItem));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<GuildIconInfor> __Gen_Delegate_Imp945(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<GuildIconInfor> __gen_ret = (EZData.Collection<GuildIconInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<GuildIconInfor>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<MonsterItemContext> __Gen_Delegate_Imp946(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<MonsterItemContext> __gen_ret = (EZData.Collection<MonsterItemContext>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<MonsterItemContext>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public StarInforContext __Gen_Delegate_Imp947(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			StarInforContext __gen_ret = (StarInforContext)translator.GetObject(L, errFunc + 1, typeof(StarInforContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<MidasRoomBoxContext> __Gen_Delegate_Imp948(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<MidasRoomBoxContext> __gen_ret = (EZData.Collection<MidasRoomBoxContext>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<MidasRoomBoxContext>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public MidasBoxWindowContext __Gen_Delegate_Imp949(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			MidasBoxWindowContext __gen_ret = (MidasBoxWindowContext)translator.GetObject(L, errFunc + 1, typeof(MidasBoxWindowContext));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<BigRewardHistoryInfor> __Gen_Delegate_Imp950(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<BigRewardHistoryInfor> __gen_ret = (EZData.Collection<BigRewardHistoryInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<BigRewardHistoryInfor>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
		public EZData.Collection<ProtossRuleReInfor> __Gen_Delegate_Imp951(object p0)
        {
			RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
			
            var translator = luaEnv.translator;
			LuaAPI.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
			
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
			if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
			EZData.Collection<ProtossRuleReInfor> __gen_ret = (EZData.Collection<ProtossRuleReInfor>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<ProtossRuleReInfor>));
			LuaAPI.lua_settop(L, errFunc - 1);
			return __gen_ret;
        }
		
	}
}
