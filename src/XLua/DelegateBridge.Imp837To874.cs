/*
 * Calls one referenced Lua function from C# with a single object argument and turns its single
 * return value into a typed C# result. Every method follows the same stack sequence: it pushes the
 * error handler, then the function held by luaReference, then p0, runs lua_pcall with one argument
 * and one result, and reads the result just above the handler slot. All methods share luaEnv, its
 * raw state pointer and translator, and the errorFuncRef and luaReference fields, and differ only
 * in the type passed to GetObject and the cast. A failed call goes to
 * luaEnv.ThrowExceptionFromError; a successful one trims the stack back to its height from before
 * the call.
 */
using System;
using UnityEngine;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the Lua function referenced by luaReference with p0 and returns its first result
        /// as EZData.Property&lt;UnityEngine.Vector2&gt;. The later methods in this class repeat
        /// these steps with another result type, so the step comments here apply to them all.
        /// </summary>
        public EZData.Property<UnityEngine.Vector2> __Gen_Delegate_Imp837(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            // The code treats the returned value as the handler's stack index, and every later
            // index is computed from it. Example: with 3 values already on the stack, the handler
            // lands at 4, the function at 5 and p0 at 6, so __gen_error is 4.
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            // The function must be pushed before its argument, because lua_pcall takes the
            // function from just below the arguments it is told to expect.
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            // The arguments 1 and 1 mean one argument in and exactly one result out. Lua pads a
            // missing return with nil and drops extra ones, so the result slot always exists. The
            // last argument makes the pushed handler process any error.
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                // A nonzero status means the call raised an error, and the error value now sits
                // where the result would be. __gen_error - 1, the stack height from before the
                // handler, is passed along.
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            // lua_pcall popped the function and p0 and pushed the result into the function's old
            // slot, one above the handler; in the example that is index 5.
            EZData.Property<UnityEngine.Vector2> __gen_ret = (EZData.Property<UnityEngine.Vector2>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Property<UnityEngine.Vector2>));
            // Setting the top to __gen_error - 1 removes both the result and the handler,
            // returning the stack to the 3 values it held before the call; without it each call
            // would leave two values behind. The C# value was fetched first, so the Lua slot can
            // go.
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Runs the same call sequence as __Gen_Delegate_Imp837 and converts the single Lua result
        /// to EZData.Collection&lt;StatisticsInfor&gt;.
        /// </summary>
        public EZData.Collection<StatisticsInfor> __Gen_Delegate_Imp838(object p0)
        {
            // L is read from luaEnv at the start of each call, so every push, call and read in
            // this method acts on the state luaEnv currently exposes.
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            // Passing typeof of the collection lets the translator convert toward that exact type;
            // the cast then narrows the returned object to the declared return type.
            EZData.Collection<StatisticsInfor> __gen_ret = (EZData.Collection<StatisticsInfor>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<StatisticsInfor>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, returning the Lua result as a BossHpBarContext;
        /// __Gen_Delegate_Imp849 returns a collection of this type instead.
        /// </summary>
        public BossHpBarContext __Gen_Delegate_Imp839(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            // The status is tested before any read, since after a failure the slot above the
            // handler holds the error value rather than a BossHpBarContext.
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            BossHpBarContext __gen_ret = (BossHpBarContext)__gen_translator.GetObject(L, __gen_error + 1, typeof(BossHpBarContext));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to EZData.Collection&lt;AvatarBuffContext&gt;.
        /// </summary>
        public EZData.Collection<AvatarBuffContext> __Gen_Delegate_Imp840(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            // The same translator instance pushes p0 and later converts the result, so both
            // directions go through luaEnv's one translator.
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<AvatarBuffContext> __gen_ret = (EZData.Collection<AvatarBuffContext>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<AvatarBuffContext>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence as the Vector2 variant, but the result is converted to
        /// EZData.Property&lt;UnityEngine.Vector3&gt;.
        /// </summary>
        public EZData.Property<UnityEngine.Vector3> __Gen_Delegate_Imp841(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            // p0 is typed object, so any C# value can be passed; this single push matches the
            // argument count of 1 given to lua_pcall below.
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Property<UnityEngine.Vector3> __gen_ret = (EZData.Property<UnityEngine.Vector3>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Property<UnityEngine.Vector3>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to EZData.Collection&lt;HuntItemContext&gt;.
        /// </summary>
        public EZData.Collection<HuntItemContext> __Gen_Delegate_Imp842(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            // With a result count of 1, a Lua function that returns nothing still leaves nil in
            // the result slot, and one that returns several values leaves only the first.
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<HuntItemContext> __gen_ret = (EZData.Collection<HuntItemContext>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<HuntItemContext>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to EZData.Collection&lt;HuntStar&gt;.
        /// </summary>
        public EZData.Collection<HuntStar> __Gen_Delegate_Imp843(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            // luaReference identifies which Lua function this bridge calls. It is pushed fresh on
            // every call because lua_pcall consumes the function it runs.
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<HuntStar> __gen_ret = (EZData.Collection<HuntStar>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<HuntStar>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to EZData.Collection&lt;HuntRewardItem&gt;.
        /// </summary>
        public EZData.Collection<HuntRewardItem> __Gen_Delegate_Imp844(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            // Reading at __gen_error + 1 gives the same slot as the stack top here, because
            // exactly one result was requested and nothing was pushed after the call.
            EZData.Collection<HuntRewardItem> __gen_ret = (EZData.Collection<HuntRewardItem>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<HuntRewardItem>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to MultipleHpContext.
        /// </summary>
        public MultipleHpContext __Gen_Delegate_Imp845(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            // The handler is pushed first so that it lies below the function and argument. It
            // stays in place after the call, which is why the cleanup resets to one slot below it.
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            MultipleHpContext __gen_ret = (MultipleHpContext)__gen_translator.GetObject(L, __gen_error + 1, typeof(MultipleHpContext));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to
        /// EZData.Property&lt;UnityEngine.Texture2D&gt;; __Gen_Delegate_Imp847 returns a bare
        /// Texture2D instead of this wrapper.
        /// </summary>
        public EZData.Property<UnityEngine.Texture2D> __Gen_Delegate_Imp846(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Property<UnityEngine.Texture2D> __gen_ret = (EZData.Property<UnityEngine.Texture2D>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Property<UnityEngine.Texture2D>));
            // Cleanup comes after the conversion because the Lua value must still be on the stack
            // while GetObject reads it.
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, returning the result as a UnityEngine.Texture2D.
        /// </summary>
        public UnityEngine.Texture2D __Gen_Delegate_Imp847(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            // Texture2D is a class, so if GetObject yields null the cast passes it through and the
            // caller receives null.
            UnityEngine.Texture2D __gen_ret = (UnityEngine.Texture2D)__gen_translator.GetObject(L, __gen_error + 1, typeof(UnityEngine.Texture2D));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to EZData.Collection&lt;HeroBottomCtx&gt;.
        /// </summary>
        public EZData.Collection<HeroBottomCtx> __Gen_Delegate_Imp848(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            // Example with an empty stack on entry: the handler sits at 1, this function at 2 and
            // p0 at 3; after the call the result is at 2 and the stack is reset to 0.
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<HeroBottomCtx> __gen_ret = (EZData.Collection<HeroBottomCtx>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<HeroBottomCtx>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, returning a collection of BossHpBarContext rather than the single
        /// context returned by __Gen_Delegate_Imp839.
        /// </summary>
        public EZData.Collection<BossHpBarContext> __Gen_Delegate_Imp849(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<BossHpBarContext> __gen_ret = (EZData.Collection<BossHpBarContext>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<BossHpBarContext>));
            // Resetting to __gen_error - 1 rather than popping a fixed count restores the exact
            // height from before, whatever the stack held when this method was entered.
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to EZData.Collection&lt;RedBagInfor&gt;.
        /// </summary>
        public EZData.Collection<RedBagInfor> __Gen_Delegate_Imp850(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                // __gen_error - 1 is the stack height from before the handler was pushed, so the
                // error path receives the same baseline that the success path restores below.
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<RedBagInfor> __gen_ret = (EZData.Collection<RedBagInfor>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<RedBagInfor>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to
        /// EZData.Collection&lt;NOuterMemberContext&gt;.
        /// </summary>
        public EZData.Collection<NOuterMemberContext> __Gen_Delegate_Imp851(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            // Passing the recorded handler slot rather than 0 makes Lua run that handler on an
            // error before the call unwinds.
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<NOuterMemberContext> __gen_ret = (EZData.Collection<NOuterMemberContext>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<NOuterMemberContext>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to EZData.Collection&lt;NodePropertyInfor&gt;.
        /// </summary>
        public EZData.Collection<NodePropertyInfor> __Gen_Delegate_Imp852(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            // Example: if the stack held 7 values on entry, __gen_error is 8, the result is read
            // at 9 and the top is then reset to 7.
            EZData.Collection<NodePropertyInfor> __gen_ret = (EZData.Collection<NodePropertyInfor>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<NodePropertyInfor>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to ActivityInforContext.
        /// </summary>
        public ActivityInforContext __Gen_Delegate_Imp853(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            // lua_pcall returns 0 only when the function ran without raising an error; any other
            // status sends control to the throw below.
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            ActivityInforContext __gen_ret = (ActivityInforContext)__gen_translator.GetObject(L, __gen_error + 1, typeof(ActivityInforContext));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to
        /// EZData.Collection&lt;ActiveRewardItemContext&gt;.
        /// </summary>
        public EZData.Collection<ActiveRewardItemContext> __Gen_Delegate_Imp854(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            // The translator is fetched after the handler is loaded, but fetching it touches no
            // stack slot, so this order does not change the indices.
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<ActiveRewardItemContext> __gen_ret = (EZData.Collection<ActiveRewardItemContext>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<ActiveRewardItemContext>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to BaseItemContext.
        /// </summary>
        public BaseItemContext __Gen_Delegate_Imp855(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            // The result is converted while the handler still sits at __gen_error, which keeps the
            // +1 offset valid here.
            BaseItemContext __gen_ret = (BaseItemContext)__gen_translator.GetObject(L, __gen_error + 1, typeof(BaseItemContext));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to
        /// EZData.Collection&lt;PageActivityItemContext&gt;.
        /// </summary>
        public EZData.Collection<PageActivityItemContext> __Gen_Delegate_Imp856(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            // PushAny is the only place p0 is used. The method never inspects p0 itself, so any
            // handling of null or of its type is left to the translator.
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<PageActivityItemContext> __gen_ret = (EZData.Collection<PageActivityItemContext>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<PageActivityItemContext>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to PageActivityInfoContext;
        /// __Gen_Delegate_Imp856 returns a collection of item contexts instead.
        /// </summary>
        public PageActivityInfoContext __Gen_Delegate_Imp857(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            // Pushing the function and then p0 leaves them at __gen_error + 1 and __gen_error + 2,
            // the layout lua_pcall expects for one argument.
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            PageActivityInfoContext __gen_ret = (PageActivityInfoContext)__gen_translator.GetObject(L, __gen_error + 1, typeof(PageActivityInfoContext));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to EZData.Collection&lt;TeamBuyItem&gt;.
        /// </summary>
        public EZData.Collection<TeamBuyItem> __Gen_Delegate_Imp858(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            // The method has no nil check of its own; whatever GetObject yields for the result
            // slot is cast and returned.
            EZData.Collection<TeamBuyItem> __gen_ret = (EZData.Collection<TeamBuyItem>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<TeamBuyItem>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to EZData.Collection&lt;TeamBuyRewardItem&gt;.
        /// </summary>
        public EZData.Collection<TeamBuyRewardItem> __Gen_Delegate_Imp859(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            // Any nonzero status, such as a runtime or memory error, takes this same path.
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<TeamBuyRewardItem> __gen_ret = (EZData.Collection<TeamBuyRewardItem>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<TeamBuyRewardItem>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to EZData.Collection&lt;ConvertStoneItem&gt;;
        /// __Gen_Delegate_Imp861 returns a single ConvertStoneItem.
        /// </summary>
        public EZData.Collection<ConvertStoneItem> __Gen_Delegate_Imp860(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<ConvertStoneItem> __gen_ret = (EZData.Collection<ConvertStoneItem>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<ConvertStoneItem>));
            // After this line the stack is exactly as it was on entry, so repeated calls through
            // this bridge do not grow it.
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, returning a single ConvertStoneItem converted from the Lua result.
        /// </summary>
        public ConvertStoneItem __Gen_Delegate_Imp861(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            // Each call loads its own copy of the handler, so the index held in __gen_error is
            // meaningful only for the duration of this call.
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            ConvertStoneItem __gen_ret = (ConvertStoneItem)__gen_translator.GetObject(L, __gen_error + 1, typeof(ConvertStoneItem));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to MidasItemContext.
        /// </summary>
        public MidasItemContext __Gen_Delegate_Imp862(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            // Only one value is requested, so Lua discards anything else the function returns
            // before this method reads the stack.
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            MidasItemContext __gen_ret = (MidasItemContext)__gen_translator.GetObject(L, __gen_error + 1, typeof(MidasItemContext));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to RemoteDiceWindowContext.
        /// </summary>
        public RemoteDiceWindowContext __Gen_Delegate_Imp863(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            // The settop that follows clears this slot together with the handler.
            RemoteDiceWindowContext __gen_ret = (RemoteDiceWindowContext)__gen_translator.GetObject(L, __gen_error + 1, typeof(RemoteDiceWindowContext));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to MidasTeamContext.
        /// </summary>
        public MidasTeamContext __Gen_Delegate_Imp864(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            // The handler is already below this slot; if the function were pushed before the
            // handler, the +1 result offset would no longer hold.
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            MidasTeamContext __gen_ret = (MidasTeamContext)__gen_translator.GetObject(L, __gen_error + 1, typeof(MidasTeamContext));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to MidasPveContext.
        /// </summary>
        public MidasPveContext __Gen_Delegate_Imp865(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                // When this runs, the error value sits at __gen_error + 1, directly above the
                // handler.
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            MidasPveContext __gen_ret = (MidasPveContext)__gen_translator.GetObject(L, __gen_error + 1, typeof(MidasPveContext));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to MidasEndRewardContext.
        /// </summary>
        public MidasEndRewardContext __Gen_Delegate_Imp866(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            // Example: with 2 values on the stack on entry, __gen_error is 3, so lua_pcall gets 3,
            // the result is read at 4 and the stack is reset to 2.
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            MidasEndRewardContext __gen_ret = (MidasEndRewardContext)__gen_translator.GetObject(L, __gen_error + 1, typeof(MidasEndRewardContext));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to MidasRewardConext.
        /// </summary>
        public MidasRewardConext __Gen_Delegate_Imp867(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            // This call returns only when the Lua function finishes or raises an error; its status
            // is the only signal of which happened.
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            MidasRewardConext __gen_ret = (MidasRewardConext)__gen_translator.GetObject(L, __gen_error + 1, typeof(MidasRewardConext));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to EZData.Collection&lt;MidasHeroIcon&gt;.
        /// </summary>
        public EZData.Collection<MidasHeroIcon> __Gen_Delegate_Imp868(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            // The typeof argument and the cast name the same type, so when conversion succeeds the
            // translator's output is already the type the cast expects.
            EZData.Collection<MidasHeroIcon> __gen_ret = (EZData.Collection<MidasHeroIcon>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<MidasHeroIcon>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to
        /// EZData.Collection&lt;MidasBoxRewardContext&gt;.
        /// </summary>
        public EZData.Collection<MidasBoxRewardContext> __Gen_Delegate_Imp869(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            // Exactly one value is pushed after the function, so p0 reaches the Lua function as
            // its first parameter.
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<MidasBoxRewardContext> __gen_ret = (EZData.Collection<MidasBoxRewardContext>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<MidasBoxRewardContext>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to
        /// EZData.Collection&lt;ComucopiaRewardInfor&gt;.
        /// </summary>
        public EZData.Collection<ComucopiaRewardInfor> __Gen_Delegate_Imp870(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<ComucopiaRewardInfor> __gen_ret = (EZData.Collection<ComucopiaRewardInfor>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<ComucopiaRewardInfor>));
            // The Lua value is dropped here, while the C# object held in __gen_ret is kept for the
            // caller.
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to EZData.Collection&lt;GStaffListContext&gt;.
        /// </summary>
        public EZData.Collection<GStaffListContext> __Gen_Delegate_Imp871(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            // Taking the translator from luaEnv on each call ties the conversions to the same
            // environment that supplies L.
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<GStaffListContext> __gen_ret = (EZData.Collection<GStaffListContext>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<GStaffListContext>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to EZData.Collection&lt;TimeLuckyRankItem&gt;.
        /// </summary>
        public EZData.Collection<TimeLuckyRankItem> __Gen_Delegate_Imp872(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            // The handler index passed here is the same __gen_error later used for the +1 read and
            // the -1 reset, so all three stay consistent.
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<TimeLuckyRankItem> __gen_ret = (EZData.Collection<TimeLuckyRankItem>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<TimeLuckyRankItem>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, converting the result to
        /// EZData.Collection&lt;TimeLuckyRewardItem&gt;.
        /// </summary>
        public EZData.Collection<TimeLuckyRewardItem> __Gen_Delegate_Imp873(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            // Example: entered with 5 values, the handler is at 6, the result is read at index 7
            // and the stack is then reset to 5.
            EZData.Collection<TimeLuckyRewardItem> __gen_ret = (EZData.Collection<TimeLuckyRewardItem>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<TimeLuckyRewardItem>));
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call sequence, the last in this class, converting the result to
        /// EZData.Collection&lt;IntegralGiftItem&gt;.
        /// </summary>
        public EZData.Collection<IntegralGiftItem> __Gen_Delegate_Imp874(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int __gen_error = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator __gen_translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            __gen_translator.PushAny(L, p0);
            
            int __gen_op_result = LuaAPI.lua_pcall(L, 1, 1, __gen_error);
            if(__gen_op_result != 0)
            {
                luaEnv.ThrowExceptionFromError(__gen_error - 1);
            }
            
            
            
            EZData.Collection<IntegralGiftItem> __gen_ret = (EZData.Collection<IntegralGiftItem>)__gen_translator.GetObject(L, __gen_error + 1, typeof(EZData.Collection<IntegralGiftItem>));
            // This reset is the method's final stack operation; it leaves the Lua stack as the
            // caller had it before the result is returned.
            LuaAPI.lua_settop(L, __gen_error - 1);
            
            return __gen_ret;
        }
        
    }
}
