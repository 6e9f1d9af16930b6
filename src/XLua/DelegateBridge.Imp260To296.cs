/*
 * Runs a single Lua function, the one this DelegateBridge holds, for many C# call signatures, with
 * one method per signature. Each method pushes an error handler and then the referenced Lua
 * function onto the shared Lua stack of luaEnv. It pushes its arguments left to right and runs
 * lua_pcall with argument and result counts that match the signature. A nonzero status goes to
 * luaEnv.ThrowExceptionFromError; otherwise the results are read from the slot just above the
 * handler, converted to the C# return type or written back to ref parameters, and the stack is cut
 * back to its height before the call. All methods share the same rawL state and translator, and on
 * success each restores the stack height it found.
 */
using System;
using System.Collections.Generic;


namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        
        /// <summary>
        /// Calls the Lua function with two objects and a float, and converts its one result to an
        /// IEnumerator. Example: if the stack is empty on entry, the handler lands at index 1, so
        /// errFunc is 1, the function is at 2 and the arguments are at 3 to 5. lua_pcall then
        /// replaces the function and its arguments with the single result at index 2, which is
        /// errFunc + 1.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp260(object p0, object p1, float p2)
        {
            
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            // errFunc is the stack index of the error handler, since lua_pcall takes it as its
            // message handler. Every later index is measured from it: the results start at errFunc
            // + 1 and the restore point is errFunc - 1.
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            // The function must be pushed right after the handler and before any argument, because
            // lua_pcall expects it directly below its arguments. That places it at errFunc + 1.
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            // p2 goes through lua_pushnumber directly instead of the translator, as every float
            // argument in these methods does.
            LuaDLL.Lua.lua_pushnumber(L, p2);
            
            // The 3 must equal the number of values pushed after the function, or lua_pcall would
            // treat a wrong slot as the function. The 1 asks for exactly one result: Lua pads with
            // nil or drops extras, so after success the result slot exists even if the function
            // returned nothing.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            // Any nonzero status means the Lua call failed, and the stack level from before the
            // call, errFunc - 1, is handed on to turn the error into a C# exception.
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The explicit cast throws InvalidCastException if the converted value is a non-null
            // object of some other type.
            System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
            // Setting the top to errFunc - 1 drops the result and the handler together, so the
            // result has to be read before this line.
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Same call shape with five arguments, three objects then two booleans, and one
        /// UnityEngine.Object result. With an empty stack on entry, the arguments occupy indexes 3
        /// to 7 and the result ends up at index 2.
        /// </summary>
        public UnityEngine.Object __Gen_Delegate_Imp261(object p0, object p1, object p2, bool p3, bool p4)
        {
            
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            // If the stack already held values, errFunc moves up with them. For example, with 4
            // values on entry errFunc is 5, the function is at 6 and the result is read at 6 after
            // the call.
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            // Booleans go straight through lua_pushboolean, as every bool argument in these
            // methods does, so Lua receives a boolean value.
            LuaDLL.Lua.lua_pushboolean(L, p3);
            LuaDLL.Lua.lua_pushboolean(L, p4);
            
            // 5 matches the five values pushed after the function, p0 through p4.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 5, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Object __gen_ret = (UnityEngine.Object)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Object));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// The stack work is identical to the method above and only the conversion target differs.
        /// The cast to AysnResource fails if the Lua side returns a non-null object of another
        /// type.
        /// </summary>
        public AysnResource __Gen_Delegate_Imp262(object p0, object p1, object p2, bool p3, bool p4)
        {
            
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            LuaDLL.Lua.lua_pushboolean(L, p3);
            LuaDLL.Lua.lua_pushboolean(L, p4);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 5, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            AysnResource __gen_ret = (AysnResource)translator.GetObject(L, errFunc + 1, typeof(AysnResource));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Takes six arguments, four objects and two booleans, and reads an IEnumerator result from
        /// errFunc + 1.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp263(object p0, object p1, object p2, object p3, bool p4, bool p5)
        {
            
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            translator.PushAny(L, p3);
            LuaDLL.Lua.lua_pushboolean(L, p4);
            LuaDLL.Lua.lua_pushboolean(L, p5);
            
            // 6 counts p0 through p5; the function itself is not part of the argument count.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 6, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with an object and a MainPageKey and expects nothing back.
        /// </summary>
        public void __Gen_Delegate_Imp264(object p0, MainPageKey p1)
        {
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            // p1 goes through translator.Push rather than PushAny, so the overload is picked by
            // its static type, MainPageKey.
            translator.Push(L, p1);
            
            // A result count of 0 makes lua_pcall discard whatever the function returns, so after
            // success only the handler remains above errFunc - 1.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // With no result to read, this only pops the error handler.
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Passes six floats by reference into Lua and takes the updated values back from the
        /// function's first six return values, in the same order. p0, p1 and p8 are input only, and
        /// the floats sit in Lua argument positions 3 to 8.
        /// </summary>
        public void __Gen_Delegate_Imp265(object p0, object p1, ref float p2, ref float p3, ref float p4, ref float p5, ref float p6, ref float p7, object p8)
        {
            
            
            
            
            
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            LuaDLL.Lua.lua_pushnumber(L, p2);
            LuaDLL.Lua.lua_pushnumber(L, p3);
            LuaDLL.Lua.lua_pushnumber(L, p4);
            LuaDLL.Lua.lua_pushnumber(L, p5);
            LuaDLL.Lua.lua_pushnumber(L, p6);
            LuaDLL.Lua.lua_pushnumber(L, p7);
            translator.PushAny(L, p8);
            
            // Nine arguments go in and six results come out. After success the results sit at
            // errFunc + 1 through errFunc + 6, one per ref float.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 9, 6, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // lua_tonumber yields 0 for a value that is neither a number nor a numeric string. If
            // the Lua function returns, say, four values, the last two are padded with nil, so p6
            // and p7 become 0. Narrowing the double to float may round a value computed in Lua.
            p2 = (float)LuaDLL.Lua.lua_tonumber(L, errFunc + 1);
            p3 = (float)LuaDLL.Lua.lua_tonumber(L, errFunc + 2);
            p4 = (float)LuaDLL.Lua.lua_tonumber(L, errFunc + 3);
            p5 = (float)LuaDLL.Lua.lua_tonumber(L, errFunc + 4);
            p6 = (float)LuaDLL.Lua.lua_tonumber(L, errFunc + 5);
            // p7 maps to the sixth result, errFunc + 6; each offset here must stay in step with
            // the result count passed to lua_pcall.
            p7 = (float)LuaDLL.Lua.lua_tonumber(L, errFunc + 6);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Returns an int from a call with two objects and an EquipmentValueType.
        /// </summary>
        public int __Gen_Delegate_Imp266(object p0, object p1, EquipmentValueType p2)
        {
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            // The enum argument uses the typed Push overload, as MainPageKey does above.
            translator.Push(L, p2);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The single result is read with xlua_tointeger rather than through the translator,
            // the route every int result in these methods takes.
            int __gen_ret = LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two object arguments and one GameObject result. With an empty stack on entry, errFunc is
        /// 1, the arguments are at 3 and 4, and the result is read from 2.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp267(object p0, object p1)
        {
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Forwards eight objects to the Lua function and discards any return values.
        /// </summary>
        public void __Gen_Delegate_Imp268(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7)
        {
            
            
            
            
            
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            translator.PushAny(L, p3);
            translator.PushAny(L, p4);
            translator.PushAny(L, p5);
            translator.PushAny(L, p6);
            translator.PushAny(L, p7);
            
            // 8 counts p0 to p7, all pushed with PushAny, and no results are kept.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 8, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Mixes objects and ints in argument order p0 to p5 and returns nothing.
        /// </summary>
        public void __Gen_Delegate_Imp269(object p0, object p1, int p2, object p3, int p4, int p5)
        {
            
            
            
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            // Ints are pushed with xlua_pushinteger, interleaved with PushAny calls, so the Lua
            // parameters keep the C# order.
            LuaDLL.Lua.xlua_pushinteger(L, p2);
            translator.PushAny(L, p3);
            LuaDLL.Lua.xlua_pushinteger(L, p4);
            LuaDLL.Lua.xlua_pushinteger(L, p5);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 6, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Calls with an object and an int and converts the one result to RobShipControl.
        /// </summary>
        public RobShipControl __Gen_Delegate_Imp270(object p0, int p1)
        {
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            LuaDLL.Lua.xlua_pushinteger(L, p1);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The result is read at errFunc + 1; the cast fails on a non-null value of another
            // type.
            RobShipControl __gen_ret = (RobShipControl)translator.GetObject(L, errFunc + 1, typeof(RobShipControl));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Pushes three objects then two ints, five arguments in all, and returns nothing.
        /// </summary>
        public void __Gen_Delegate_Imp271(object p0, object p1, object p2, int p3, int p4)
        {
            
            
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            LuaDLL.Lua.xlua_pushinteger(L, p3);
            LuaDLL.Lua.xlua_pushinteger(L, p4);
            
            // 5 matches p0 to p4.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 5, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Passes p2 by reference: its current value goes to Lua as the third argument, and the
        /// function's first return value replaces it.
        /// </summary>
        public void __Gen_Delegate_Imp272(object p0, object p1, ref int p2)
        {
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            LuaDLL.Lua.xlua_pushinteger(L, p2);
            
            // One result is requested even though the method returns void, because that result
            // carries the new value of p2.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // p2 is overwritten only after a zero status, and it is read before the stack is cut
            // back.
            p2 = LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Two objects go in and a Texture2D comes out, through GetObject and a cast.
        /// </summary>
        public UnityEngine.Texture2D __Gen_Delegate_Imp273(object p0, object p1)
        {
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Texture2D __gen_ret = (UnityEngine.Texture2D)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Texture2D));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls with an object and a Vector2 and returns nothing.
        /// </summary>
        public void __Gen_Delegate_Imp274(object p0, UnityEngine.Vector2 p1)
        {
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            // The Vector2 goes through a translator method dedicated to that type instead of
            // PushAny.
            translator.PushUnityEngineVector2(L, p1);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Calls the Lua function with no arguments and converts its one result to
        /// BiTree&lt;string&gt;.
        /// </summary>
        public BiTree<string> __Gen_Delegate_Imp275()
        {
            
		    
            
            
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
            
            // With 0 arguments the function sits alone at errFunc + 1, and its result replaces it
            // at the same index.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            BiTree<string> __gen_ret = (BiTree<string>)translator.GetObject(L, errFunc + 1, typeof(BiTree<string>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// One object argument and a BiTree&lt;string&gt; result. With an empty stack on entry, the
        /// argument is at 3 and the result comes back at 2.
        /// </summary>
        public BiTree<string> __Gen_Delegate_Imp276(object p0)
        {
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            BiTree<string> __gen_ret = (BiTree<string>)translator.GetObject(L, errFunc + 1, typeof(BiTree<string>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Returns a MidasStateType from a one-argument call.
        /// </summary>
        public MidasStateType __Gen_Delegate_Imp277(object p0)
        {
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The result is filled through translator.Get with an out parameter instead of
            // GetObject and a cast. The Vector3 and UserKey results in this file take the same
            // path.
            MidasStateType __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// An object and an int go in, and an IEnumerator comes out.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp278(object p0, int p1)
        {
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            LuaDLL.Lua.xlua_pushinteger(L, p1);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Takes three objects; the result is converted to List&lt;string&gt; and cast.
        /// </summary>
        public System.Collections.Generic.List<string> __Gen_Delegate_Imp279(object p0, object p1, object p2)
        {
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.Generic.List<string> __gen_ret = (System.Collections.Generic.List<string>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<string>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two objects go in and a Vector3 comes out through translator.Get.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp280(object p0, object p1)
        {
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector3 __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// An object and an int go in and a Vector3 comes out, read back the same way as in the
        /// method above.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp281(object p0, int p1)
        {
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            LuaDLL.Lua.xlua_pushinteger(L, p1);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector3 __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Passes an object and two Vector3 values and returns nothing.
        /// </summary>
        public void __Gen_Delegate_Imp282(object p0, UnityEngine.Vector3 p1, UnityEngine.Vector3 p2)
        {
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            // Each Vector3 uses PushUnityEngineVector3. With an empty stack on entry, p1 and p2
            // land at indexes 4 and 5.
            translator.PushUnityEngineVector3(L, p1);
            translator.PushUnityEngineVector3(L, p2);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Takes the same arguments as the previous method, but requests one result and reads it as
        /// an int.
        /// </summary>
        public int __Gen_Delegate_Imp283(object p0, UnityEngine.Vector3 p1, UnityEngine.Vector3 p2)
        {
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushUnityEngineVector3(L, p1);
            translator.PushUnityEngineVector3(L, p2);
            
            // Only the result count, 1 instead of 0, separates this call from the one above.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            int __gen_ret = LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two objects go in and a Transform comes out.
        /// </summary>
        public UnityEngine.Transform __Gen_Delegate_Imp284(object p0, object p1)
        {
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Transform __gen_ret = (UnityEngine.Transform)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Transform));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two objects go in and a MidasBox comes out through GetObject and a cast.
        /// </summary>
        public MidasBox __Gen_Delegate_Imp285(object p0, object p1)
        {
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            MidasBox __gen_ret = (MidasBox)translator.GetObject(L, errFunc + 1, typeof(MidasBox));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// The argument order is object, bool, object, int; the push calls follow that order one to
        /// one, and nothing is returned.
        /// </summary>
        public void __Gen_Delegate_Imp286(object p0, bool p1, object p2, int p3)
        {
            
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            LuaDLL.Lua.lua_pushboolean(L, p1);
            translator.PushAny(L, p2);
            LuaDLL.Lua.xlua_pushinteger(L, p3);
            
            // 4 matches the four pushed values.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Takes a Vector3 first, then an object, and returns a Vector3.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp287(UnityEngine.Vector3 p0, object p1)
        {
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			// The Vector3 is the Lua function's first argument, so its dedicated push comes before
			// PushAny here.
			translator.PushUnityEngineVector3(L, p0);
            translator.PushAny(L, p1);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector3 __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// A Vector3 and an int go in, and a Vector3 comes out.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp288(UnityEngine.Vector3 p0, int p1)
        {
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushUnityEngineVector3(L, p0);
            LuaDLL.Lua.xlua_pushinteger(L, p1);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector3 __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Four objects go in and a ChildTweenPage comes out.
        /// </summary>
        public ChildTweenPage __Gen_Delegate_Imp289(object p0, object p1, object p2, object p3)
        {
            
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            translator.PushAny(L, p3);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            ChildTweenPage __gen_ret = (ChildTweenPage)translator.GetObject(L, errFunc + 1, typeof(ChildTweenPage));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two objects go in and a ChildTweenPage comes out, with the same result handling as the
        /// four-argument version above.
        /// </summary>
        public ChildTweenPage __Gen_Delegate_Imp290(object p0, object p1)
        {
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            ChildTweenPage __gen_ret = (ChildTweenPage)translator.GetObject(L, errFunc + 1, typeof(ChildTweenPage));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Takes an object, a bool and three more objects, five arguments in all, and returns
        /// nothing.
        /// </summary>
        public void __Gen_Delegate_Imp291(object p0, bool p1, object p2, object p3, object p4)
        {
            
            
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            LuaDLL.Lua.lua_pushboolean(L, p1);
            translator.PushAny(L, p2);
            translator.PushAny(L, p3);
            translator.PushAny(L, p4);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 5, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// One object goes in and a ChildTweenPage comes out.
        /// </summary>
        public ChildTweenPage __Gen_Delegate_Imp292(object p0)
        {
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            ChildTweenPage __gen_ret = (ChildTweenPage)translator.GetObject(L, errFunc + 1, typeof(ChildTweenPage));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Takes one object; the result is converted to EZData.Property&lt;bool&gt; and cast.
        /// </summary>
        public EZData.Property<bool> __Gen_Delegate_Imp293(object p0)
        {
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            EZData.Property<bool> __gen_ret = (EZData.Property<bool>)translator.GetObject(L, errFunc + 1, typeof(EZData.Property<bool>));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// One object goes in and a BranchSecondAwakeContext comes out.
        /// </summary>
        public BranchSecondAwakeContext __Gen_Delegate_Imp294(object p0)
        {
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            BranchSecondAwakeContext __gen_ret = (BranchSecondAwakeContext)translator.GetObject(L, errFunc + 1, typeof(BranchSecondAwakeContext));
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// One object goes in and a UserKey comes out through translator.Get.
        /// </summary>
        public UserKey __Gen_Delegate_Imp295(object p0)
        {
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UserKey __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Takes three objects and a float and returns nothing.
        /// </summary>
        public void __Gen_Delegate_Imp296(object p0, object p1, object p2, float p3)
        {
            
            
            
            
			
			System.IntPtr L = luaEnv.rawL;
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            ObjectTranslator translator = luaEnv.translator;
            LuaDLL.Lua.lua_getref(L, luaReference);
			translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            LuaDLL.Lua.lua_pushnumber(L, p3);
            
            // With a result count of 0, the handler at errFunc is the only thing left to pop after
            // success.
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Restores the stack to its height on entry, which later calls on the shared state
            // rely on.
            LuaDLL.Lua.lua_settop(L, errFunc - 1);
        }
        
    }
}
