/*
 * Each method runs a Lua function as the body of a strongly typed C# delegate, using the partial
 * DelegateBridge's luaEnv, luaReference and errorFuncRef. Every method follows the same sequence.
 * It loads the error handler, pushes the referenced function, and then pushes the arguments left
 * to right, using a conversion chosen for each C# parameter type. It then runs lua_pcall with a
 * fixed argument and result count and turns a nonzero status into an exception through
 * luaEnv.ThrowExceptionFromError. If the method has a return value, it reads the single result
 * from the slot just above the handler before resetting the stack top. The methods share only the
 * bridge's fields and the Lua stack, so on success each one restores the stack to the height it
 * had before the call.
 */
using System;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {

        /// <summary>
        /// Calls the Lua function with an object, two integers and a boolean, and discards whatever
        /// it returns; the other void methods below repeat this sequence with different argument
        /// lists.
        /// </summary>
        public void __Gen_Delegate_Imp568(Object p0,int p1,int p2,Boolean p3)
        {
            var L = luaEnv.rawL;
            // oldTop is the stack slot of the error handler, which lua_pcall later gets as its
            // message handler; the top before the call is oldTop - 1, and both exit paths use that
            // value.
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            // The referenced function must be pushed before its arguments because lua_pcall
            // expects the function directly beneath them, here at oldTop + 1.
            LuaAPI.lua_getref(L, luaReference);
            // PushAny picks a Lua representation from the runtime type of p0, since its static
            // type is only Object; ints go through xlua_pushinteger and bools through
            // lua_pushboolean instead.
            translator.PushAny(L, p0);
            LuaAPI.xlua_pushinteger(L, p1);
            LuaAPI.xlua_pushinteger(L, p2);
            LuaAPI.lua_pushboolean(L, p3);
            // Worked example: with oldTop 6 the function sits at 7 and the four arguments at 8 to
            // 11, so nargs must be exactly 4; with nresults 0 Lua drops every value the function
            // returns, and the stack ends at 6.
            var __gen_error = LuaAPI.lua_pcall(L, 4, 0, oldTop);
            // A nonzero status means the Lua function raised an error; ThrowExceptionFromError
            // receives the pre-call top, and when it throws, the settop below is not reached in
            // this method.
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            // Setting the top to oldTop - 1 also removes the error handler, so repeated calls do
            // not grow the stack.
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Same sequence as the previous method, except that the second argument is also converted
        /// with PushAny, giving two objects, an integer and a boolean.
        /// </summary>
        public void __Gen_Delegate_Imp569(Object p0,Object p1,int p2,Boolean p3)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            LuaAPI.xlua_pushinteger(L, p2);
            LuaAPI.lua_pushboolean(L, p3);
            var __gen_error = LuaAPI.lua_pcall(L, 4, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Returns a MissionType taken from the Lua function's single result.
        /// </summary>
        public MissionType __Gen_Delegate_Imp570(Object p0)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            // nresults 1 makes Lua pad or trim the returned values to exactly one, so the result
            // always sits at oldTop + 1, where the function was; a function that returns nothing
            // leaves nil there.
            var __gen_error = LuaAPI.lua_pcall(L, 1, 1, oldTop);
            // The status is checked before reading the result, because after a failed call that
            // slot holds the error value rather than a MissionType.
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            MissionType __gen_ret;
                // The out overload of translator.Get converts the Lua value at oldTop + 1 into
                // MissionType; it has to run before the settop below, which would discard that
                // value.
                translator.Get(L, oldTop + 1, out __gen_ret);
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns a float computed by the Lua function from an object and a float.
        /// </summary>
        public float __Gen_Delegate_Imp571(Object p0,float p1)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            // The float is pushed through lua_pushnumber, so Lua sees it widened to a double.
            LuaAPI.lua_pushnumber(L, p1);
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            // lua_tonumber yields a double, or 0 when the result is not a number or numeric
            // string; the cast back to float drops precision, so a Lua result of 0.1 comes back as
            // the nearest float, 0.100000001.
            float __gen_ret = (float)LuaAPI.lua_tonumber(L, oldTop + 1);
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns a Boolean for an object and three floats, all four passed as separate arguments.
        /// </summary>
        public Boolean __Gen_Delegate_Imp572(Object p0,float p1,float p2,float p3)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            LuaAPI.lua_pushnumber(L, p1);
            LuaAPI.lua_pushnumber(L, p2);
            LuaAPI.lua_pushnumber(L, p3);
            var __gen_error = LuaAPI.lua_pcall(L, 4, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            // lua_toboolean follows Lua truthiness: only nil and false give false, so a returned 0
            // or empty string gives true.
            bool __gen_ret = LuaAPI.lua_toboolean(L, oldTop + 1);
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns a MissionPoint3D built from the result of a call with two objects.
        /// </summary>
        public MissionPoint3D __Gen_Delegate_Imp573(Object p0,Object p1)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            // GetObject is asked for MissionPoint3D and the cast applies that type; the value must
            // be read before the settop on the next line removes it.
            MissionPoint3D __gen_ret = (MissionPoint3D)translator.GetObject(L, oldTop + 1, typeof(MissionPoint3D));
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns a UnityEngine.Camera from a one-argument call, using the same GetObject-and-cast
        /// step as the previous method.
        /// </summary>
        public UnityEngine.Camera __Gen_Delegate_Imp574(Object p0)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            var __gen_error = LuaAPI.lua_pcall(L, 1, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            UnityEngine.Camera __gen_ret = (UnityEngine.Camera)translator.GetObject(L, oldTop + 1, typeof(UnityEngine.Camera));
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns a 64-bit integer; lua_toint64 reads the result directly from the stack rather
        /// than through the translator.
        /// </summary>
        public long __Gen_Delegate_Imp575(Object p0)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            var __gen_error = LuaAPI.lua_pcall(L, 1, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            long __gen_ret = LuaAPI.lua_toint64(L, oldTop + 1);
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Passes three objects, a boolean and a fourth object, so nargs on the pcall is 5 and no
        /// result is kept.
        /// </summary>
        public void __Gen_Delegate_Imp576(Object p0,Object p1,Object p2,Boolean p3,Object p4)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            LuaAPI.lua_pushboolean(L, p3);
            translator.PushAny(L, p4);
            var __gen_error = LuaAPI.lua_pcall(L, 5, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Returns an IEnumerator produced by the Lua function from four objects, converted with
        /// GetObject at oldTop + 1.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp577(Object p0,Object p1,Object p2,Object p3)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            translator.PushAny(L, p3);
            var __gen_error = LuaAPI.lua_pcall(L, 4, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, oldTop + 1, typeof(System.Collections.IEnumerator));
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Takes no arguments, so lua_pcall gets nargs 0 with the function alone at oldTop + 1, and
        /// the Spawner result replaces it in that same slot.
        /// </summary>
        public Spawner __Gen_Delegate_Imp578()
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            var __gen_error = LuaAPI.lua_pcall(L, 0, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            Spawner __gen_ret = (Spawner)translator.GetObject(L, oldTop + 1, typeof(Spawner));
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns a GameObject from a call that passes an object, a position and a rotation.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp579(Object p0,UnityEngine.Vector3 p1,UnityEngine.Quaternion p2)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            // Vector3 and Quaternion use dedicated push methods that take the struct by its static
            // type, instead of boxing it to Object for PushAny.
            translator.PushUnityEngineVector3(L, p1);
            translator.PushUnityEngineQuaternion(L, p2);
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, oldTop + 1, typeof(UnityEngine.GameObject));
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Passes an object, a LobbyScene and a boolean; the LobbyScene goes through a typed Push
        /// overload rather than PushAny.
        /// </summary>
        public void __Gen_Delegate_Imp580(Object p0,LobbyScene p1,Boolean p2)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.Push(L, p1);
            LuaAPI.lua_pushboolean(L, p2);
            var __gen_error = LuaAPI.lua_pcall(L, 3, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Same call without the trailing boolean, so nargs is 2.
        /// </summary>
        public void __Gen_Delegate_Imp581(Object p0,LobbyScene p1)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.Push(L, p1);
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Returns a Boolean for a LobbyScene; the only argument uses the typed Push, so the pcall
        /// takes one argument and one result.
        /// </summary>
        public Boolean __Gen_Delegate_Imp582(LobbyScene p0)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            var __gen_error = LuaAPI.lua_pcall(L, 1, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            bool __gen_ret = LuaAPI.lua_toboolean(L, oldTop + 1);
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns a LobbyScene read with the out overload of translator.Get, the same way as the
        /// MissionType method above.
        /// </summary>
        public LobbyScene __Gen_Delegate_Imp583()
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            var __gen_error = LuaAPI.lua_pcall(L, 0, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LobbyScene __gen_ret;
                translator.Get(L, oldTop + 1, out __gen_ret);
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Passes an object and a KeyValuePair with a Vector3 key and an int value; the pair goes
        /// through a typed Push overload and takes a single stack slot, which is why nargs is 2.
        /// </summary>
        public void __Gen_Delegate_Imp584(Object p0,System.Collections.Generic.KeyValuePair<UnityEngine.Vector3,int> p1)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.Push(L, p1);
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Passes an object, an int, a float and a second object; the int and the float use
        /// xlua_pushinteger and lua_pushnumber respectively.
        /// </summary>
        public void __Gen_Delegate_Imp585(Object p0,int p1,float p2,Object p3)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            LuaAPI.xlua_pushinteger(L, p1);
            LuaAPI.lua_pushnumber(L, p2);
            translator.PushAny(L, p3);
            var __gen_error = LuaAPI.lua_pcall(L, 4, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Passes five arguments: an object, two ints, an ExpKey through a typed Push overload, and
        /// a final object.
        /// </summary>
        public void __Gen_Delegate_Imp586(Object p0,int p1,int p2,ExpKey p3,Object p4)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            LuaAPI.xlua_pushinteger(L, p1);
            LuaAPI.xlua_pushinteger(L, p2);
            translator.Push(L, p3);
            translator.PushAny(L, p4);
            var __gen_error = LuaAPI.lua_pcall(L, 5, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Returns a float from a call without arguments; no translator is fetched since nothing is
        /// converted through it, and a non-numeric result gives 0.
        /// </summary>
        public float __Gen_Delegate_Imp587()
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            var __gen_error = LuaAPI.lua_pcall(L, 0, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            float __gen_ret = (float)LuaAPI.lua_tonumber(L, oldTop + 1);
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Sends one float and keeps no result, again without the translator.
        /// </summary>
        public void __Gen_Delegate_Imp588(float p0)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushnumber(L, p0);
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Returns an IEnumerator for an object and a KeyValuePair of string and float, with the
        /// pair pushed by a typed Push overload.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp589(Object p0,System.Collections.Generic.KeyValuePair<String,float> p1)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.Push(L, p1);
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, oldTop + 1, typeof(System.Collections.IEnumerator));
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns a Boolean for an object, an int and a second object, read with lua_toboolean as
        /// in the other Boolean methods.
        /// </summary>
        public Boolean __Gen_Delegate_Imp590(Object p0,int p1,Object p2)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            LuaAPI.xlua_pushinteger(L, p1);
            translator.PushAny(L, p2);
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            bool __gen_ret = LuaAPI.lua_toboolean(L, oldTop + 1);
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns an IEnumerator for an object, a float and a second object.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp591(Object p0,float p1,Object p2)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            LuaAPI.lua_pushnumber(L, p1);
            translator.PushAny(L, p2);
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, oldTop + 1, typeof(System.Collections.IEnumerator));
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Seven arguments: five objects, a boolean and a Vector3, which matches nargs 7 on the
        /// pcall.
        /// </summary>
        public void __Gen_Delegate_Imp592(Object p0,Object p1,Object p2,Object p3,Object p4,Boolean p5,UnityEngine.Vector3 p6)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            translator.PushAny(L, p3);
            translator.PushAny(L, p4);
            LuaAPI.lua_pushboolean(L, p5);
            translator.PushUnityEngineVector3(L, p6);
            var __gen_error = LuaAPI.lua_pcall(L, 7, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Six arguments: five objects followed by a Vector3 pushed with its dedicated method.
        /// </summary>
        public void __Gen_Delegate_Imp593(Object p0,Object p1,Object p2,Object p3,Object p4,UnityEngine.Vector3 p5)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            translator.PushAny(L, p3);
            translator.PushAny(L, p4);
            translator.PushUnityEngineVector3(L, p5);
            var __gen_error = LuaAPI.lua_pcall(L, 6, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Returns SkillData converted by GetObject from the result of a two-object call.
        /// </summary>
        public SkillData __Gen_Delegate_Imp594(Object p0,Object p1)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            SkillData __gen_ret = (SkillData)translator.GetObject(L, oldTop + 1, typeof(SkillData));
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns a List of SkillLevelModel; GetObject is asked for that exact generic list type,
        /// and the cast must name the same type.
        /// </summary>
        public System.Collections.Generic.List<SkillLevelModel> __Gen_Delegate_Imp595(Object p0,Object p1,Object p2)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            System.Collections.Generic.List<SkillLevelModel> __gen_ret = (System.Collections.Generic.List<SkillLevelModel>)translator.GetObject(L, oldTop + 1, typeof(System.Collections.Generic.List<SkillLevelModel>));
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Passes an object, a PassiveTriggerType through the typed Push overload, and a float.
        /// </summary>
        public void __Gen_Delegate_Imp596(Object p0,PassiveTriggerType p1,float p2)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.Push(L, p1);
            LuaAPI.lua_pushnumber(L, p2);
            var __gen_error = LuaAPI.lua_pcall(L, 3, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Spreads the array as separate Lua arguments after p0 instead of passing it as one value.
        /// </summary>
        public Boolean __Gen_Delegate_Imp597(Object p0,Object[] p1)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
// A null array adds no arguments, so the call then receives only p0.
if (p1 != null) {
            // Elements are pushed in array order, each converted by its runtime type through
            // PushAny.
            for (int __gen_i = 0; __gen_i < p1.Length; ++__gen_i) {
                translator.PushAny(L, p1[__gen_i]);
            }
}
            // The argument count matches what was pushed, p0 plus the array length: an array of 3
            // gives nargs 4, and a null or empty array gives 1.
            var __gen_error = LuaAPI.lua_pcall(L, 1 + (p1 == null? 0 : p1.Length), 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            // As with the fixed-arity Boolean methods, lua_toboolean treats only nil and false as
            // false.
            bool __gen_ret = LuaAPI.lua_toboolean(L, oldTop + 1);
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Returns a Boolean for an object, an int and a boolean.
        /// </summary>
        public Boolean __Gen_Delegate_Imp598(Object p0,int p1,Boolean p2)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            LuaAPI.xlua_pushinteger(L, p1);
            LuaAPI.lua_pushboolean(L, p2);
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            bool __gen_ret = LuaAPI.lua_toboolean(L, oldTop + 1);
            LuaAPI.lua_settop(L, oldTop - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Six arguments with the boolean fourth: three objects, a boolean, then two objects.
        /// </summary>
        public void __Gen_Delegate_Imp599(Object p0,Object p1,Object p2,Boolean p3,Object p4,Object p5)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            LuaAPI.lua_pushboolean(L, p3);
            translator.PushAny(L, p4);
            translator.PushAny(L, p5);
            var __gen_error = LuaAPI.lua_pcall(L, 6, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Seven arguments with the boolean fifth: four objects, a boolean, then two objects.
        /// </summary>
        public void __Gen_Delegate_Imp600(Object p0,Object p1,Object p2,Object p3,Boolean p4,Object p5,Object p6)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            translator.PushAny(L, p3);
            LuaAPI.lua_pushboolean(L, p4);
            translator.PushAny(L, p5);
            translator.PushAny(L, p6);
            var __gen_error = LuaAPI.lua_pcall(L, 7, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Five arguments with a boolean in third place, between two pairs of objects.
        /// </summary>
        public void __Gen_Delegate_Imp601(Object p0,Object p1,Boolean p2,Object p3,Object p4)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            LuaAPI.lua_pushboolean(L, p2);
            translator.PushAny(L, p3);
            translator.PushAny(L, p4);
            var __gen_error = LuaAPI.lua_pcall(L, 5, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Five arguments: two objects, a boolean, an int and an object.
        /// </summary>
        public void __Gen_Delegate_Imp602(Object p0,Object p1,Boolean p2,int p3,Object p4)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            LuaAPI.lua_pushboolean(L, p2);
            LuaAPI.xlua_pushinteger(L, p3);
            translator.PushAny(L, p4);
            var __gen_error = LuaAPI.lua_pcall(L, 5, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Like the previous method but with the last two parameters swapped, so the int is pushed
        /// last.
        /// </summary>
        public void __Gen_Delegate_Imp603(Object p0,Object p1,Boolean p2,Object p3,int p4)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            LuaAPI.lua_pushboolean(L, p2);
            translator.PushAny(L, p3);
            LuaAPI.xlua_pushinteger(L, p4);
            var __gen_error = LuaAPI.lua_pcall(L, 5, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Six arguments: four objects, a boolean and a final object.
        /// </summary>
        public void __Gen_Delegate_Imp604(Object p0,Object p1,Object p2,Object p3,Boolean p4,Object p5)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            translator.PushAny(L, p3);
            LuaAPI.lua_pushboolean(L, p4);
            translator.PushAny(L, p5);
            var __gen_error = LuaAPI.lua_pcall(L, 6, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

        /// <summary>
        /// Seven arguments with booleans in fourth and seventh places; the nargs of 7 must change
        /// with any change to this parameter list.
        /// </summary>
        public void __Gen_Delegate_Imp605(Object p0,Object p1,Object p2,Boolean p3,Object p4,Object p5,Boolean p6)
        {
            var L = luaEnv.rawL;
            var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, p0);
            translator.PushAny(L, p1);
            translator.PushAny(L, p2);
            LuaAPI.lua_pushboolean(L, p3);
            translator.PushAny(L, p4);
            translator.PushAny(L, p5);
            LuaAPI.lua_pushboolean(L, p6);
            // nresults 0 drops any values the Lua function returns before the stack is reset.
            var __gen_error = LuaAPI.lua_pcall(L, 7, 0, oldTop);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            LuaAPI.lua_settop(L, oldTop - 1);
        }

    }
}
