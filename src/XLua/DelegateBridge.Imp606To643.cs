#if USE_UNI_LUA
using LuaAPI = UniLua.Lua;
using RealStatePtr = UniLua.ILuaState;
using LuaCSFunction = UniLua.CSharpFunctionDelegate;
#else
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
#endif

using System;
using System.Collections.Generic;


namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        public void __Gen_Delegate_Imp606(object _p0, object[] _p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            if (_p1 != null)
            {
                for (int __gen_i = 0; __gen_i < _p1.Length; __gen_i++)
                {
                    translator_.PushAny(L, _p1[__gen_i]);
                }
            }
            var __gen_error = LuaAPI.lua_pcall(L, _p1 == null ? 1 : 1 + _p1.Length, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        public void __Gen_Delegate_Imp607(object _p0, object _p1, int _p2, object _p3, bool _p4, bool _p5)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.PushAny(L, _p1);
            LuaAPI.xlua_pushinteger(L, _p2);
            translator_.PushAny(L, _p3);
            LuaAPI.lua_pushboolean(L, _p4);
            LuaAPI.lua_pushboolean(L, _p5);
            var __gen_error = LuaAPI.lua_pcall(L, 6, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        public AI __Gen_Delegate_Imp608(object _p0, int _p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            LuaAPI.xlua_pushinteger(L, _p1);
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            AI __gen_ret = (AI)translator_.GetObject(L, errFunc + 1, typeof(AI));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        public SkillData __Gen_Delegate_Imp609(object _p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SkillData __gen_ret = (SkillData)translator_.GetObject(L, errFunc + 1, typeof(SkillData));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public float __Gen_Delegate_Imp610(object _p0, int _p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            LuaAPI.xlua_pushinteger(L, _p1);
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            float __gen_ret = (float)LuaAPI.lua_tonumber(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public BeHittedType __Gen_Delegate_Imp611(object _p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            BeHittedType __gen_ret;
            translator_.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        public void __Gen_Delegate_Imp612(object _p0, object _p1, AnimationHitType _p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.PushAny(L, _p1);
            translator_.Push(L, _p2);
            var __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        public void __Gen_Delegate_Imp613(object _p0, AnimationHitType _p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.Push(L, _p1);
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        public void __Gen_Delegate_Imp614(object _p0, object _p1, object _p2, AnimationHitType _p3)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.PushAny(L, _p1);
            translator_.PushAny(L, _p2);
            translator_.Push(L, _p3);
            var __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        public ProjectileData __Gen_Delegate_Imp615(object _p0, int _p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            LuaAPI.xlua_pushinteger(L, _p1);
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            ProjectileData __gen_ret = (ProjectileData)translator_.GetObject(L, errFunc + 1, typeof(ProjectileData));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public SkillData __Gen_Delegate_Imp616(object _p0, int _p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            LuaAPI.xlua_pushinteger(L, _p1);
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SkillData __gen_ret = (SkillData)translator_.GetObject(L, errFunc + 1, typeof(SkillData));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public AnimationController __Gen_Delegate_Imp617(object _p0, int _p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            LuaAPI.xlua_pushinteger(L, _p1);
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            AnimationController __gen_ret = (AnimationController)translator_.GetObject(L, errFunc + 1, typeof(AnimationController));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        public void __Gen_Delegate_Imp618(object _p0, UnityEngine.Vector3 _p1, object _p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.PushUnityEngineVector3(L, _p1);
            translator_.PushAny(L, _p2);
            var __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        public double __Gen_Delegate_Imp619(object _p0, UnityEngine.Vector3 _p1, UnityEngine.Vector3 _p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.PushUnityEngineVector3(L, _p1);
            translator_.PushUnityEngineVector3(L, _p2);
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            double __gen_ret = LuaAPI.lua_tonumber(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public ShakeCamera1 __Gen_Delegate_Imp620(float _p0, float _p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushnumber(L, _p0);
            LuaAPI.lua_pushnumber(L, _p1);
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            ShakeCamera1 __gen_ret = (ShakeCamera1)translator_.GetObject(L, errFunc + 1, typeof(ShakeCamera1));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public UnityEngine.GameObject[] __Gen_Delegate_Imp621(object _p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.GameObject[] __gen_ret = (UnityEngine.GameObject[])translator_.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject[]));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public AI[] __Gen_Delegate_Imp622(object _p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            AI[] __gen_ret = (AI[])translator_.GetObject(L, errFunc + 1, typeof(AI[]));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public AI __Gen_Delegate_Imp623(object _p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            AI __gen_ret = (AI)translator_.GetObject(L, errFunc + 1, typeof(AI));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public bool __Gen_Delegate_Imp624(object _p0, object _p1, ActionBuffType _p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.PushAny(L, _p1);
            translator_.Push(L, _p2);
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        public void __Gen_Delegate_Imp625(object _p0, float _p1, int _p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            LuaAPI.lua_pushnumber(L, _p1);
            LuaAPI.xlua_pushinteger(L, _p2);
            var __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        public System.Collections.IEnumerator __Gen_Delegate_Imp626(object _p0, float _p1, int _p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            LuaAPI.lua_pushnumber(L, _p1);
            LuaAPI.xlua_pushinteger(L, _p2);
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator_.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        public void __Gen_Delegate_Imp627(object _p0, object _p1, float _p2, int _p3)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.PushAny(L, _p1);
            LuaAPI.lua_pushnumber(L, _p2);
            LuaAPI.xlua_pushinteger(L, _p3);
            var __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        public System.Collections.IEnumerator __Gen_Delegate_Imp628(object _p0, float _p1, object _p2, float _p3, int _p4)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            LuaAPI.lua_pushnumber(L, _p1);
            translator_.PushAny(L, _p2);
            LuaAPI.lua_pushnumber(L, _p3);
            LuaAPI.xlua_pushinteger(L, _p4);
            
            var __gen_error = LuaAPI.lua_pcall(L, 5, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator_.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public bool __Gen_Delegate_Imp629(object _p0, object _p1, int _p2, object _p3)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.PushAny(L, _p1);
            LuaAPI.xlua_pushinteger(L, _p2);
            translator_.PushAny(L, _p3);
            
            var __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public UnityEngine.Vector3 __Gen_Delegate_Imp630(object _p0, object _p1, UnityEngine.Vector3 _p2, object _p3, GameType _p4, DropObjectType _p5)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.PushAny(L, _p1);
            translator_.PushUnityEngineVector3(L, _p2);
            translator_.PushAny(L, _p3);
            translator_.Push(L, _p4);
            translator_.Push(L, _p5);
            
            var __gen_error = LuaAPI.lua_pcall(L, 6, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector3 __gen_ret;
            translator_.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        public System.Collections.Generic.List<AI> __Gen_Delegate_Imp631(object _p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.Generic.List<AI> __gen_ret = (System.Collections.Generic.List<AI>)translator_.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<AI>));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        public System.Collections.Generic.List<AI> __Gen_Delegate_Imp632(object _p0, object _p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.PushAny(L, _p1);
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.Generic.List<AI> __gen_ret = (System.Collections.Generic.List<AI>)translator_.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<AI>));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public UnityEngine.GameObject[] __Gen_Delegate_Imp633(object _p0, object _p1, bool _p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.PushAny(L, _p1);
            LuaAPI.lua_pushboolean(L, _p2);
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.GameObject[] __gen_ret = (UnityEngine.GameObject[])translator_.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject[]));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public AI[] __Gen_Delegate_Imp634(object _p0, object _p1, bool _p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.PushAny(L, _p1);
            LuaAPI.lua_pushboolean(L, _p2);
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            AI[] __gen_ret = (AI[])translator_.GetObject(L, errFunc + 1, typeof(AI[]));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public UnityEngine.Transform __Gen_Delegate_Imp635(object _p0, object _p1, object _p2, int _p3)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.PushAny(L, _p1);
            translator_.PushAny(L, _p2);
            LuaAPI.xlua_pushinteger(L, _p3);
            
            var __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Transform __gen_ret = (UnityEngine.Transform)translator_.GetObject(L, errFunc + 1, typeof(UnityEngine.Transform));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public System.Collections.IEnumerator __Gen_Delegate_Imp636(object _p0, bool _p1, float _p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            LuaAPI.lua_pushboolean(L, _p1);
            LuaAPI.lua_pushnumber(L, _p2);
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator_.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public System.Collections.IEnumerator __Gen_Delegate_Imp637(object _p0, bool _p1, float _p2, GameType _p3)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            LuaAPI.lua_pushboolean(L, _p1);
            LuaAPI.lua_pushnumber(L, _p2);
            translator_.Push(L, _p3);
            
            var __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator_.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public UnityEngine.Vector2 __Gen_Delegate_Imp638(object _p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector2 __gen_ret;
            translator_.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        public void __Gen_Delegate_Imp639(object _p0, UnityEngine.Rect _p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.Push(L, _p1);
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        public int __Gen_Delegate_Imp640(object _p0, bool _p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            LuaAPI.lua_pushboolean(L, _p1);
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        public SummonSkillData __Gen_Delegate_Imp641(object _p0, int _p1, bool _p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            LuaAPI.xlua_pushinteger(L, _p1);
            LuaAPI.lua_pushboolean(L, _p2);
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SummonSkillData __gen_ret = (SummonSkillData)translator_.GetObject(L, errFunc + 1, typeof(SummonSkillData));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        public void __Gen_Delegate_Imp642(object _p0, int _p1, bool _p2, int _p3)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            LuaAPI.xlua_pushinteger(L, _p1);
            LuaAPI.lua_pushboolean(L, _p2);
            LuaAPI.xlua_pushinteger(L, _p3);
            var __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        public UnityEngine.GameObject __Gen_Delegate_Imp643(object _p0, object _p1, object _p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, _p0);
            translator_.PushAny(L, _p1);
            translator_.PushAny(L, _p2);
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator_.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
    }
}
