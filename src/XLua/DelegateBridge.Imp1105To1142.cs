/*
 * Bridges C# delegate calls to one referenced Lua function: each method passes its single object
 * argument to that function and converts the one value it returns into a specific C# type. That
 * type is either an EZData.Collection of some element type or a single object. All methods share
 * the fields luaEnv, errorFuncRef and luaReference and run the same sequence on the raw Lua stack:
 * push the error handler, push the function and the argument, make a protected call, convert the
 * result with the translator, then reset the stack to its height before the call. They differ only
 * in the type requested from GetObject and cast to.
 */
using System;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
		/// <summary>
		/// Calls the Lua function held by luaReference with _o as its only argument and returns its
		/// single result as EZData.Collection&lt;CampHead&gt;. Every method in this group follows
		/// this exact order: error handler, function, argument, protected call, conversion, stack
		/// reset. A change to the sequence here has to be repeated in each of them to keep the
		/// stack bookkeeping consistent.
		/// </summary>
		public EZData.Collection<CampHead> __Gen_Delegate_Imp1105(object _o)
		{
			// Raw Lua state pointer; every stack operation below works on this one stack, so
			// errFunc and the indices derived from it are only meaningful for it.
			IntPtr L = luaEnv.rawL;
			// errFunc is the stack index of the error handler, and every later index is relative
			// to it. Worked example: with 3 values already on the stack, the handler lands at 4,
			// so errFunc = 4. The function goes to 5 and the argument to 6. The result replaces
			// both at 5 (errFunc + 1), and the reset target is 3 (errFunc - 1).
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			// The translator converts in both directions here: PushAny for the argument going in,
			// GetObject for the result coming out.
			ObjectTranslator objTranslator = luaEnv.translator;
			// Pushes the referenced Lua function directly above the handler; lua_pcall needs the
			// function below its arguments, so this must come before PushAny.
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			// _o becomes the single argument at errFunc + 2, and PushAny decides its Lua form;
			// this one push matches the argument count of 1 given to lua_pcall.
			objTranslator.PushAny(L, _o);
			
			// Protected call with 1 argument and 1 result, using the handler at errFunc as message
			// handler. Status 0 means success; any other status hands control to
			// ThrowExceptionFromError with errFunc - 1, the stack height before this method pushed
			// anything. Lua adjusts results to exactly one, filling with nil or dropping extras,
			// so the slot at errFunc + 1 always exists after success.
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			// Reads the result at errFunc + 1, asking GetObject for the declared type; the
			// explicit cast then makes any object of another type fail with InvalidCastException
			// instead of being returned.
			var result = (EZData.Collection<CampHead>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<CampHead>));
			// Sets the top back to errFunc - 1, removing the handler and the result in one step;
			// without it each call would leave two values behind and the stack would grow on every
			// invocation. This must follow GetObject, because the result is read from the stack in
			// place.
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Same one-argument call as above; the Lua result is converted to
		/// EZData.Collection&lt;WishRecordInfor&gt;, and the stack ends at its pre-call height
		/// errFunc - 1.
		/// </summary>
		public EZData.Collection<WishRecordInfor> __Gen_Delegate_Imp1106(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<WishRecordInfor>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<WishRecordInfor>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Identical stack layout (handler, function, argument, then one result at errFunc + 1);
		/// only the target type EZData.Collection&lt;BagSellItemContext&gt; differs.
		/// </summary>
		public EZData.Collection<BagSellItemContext> __Gen_Delegate_Imp1107(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<BagSellItemContext>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<BagSellItemContext>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Returns the Lua function's value as EZData.Collection&lt;MissionChapterItem&gt;; a
		/// failed pcall reaches ThrowExceptionFromError before any conversion is attempted.
		/// </summary>
		public EZData.Collection<MissionChapterItem> __Gen_Delegate_Imp1108(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<MissionChapterItem>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<MissionChapterItem>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Converts the single pcall result to EZData.Collection&lt;MissionRewardBoxContext&gt;;
		/// extra Lua return values are discarded because nresults is 1.
		/// </summary>
		public EZData.Collection<MissionRewardBoxContext> __Gen_Delegate_Imp1109(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<MissionRewardBoxContext>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<MissionRewardBoxContext>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Collection form of TalentLeafContext; the single-object form is two methods below and is
		/// built on the same call sequence.
		/// </summary>
		public EZData.Collection<TalentLeafContext> __Gen_Delegate_Imp1110(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<TalentLeafContext>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<TalentLeafContext>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Reads the result as EZData.Collection&lt;TalentAttrContext&gt;; as everywhere here, _o
		/// is the only argument, matching the 1 passed to lua_pcall.
		/// </summary>
		public EZData.Collection<TalentAttrContext> __Gen_Delegate_Imp1111(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<TalentAttrContext>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<TalentAttrContext>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Returns a single TalentLeafContext instead of a collection; the stack handling is
		/// unchanged.
		/// </summary>
		public TalentLeafContext __Gen_Delegate_Imp1112(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (TalentLeafContext)objTranslator.GetObject(L, errFunc + 1, typeof(TalentLeafContext));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Single-object result of type TalentBranchAwakeStrengthContext, read from errFunc + 1
		/// before the reset to errFunc - 1.
		/// </summary>
		public TalentBranchAwakeStrengthContext __Gen_Delegate_Imp1113(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (TalentBranchAwakeStrengthContext)objTranslator.GetObject(L, errFunc + 1, typeof(TalentBranchAwakeStrengthContext));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Single TalentBranchTeamSkillContext result; on a nonzero pcall status the conversion and
		/// reset lines are not reached.
		/// </summary>
		public TalentBranchTeamSkillContext __Gen_Delegate_Imp1114(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (TalentBranchTeamSkillContext)objTranslator.GetObject(L, errFunc + 1, typeof(TalentBranchTeamSkillContext));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Converts the Lua result to TalentBranchSecondAwakeContext using the same
		/// handler-relative indexing as the first method.
		/// </summary>
		public TalentBranchSecondAwakeContext __Gen_Delegate_Imp1115(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (TalentBranchSecondAwakeContext)objTranslator.GetObject(L, errFunc + 1, typeof(TalentBranchSecondAwakeContext));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Collection of LevelRewardItem; with errFunc = 4 the result is read at 5 and the stack
		/// returns to 3.
		/// </summary>
		public EZData.Collection<LevelRewardItem> __Gen_Delegate_Imp1116(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<LevelRewardItem>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<LevelRewardItem>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Returns EZData.Collection&lt;HeroStoreBaseInfor&gt; from the referenced Lua function;
		/// the two pushes before lua_pcall must stay in function-then-argument order.
		/// </summary>
		public EZData.Collection<HeroStoreBaseInfor> __Gen_Delegate_Imp1117(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<HeroStoreBaseInfor>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<HeroStoreBaseInfor>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Same sequence, target EZData.Collection&lt;RewardsDaysInfor&gt;; GetObject reads the
		/// result in place and the settop afterwards removes it.
		/// </summary>
		public EZData.Collection<RewardsDaysInfor> __Gen_Delegate_Imp1118(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<RewardsDaysInfor>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<RewardsDaysInfor>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Target type EZData.Collection&lt;FirstPayTagItem&gt;; the pcall count of 1 argument must
		/// match the single PushAny above it.
		/// </summary>
		public EZData.Collection<FirstPayTagItem> __Gen_Delegate_Imp1119(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<FirstPayTagItem>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<FirstPayTagItem>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Collection form of PageServiceItemCtx; the next method returns one PageServiceItemCtx
		/// through the same steps.
		/// </summary>
		public EZData.Collection<PageServiceItemCtx> __Gen_Delegate_Imp1120(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<PageServiceItemCtx>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<PageServiceItemCtx>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Single PageServiceItemCtx result, otherwise identical to the collection version above.
		/// </summary>
		public PageServiceItemCtx __Gen_Delegate_Imp1121(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (PageServiceItemCtx)objTranslator.GetObject(L, errFunc + 1, typeof(PageServiceItemCtx));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Converts the result to EZData.Collection&lt;PreviewServerWelfareItem&gt;; the handler
		/// pushed first stays below the call and is only removed by the final settop.
		/// </summary>
		public EZData.Collection<PreviewServerWelfareItem> __Gen_Delegate_Imp1122(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<PreviewServerWelfareItem>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<PreviewServerWelfareItem>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Returns EZData.Collection&lt;FightValRewardItem&gt;; on the success path the stack is
		/// left at the height it had on entry.
		/// </summary>
		public EZData.Collection<FightValRewardItem> __Gen_Delegate_Imp1123(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<FightValRewardItem>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<FightValRewardItem>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Target EZData.Collection&lt;MaxPowerInfor&gt;; errorFuncRef supplies the handler and
		/// luaReference the function, both read from shared state on each call.
		/// </summary>
		public EZData.Collection<MaxPowerInfor> __Gen_Delegate_Imp1124(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<MaxPowerInfor>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<MaxPowerInfor>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Element type is the nested PageGuildForcastRewardContext.RewardContext; the same type is
		/// passed to GetObject and used in the cast, so the two agree.
		/// </summary>
		public EZData.Collection<PageGuildForcastRewardContext.RewardContext> __Gen_Delegate_Imp1125(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<PageGuildForcastRewardContext.RewardContext>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<PageGuildForcastRewardContext.RewardContext>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Returns EZData.Collection&lt;RobResourceItem&gt; through the same protected call with
		/// one argument and one result.
		/// </summary>
		public EZData.Collection<RobResourceItem> __Gen_Delegate_Imp1126(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<RobResourceItem>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<RobResourceItem>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Collection of MyRobShipItem; the following method returns a single MyRobShipItem.
		/// </summary>
		public EZData.Collection<MyRobShipItem> __Gen_Delegate_Imp1127(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<MyRobShipItem>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<MyRobShipItem>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Single MyRobShipItem converted from the slot at errFunc + 1.
		/// </summary>
		public MyRobShipItem __Gen_Delegate_Imp1128(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (MyRobShipItem)objTranslator.GetObject(L, errFunc + 1, typeof(MyRobShipItem));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Returns one OutShipInfo; the reset target errFunc - 1 comes from the same errFunc
		/// returned by load_error_func.
		/// </summary>
		public OutShipInfo __Gen_Delegate_Imp1129(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (OutShipInfo)objTranslator.GetObject(L, errFunc + 1, typeof(OutShipInfo));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Converts the Lua result to OtherRobShipInfo; errFunc is local, so each call gets its own
		/// indices even if the stack height differs between calls.
		/// </summary>
		public OtherRobShipInfo __Gen_Delegate_Imp1130(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (OtherRobShipInfo)objTranslator.GetObject(L, errFunc + 1, typeof(OtherRobShipInfo));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Single RobFightInfo result; as in the others, a pcall failure is handed to
		/// ThrowExceptionFromError with the pre-call height.
		/// </summary>
		public RobFightInfo __Gen_Delegate_Imp1131(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (RobFightInfo)objTranslator.GetObject(L, errFunc + 1, typeof(RobFightInfo));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Returns one RobRuleContext read from the result slot before the stack is reset.
		/// </summary>
		public RobRuleContext __Gen_Delegate_Imp1132(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (RobRuleContext)objTranslator.GetObject(L, errFunc + 1, typeof(RobRuleContext));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Collection of PageLuckyRewardContext; same push, call, read and reset order.
		/// </summary>
		public EZData.Collection<PageLuckyRewardContext> __Gen_Delegate_Imp1133(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<PageLuckyRewardContext>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<PageLuckyRewardContext>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Target EZData.Collection&lt;LuckyRewardItem&gt;; lua_pcall fills a missing return value
		/// with nil, so the result slot always exists.
		/// </summary>
		public EZData.Collection<LuckyRewardItem> __Gen_Delegate_Imp1134(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<LuckyRewardItem>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<LuckyRewardItem>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Returns EZData.Collection&lt;IntegralLuckyRewardItem&gt;; the requested type and the
		/// cast must change together if this signature changes.
		/// </summary>
		public EZData.Collection<IntegralLuckyRewardItem> __Gen_Delegate_Imp1135(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<IntegralLuckyRewardItem>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<IntegralLuckyRewardItem>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Converts to EZData.Collection&lt;SimpleEmailContext&gt;; the conversion runs while the
		/// result is still on the stack, so it must precede lua_settop.
		/// </summary>
		public EZData.Collection<SimpleEmailContext> __Gen_Delegate_Imp1136(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<SimpleEmailContext>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<SimpleEmailContext>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Collection of WorldFightPointTagItem; same handler-relative layout, with the function at
		/// errFunc + 1 and the argument at errFunc + 2.
		/// </summary>
		public EZData.Collection<WorldFightPointTagItem> __Gen_Delegate_Imp1137(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<WorldFightPointTagItem>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<WorldFightPointTagItem>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Target EZData.Collection&lt;WorldFightPointItem&gt;; after a successful call the
		/// function and argument slots have been replaced by the single result.
		/// </summary>
		public EZData.Collection<WorldFightPointItem> __Gen_Delegate_Imp1138(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<WorldFightPointItem>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<WorldFightPointItem>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Single PageWorldFightPointInfo result, read before the reset to errFunc - 1.
		/// </summary>
		public PageWorldFightPointInfo __Gen_Delegate_Imp1139(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (PageWorldFightPointInfo)objTranslator.GetObject(L, errFunc + 1, typeof(PageWorldFightPointInfo));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Returns EZData.Collection&lt;sysLoginUsernameInfor&gt; from the referenced Lua function,
		/// with _o as its only argument.
		/// </summary>
		public EZData.Collection<sysLoginUsernameInfor> __Gen_Delegate_Imp1140(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<sysLoginUsernameInfor>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<sysLoginUsernameInfor>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Collection of InnerMemberContext; same sequence of loading the handler, pushing the
		/// function and argument, pcall, converting and resetting.
		/// </summary>
		public EZData.Collection<InnerMemberContext> __Gen_Delegate_Imp1141(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<InnerMemberContext>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<InnerMemberContext>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
		/// <summary>
		/// Last of the group, returning EZData.Collection&lt;OuterMemberContext&gt;; as in every
		/// method here, the stack ends at errFunc - 1 after a successful call.
		/// </summary>
		public EZData.Collection<OuterMemberContext> __Gen_Delegate_Imp1142(object _o)
		{
			IntPtr L = luaEnv.rawL;
			int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
			ObjectTranslator objTranslator = luaEnv.translator;
			XLua.LuaDLL.Lua.lua_getref(L, luaReference);
			
			objTranslator.PushAny(L, _o);
			
			if (XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
				luaEnv.ThrowExceptionFromError(errFunc - 1);
			
			var result = (EZData.Collection<OuterMemberContext>)objTranslator.GetObject(L, errFunc + 1, typeof(EZData.Collection<OuterMemberContext>));
			XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
			return result;
		}
    }
}
