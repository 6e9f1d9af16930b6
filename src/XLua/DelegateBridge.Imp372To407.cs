/*
 * Lets C# code call a Lua function through typed instance methods, one method for each parameter
 * and return signature. Every method runs the same sequence on the Lua state held by luaEnv: load
 * the error handler named by errorFuncRef, push the function named by luaReference, push the
 * parameters in declared order, run lua_pcall, and pass a nonzero status to
 * luaEnv.ThrowExceptionFromError. Methods with a return value ask Lua for exactly one result and
 * convert it with the ObjectTranslator or a direct stack read. A successful call then trims the
 * stack back to just below the error handler, so repeated calls do not make the Lua stack grow.
 */
using XLua;
using System.Collections.Generic;


namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the Lua function with an object and a float and returns its single result as an
        /// AudioClip; the numbered methods below differ from this one only in what they push and
        /// how they read the result.
        /// </summary>
        public UnityEngine.AudioClip __Gen_Delegate_Imp372(object p0, float p1)
        {
            
            
            // Every stack operation below works on this one state pointer, so indices computed
            // from errFunc stay valid only while nothing else pushes or pops on L during the call.
            System.IntPtr L = luaEnv.rawL;
            // errFunc is the stack slot of the error handler and anchors all later indices: if
            // three values are on the stack at entry, the handler sits at 4, the function at 5,
            // the arguments at 6 and up, and the result lands at 5, which is errFunc + 1.
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            // The function must be pushed directly above the handler and before any argument,
            // because lua_pcall calls the value found nargs slots below the top.
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            // p0 is pushed first, so it is the Lua function's first parameter; moving pushes
            // around changes which Lua parameter gets which value.
            translator.PushAny(L, p0);
			
            // The float becomes a Lua number, so Lua code receives it as a floating-point value
            // even when it holds a whole number.
            XLua.LuaDLL.Lua.lua_pushnumber(L, p1);
            
            
            // Two arguments and one result are requested; Lua pops the function and its arguments
            // and leaves exactly one value, adding nil if the function returned nothing and
            // dropping any extra values.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            // Any nonzero status means the Lua side raised an error, and the code below is skipped
            // because the exception leaves the method.
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // The result is read from errFunc + 1, the slot the function used to occupy; a nil
            // result casts to null, while an object of another type makes the cast throw
            // InvalidCastException.
            UnityEngine.AudioClip __gen_ret = (UnityEngine.AudioClip)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.AudioClip));
            
            // The result has already been converted to a C# value, so trimming to errFunc - 1
            // discards both it and the handler; doing this before the read would lose the result.
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Same shape as Imp372 with two ints added after the float, giving four Lua arguments in
        /// the order p0, p1, p2, p3.
        /// </summary>
        public UnityEngine.AudioClip __Gen_Delegate_Imp373(object p0, float p1, int p2, int p3)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            XLua.LuaDLL.Lua.lua_pushnumber(L, p1);
            
            // Ints go through xlua_pushinteger rather than lua_pushnumber, so they arrive as
            // integer-valued Lua numbers instead of floating-point ones.
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
            
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p3);
            
            
            // nargs must equal the number of values pushed after the function (four here); a
            // smaller count would make lua_pcall call an argument slot instead of the function.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            UnityEngine.AudioClip __gen_ret = (UnityEngine.AudioClip)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.AudioClip));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Extends Imp373 with two bools, for six Lua arguments, and still returns one AudioClip.
        /// </summary>
        public UnityEngine.AudioClip __Gen_Delegate_Imp374(object p0, float p1, int p2, int p3, bool p4, bool p5)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            XLua.LuaDLL.Lua.lua_pushnumber(L, p1);
            
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
            
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p3);
            
            // Bools map directly to Lua true or false.
            XLua.LuaDLL.Lua.lua_pushboolean(L, p4);
            
            XLua.LuaDLL.Lua.lua_pushboolean(L, p5);
            
            
            // With a stack height of T at entry, the handler is at T+1, the function at T+2, the
            // six arguments at T+3 through T+8, and after the call the one result sits at T+2.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 6, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            UnityEngine.AudioClip __gen_ret = (UnityEngine.AudioClip)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.AudioClip));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Single-argument call whose result is converted to a FileStream; only p0 is passed to
        /// Lua.
        /// </summary>
        public System.IO.FileStream __Gen_Delegate_Imp375(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            // One argument, one result; the function and p0 are replaced by the returned value.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            System.IO.FileStream __gen_ret = (System.IO.FileStream)translator.GetObject(L, errFunc + 1, typeof(System.IO.FileStream));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Seven-argument call with no return value; the int in second position is the only
        /// argument not pushed with PushAny.
        /// </summary>
        public void __Gen_Delegate_Imp376(object p0, int p1, object p2, object p3, object p4, object p5, object p6)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
            
            translator.PushAny(L, p2);
			
            translator.PushAny(L, p3);
			
            translator.PushAny(L, p4);
			
            translator.PushAny(L, p5);
			
            translator.PushAny(L, p6);
			
            
            
            // nresults is 0, so Lua discards whatever the function returns and nothing is left
            // above the handler.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 7, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // Even without a result, this trim is still needed to remove the error handler that
            // load_error_func placed on the stack.
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
        }
        
        /// <summary>
        /// One object in, one WorldFightFieldGoHomeItem out; the read follows the same errFunc + 1
        /// rule as Imp372.
        /// </summary>
        public WorldFightFieldGoHomeItem __Gen_Delegate_Imp377(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // A nil result from Lua becomes a null reference here rather than an exception.
            WorldFightFieldGoHomeItem __gen_ret = (WorldFightFieldGoHomeItem)translator.GetObject(L, errFunc + 1, typeof(WorldFightFieldGoHomeItem));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Like Imp377 but forwards two objects, which become the first and second Lua parameters.
        /// </summary>
        public WorldFightFieldGoHomeItem __Gen_Delegate_Imp378(object p0, object p1)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            translator.PushAny(L, p1);
			
            
            
            // Two pushed arguments match the count of 2 given here.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            WorldFightFieldGoHomeItem __gen_ret = (WorldFightFieldGoHomeItem)translator.GetObject(L, errFunc + 1, typeof(WorldFightFieldGoHomeItem));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Returns a closed generic collection type; GetObject receives the exact constructed type
        /// through typeof.
        /// </summary>
        public EZData.Collection<TalentBranchTeamSkillContext.SelectedSkillItemCtx> __Gen_Delegate_Imp379(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // The cast checks against this exact generic instantiation, so a collection of another
            // element type throws InvalidCastException instead of converting.
            EZData.Collection<TalentBranchTeamSkillContext.SelectedSkillItemCtx> __gen_ret = (EZData.Collection<TalentBranchTeamSkillContext.SelectedSkillItemCtx>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<TalentBranchTeamSkillContext.SelectedSkillItemCtx>));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// One-argument call returning a BranchSkillItemContext.
        /// </summary>
        public BranchSkillItemContext __Gen_Delegate_Imp380(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            BranchSkillItemContext __gen_ret = (BranchSkillItemContext)translator.GetObject(L, errFunc + 1, typeof(BranchSkillItemContext));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Four-argument call with no result; p2 is the one parameter pushed through the typed
        /// translator.Push overload instead of PushAny.
        /// </summary>
        public void __Gen_Delegate_Imp381(object p0, bool p1, UserRolesKey p2, int p3)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            XLua.LuaDLL.Lua.lua_pushboolean(L, p1);
            
            // UserRolesKey uses translator.Push with its declared type, so the overload picked at
            // compile time decides how it is represented in Lua.
            translator.Push(L, p2);
			
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p3);
            
            
            // Four values were pushed after the function: object, bool, UserRolesKey and int.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
        }
        
        /// <summary>
        /// Eight-argument call whose single result is converted to a List of GameObject.
        /// </summary>
        public List<UnityEngine.GameObject> __Gen_Delegate_Imp382(object p0, object p1, object p2, bool p3, int p4, int p5, int p6, bool p7)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            translator.PushAny(L, p1);
			
            translator.PushAny(L, p2);
			
            // Parameter order from the signature is kept exactly: three objects, then a bool,
            // three ints and a final bool.
            XLua.LuaDLL.Lua.lua_pushboolean(L, p3);
            
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p4);
            
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p5);
            
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p6);
            
            XLua.LuaDLL.Lua.lua_pushboolean(L, p7);
            
            
            // Eight arguments: with the handler at slot h, they occupy h+2 through h+9 and the
            // result returns to h+1.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 8, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // The cast needs the stored object to be a List of GameObject; a nil result becomes
            // null.
            List<UnityEngine.GameObject> __gen_ret = (List<UnityEngine.GameObject>)translator.GetObject(L, errFunc + 1, typeof(List<UnityEngine.GameObject>));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Three-argument call returning a GameObject, with the bool pushed last.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp383(object p0, object p1, bool p2)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            translator.PushAny(L, p1);
			
            XLua.LuaDLL.Lua.lua_pushboolean(L, p2);
            
            
            // Three arguments pushed, one result requested.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Passes a long and reads a DateTime back, using a typed Get instead of GetObject for the
        /// result.
        /// </summary>
        public System.DateTime __Gen_Delegate_Imp384(object p0, long p1)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // The long goes through lua_pushint64 rather than lua_pushnumber, whose double holds
            // integers exactly only up to 2^53 (9007199254740992).
            XLua.LuaDLL.Lua.lua_pushint64(L, p1);
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // DateTime is a value type, so an unboxing cast as in the other methods would throw
            // NullReferenceException if the lookup produced null; the out overload fills the
            // struct without casting an object.
            System.DateTime __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Sends two DateTime values and returns the Lua result as a string.
        /// </summary>
        public string __Gen_Delegate_Imp385(object p0, System.DateTime p1, System.DateTime p2)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // Both DateTime parameters go through the typed Push overload in declared order, after
            // p0.
            translator.Push(L, p1);
			
            translator.Push(L, p2);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // The string is read straight from the result slot with lua_tostring instead of
            // through the translator.
            string __gen_ret = XLua.LuaDLL.Lua.lua_tostring(L, errFunc + 1);
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Four-argument call returning a string; the int follows p0 and precedes two objects.
        /// </summary>
        public string __Gen_Delegate_Imp386(object p0, int p1, object p2, object p3)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
            
            translator.PushAny(L, p2);
			
            translator.PushAny(L, p3);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // As in Imp385, the string result is read directly from errFunc + 1 before the stack
            // is trimmed.
            string __gen_ret = XLua.LuaDLL.Lua.lua_tostring(L, errFunc + 1);
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Three arguments in, a Dictionary of string to string out.
        /// </summary>
        public System.Collections.Generic.Dictionary<string,string> __Gen_Delegate_Imp387(object p0, int p1, object p2)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
            
            translator.PushAny(L, p2);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // A Lua value that is not already this dictionary type fails the cast with
            // InvalidCastException; nil becomes null.
            System.Collections.Generic.Dictionary<string,string> __gen_ret = (System.Collections.Generic.Dictionary<string,string>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string,string>));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Five-argument call with no result; the three decimals each go through PushDecimal.
        /// </summary>
        public void __Gen_Delegate_Imp388(object p0, decimal p1, decimal p2, decimal p3, object p4)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // Decimals use their own push routine; p1, p2 and p3 keep their order as Lua
            // parameters two to four.
            translator.PushDecimal(L, p1);
			
            translator.PushDecimal(L, p2);
			
            translator.PushDecimal(L, p3);
			
            translator.PushAny(L, p4);
			
            
            
            // Five arguments and no results, so only the handler remains to be removed below.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 5, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
        }
        
        /// <summary>
        /// Six-argument call with no result, mixing objects with a bool in fourth and an int in
        /// last position.
        /// </summary>
        public void __Gen_Delegate_Imp389(object p0, object p1, object p2, bool p3, object p4, int p5)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            translator.PushAny(L, p1);
			
            translator.PushAny(L, p2);
			
            XLua.LuaDLL.Lua.lua_pushboolean(L, p3);
            
            translator.PushAny(L, p4);
			
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p5);
            
            
            // The count 6 matches the pushes: three objects, bool, object, int.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 6, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
        }
        
        /// <summary>
        /// Five-argument call with no result: two objects, two bools, then an int.
        /// </summary>
        public void __Gen_Delegate_Imp390(object p0, object p1, bool p2, bool p3, int p4)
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
            
            
            // Five arguments; returned values are dropped because nresults is 0.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 5, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
        }
        
        /// <summary>
        /// Largest signature in this set: eleven arguments, no result.
        /// </summary>
        public void __Gen_Delegate_Imp391(object p0, int p1, object p2, object p3, object p4, bool p5, object p6, object p7, object p8, object p9, bool p10)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
            
            translator.PushAny(L, p2);
			
            translator.PushAny(L, p3);
			
            translator.PushAny(L, p4);
			
            XLua.LuaDLL.Lua.lua_pushboolean(L, p5);
            
            translator.PushAny(L, p6);
			
            translator.PushAny(L, p7);
			
            translator.PushAny(L, p8);
			
            translator.PushAny(L, p9);
			
            XLua.LuaDLL.Lua.lua_pushboolean(L, p10);
            
            
            // Eleven arguments: with the handler at slot h, the function sits at h+1 and the
            // arguments at h+2 through h+12; the count must change whenever a push is added or
            // removed.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 11, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
        }
        
        /// <summary>
        /// Passes two Bounds values and reads back a bool.
        /// </summary>
        public bool __Gen_Delegate_Imp392(object p0, UnityEngine.Bounds p1, UnityEngine.Bounds p2)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // Bounds go through a dedicated push routine rather than the generic Push or PushAny
            // paths.
            translator.PushUnityEngineBounds(L, p1);
			
            translator.PushUnityEngineBounds(L, p2);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // Lua truthiness applies here: only nil and false read as false, so a function that
            // returns nothing gives false and a returned 0 gives true.
            bool __gen_ret = XLua.LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Two-argument call with no result, the second argument being a PageQuickSellSelectType.
        /// </summary>
        public void __Gen_Delegate_Imp393(object p0, PageQuickSellSelectType p1)
        {
            
        
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            // The enum is pushed with the typed Push overload rather than PushAny.
            translator.Push(L, p1);
			
            
            
            
            // Two arguments, no results.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            
        }
        
        /// <summary>
        /// Same parameters as Imp393 but asks for one result, converted to an IEnumerator.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp394(object p0, PageQuickSellSelectType p1)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            translator.Push(L, p1);
			
            
            
            // Unlike Imp393, nresults is 1, so the value the Lua function returns is kept for
            // reading.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // The returned object must implement IEnumerator for the cast to succeed; nil gives
            // null.
            System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// One object in, one PageCombineActivityContext out, following the single-argument shape
        /// of Imp375.
        /// </summary>
        public PageCombineActivityContext __Gen_Delegate_Imp395(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            PageCombineActivityContext __gen_ret = (PageCombineActivityContext)translator.GetObject(L, errFunc + 1, typeof(PageCombineActivityContext));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Single-argument call returning a PageHeroContext.
        /// </summary>
        public PageHeroContext __Gen_Delegate_Imp396(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // A nil result casts to null; an object of an unrelated type throws
            // InvalidCastException.
            PageHeroContext __gen_ret = (PageHeroContext)translator.GetObject(L, errFunc + 1, typeof(PageHeroContext));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Single-argument call returning a PageOtherHeroContext.
        /// </summary>
        public PageOtherHeroContext __Gen_Delegate_Imp397(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            PageOtherHeroContext __gen_ret = (PageOtherHeroContext)translator.GetObject(L, errFunc + 1, typeof(PageOtherHeroContext));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Single-argument call returning a PageEquipContext.
        /// </summary>
        public PageEquipContext __Gen_Delegate_Imp398(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            PageEquipContext __gen_ret = (PageEquipContext)translator.GetObject(L, errFunc + 1, typeof(PageEquipContext));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Single-argument call returning a PageLobbyContext.
        /// </summary>
        public PageLobbyContext __Gen_Delegate_Imp399(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            PageLobbyContext __gen_ret = (PageLobbyContext)translator.GetObject(L, errFunc + 1, typeof(PageLobbyContext));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Single-argument call returning a PageMissionContext.
        /// </summary>
        public PageMissionContext __Gen_Delegate_Imp400(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            PageMissionContext __gen_ret = (PageMissionContext)translator.GetObject(L, errFunc + 1, typeof(PageMissionContext));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Single-argument call returning a PageLevelShortageContext.
        /// </summary>
        public PageLevelShortageContext __Gen_Delegate_Imp401(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            PageLevelShortageContext __gen_ret = (PageLevelShortageContext)translator.GetObject(L, errFunc + 1, typeof(PageLevelShortageContext));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Single-argument call returning a PageHeroChangeContext.
        /// </summary>
        public PageHeroChangeContext __Gen_Delegate_Imp402(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            PageHeroChangeContext __gen_ret = (PageHeroChangeContext)translator.GetObject(L, errFunc + 1, typeof(PageHeroChangeContext));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Single-argument call returning a PageBagContext.
        /// </summary>
        public PageBagContext __Gen_Delegate_Imp403(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            PageBagContext __gen_ret = (PageBagContext)translator.GetObject(L, errFunc + 1, typeof(PageBagContext));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Single-argument call returning a PageBottomContext.
        /// </summary>
        public PageBottomContext __Gen_Delegate_Imp404(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            PageBottomContext __gen_ret = (PageBottomContext)translator.GetObject(L, errFunc + 1, typeof(PageBottomContext));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Single-argument call returning a PageUpLevelContext.
        /// </summary>
        public PageUpLevelContext __Gen_Delegate_Imp405(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            PageUpLevelContext __gen_ret = (PageUpLevelContext)translator.GetObject(L, errFunc + 1, typeof(PageUpLevelContext));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Single-argument call returning a PagePvpContext.
        /// </summary>
        public PagePvpContext __Gen_Delegate_Imp406(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            PagePvpContext __gen_ret = (PagePvpContext)translator.GetObject(L, errFunc + 1, typeof(PagePvpContext));
            
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
        
        /// <summary>
        /// Single-argument call returning a SummonerInforContext.
        /// </summary>
        public SummonerInforContext __Gen_Delegate_Imp407(object p0)
        {
            
            
            System.IntPtr L = luaEnv.rawL;
            int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            XLua.LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
			
            
            
            // One argument, one result; on error the exception is raised before any result is
            // read.
            int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // The read comes before the trim below, since lua_settop would discard the result
            // slot.
            SummonerInforContext __gen_ret = (SummonerInforContext)translator.GetObject(L, errFunc + 1, typeof(SummonerInforContext));
            
            // Restores the stack to the height it had before the error handler was loaded.
            XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            
            return __gen_ret;
        }
    }
}
