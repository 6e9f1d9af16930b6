/*
 * Each method calls one Lua function, the one kept in the registry under luaReference, as if it
 * were a typed C# delegate. Every method runs the same steps. It pushes the error handler stored
 * under errorFuncRef, then the function, then the arguments from left to right. It runs lua_pcall
 * and, on a nonzero status, passes the error to luaEnv.ThrowExceptionFromError; otherwise it
 * converts the single result, if there is one, to the declared return type. Before returning, each
 * method sets the stack top back to errFunc - 1, so the Lua stack has the same height it had on
 * entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace XLua
{
public partial class DelegateBridge : DelegateBridgeBase
{
/// <summary>
/// Worked stack layout: with 2 values already on the stack, the handler lands at index 3, so
/// errFunc is 3. The function goes to 4 and the four arguments to 5 through 8. lua_pcall pops the
/// function and its arguments and leaves its one requested result at 4, which is errFunc + 1.
/// lua_settop(L, 2) then removes the handler and that result.
/// </summary>
public System.String __Gen_Delegate_Imp644(System.Object p0, System.Object p1, System.Object p2, StarPropertyName p3)
{
    IntPtr L = luaEnv.rawL;
    // errFunc is the stack index of the handler. lua_pcall needs it, and every later index is
    // computed from it: the result at errFunc + 1 and the reset height at errFunc - 1.
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    // The function must sit directly below the arguments, because lua_pcall calls the value found
    // nargs slots under the top.
    LuaDLL.Lua.lua_getref(L, luaReference);
    // PushAny takes object, so the Lua form of each of these values is chosen from its runtime
    // type. The typed Push overload below is used for the StarPropertyName value instead.
    translator.PushAny(L, p0);
    translator.PushAny(L, p1);
    translator.PushAny(L, p2);
    translator.Push(L, p3);
    
    // The 4 must match the number of values pushed after the function. A smaller count would make
    // Lua call one of the arguments as the function, and the 1 fixes exactly one result slot even
    // if Lua returns more or none.
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
    // A nonzero status means the call raised an error. errFunc - 1, the stack height before this
    // method pushed anything, is handed on for the error handling.
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // lua_tostring returns a Lua string as is, turns a number into its text and yields null for
    // other values such as nil, so callers can receive null.
    System.String __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
    // The result has to be read before this reset, because once the top drops to errFunc - 1 the
    // slot at errFunc + 1 is no longer part of the stack.
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Calls with three arguments and asks for no result, so it only restores the stack after a
/// successful call.
/// </summary>
public void __Gen_Delegate_Imp645(System.Object p0, LobbyAudioType p1, System.Boolean p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.Push(L, p1);
    // The bool goes directly through the raw API as a Lua boolean, without going through the
    // translator.
    LuaDLL.Lua.lua_pushboolean(L, p2);
    
    // 3 arguments and 0 results: nothing is left at errFunc + 1 on success.
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 0, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
}

/// <summary>
/// Same string-returning shape as __Gen_Delegate_Imp644, with three arguments; the last one goes
/// through the typed Push overload.
/// </summary>
public System.String __Gen_Delegate_Imp646(System.Object p0, System.Object p1, GameOverConditionsPropertyName p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.PushAny(L, p1);
    translator.Push(L, p2);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // As above, a nil or non-string, non-number result comes back as null.
    System.String __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Takes no arguments. The function alone sits above the handler when lua_pcall is told 0
/// arguments.
/// </summary>
public AnimationSignalUtil __Gen_Delegate_Imp647()
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // GetObject reads the single result at errFunc + 1 using the requested type, and the cast
    // gives it the declared return type.
    AnimationSignalUtil __gen_ret = (AnimationSignalUtil)translator.GetObject(L, errFunc + 1, typeof(AnimationSignalUtil));
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Three object arguments pushed by runtime type; the one result is read back as a Transform.
/// </summary>
public UnityEngine.Transform __Gen_Delegate_Imp648(System.Object p0, System.Object p1, System.Object p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.PushAny(L, p1);
    translator.PushAny(L, p2);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // The result is converted while it is still on the stack, before the settop below drops it.
    UnityEngine.Transform __gen_ret = (UnityEngine.Transform)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Transform));
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Two arguments and no result. The second is a nested struct value.
/// </summary>
public void __Gen_Delegate_Imp649(System.Object p0, EffectController.sEffectPair p1)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    // The struct goes through the typed Push overload, not PushAny, so its Lua form is chosen from
    // its declared type.
    translator.Push(L, p1);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
}

/// <summary>
/// Four arguments and no result. The second argument is pushed with the typed overload; the others
/// are pushed by runtime type.
/// </summary>
public void __Gen_Delegate_Imp650(System.Object p0, NGainBuffType p1, System.Object p2, System.Object p3)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.Push(L, p1);
    translator.PushAny(L, p2);
    translator.PushAny(L, p3);
    
    // 4 arguments: p0, p1, p2, p3, in the order they were pushed.
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
}

/// <summary>
/// The three-argument form of the preceding method: the same first two arguments, then one object,
/// and no result.
/// </summary>
public void __Gen_Delegate_Imp651(System.Object p0, NGainBuffType p1, System.Object p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.Push(L, p1);
    translator.PushAny(L, p2);
    
    // The count drops to 3 to match the three pushes above.
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 0, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
}

/// <summary>
/// The two-argument form: an object, then the typed value, and no result.
/// </summary>
public void __Gen_Delegate_Imp652(System.Object p0, NGainBuffType p1)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.Push(L, p1);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
}

/// <summary>
/// Same two arguments as __Gen_Delegate_Imp652, but asks Lua for one numeric result.
/// </summary>
public System.Single __Gen_Delegate_Imp653(System.Object p0, NGainBuffType p1)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.Push(L, p1);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // lua_tonumber returns a double, 0 when the result is neither a number nor a numeric string,
    // and the cast narrows it to float. For example, 0.1 from Lua comes back as the nearest float,
    // 0.1f.
    System.Single __gen_ret = (System.Single)LuaDLL.Lua.lua_tonumber(L, errFunc + 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Three object arguments; the one result is converted to State through the translator.
/// </summary>
public State __Gen_Delegate_Imp654(System.Object p0, System.Object p1, System.Object p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.PushAny(L, p1);
    translator.PushAny(L, p2);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // The requested type tells GetObject which conversion to apply to the Lua value at errFunc +
    // 1.
    State __gen_ret = (State)translator.GetObject(L, errFunc + 1, typeof(State));
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Four arguments in mixed forms; the result is read with Lua truth rules.
/// </summary>
public System.Boolean __Gen_Delegate_Imp655(System.Object p0, System.Object p1, System.Boolean p2, SkillDamageTypes p3)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.PushAny(L, p1);
    // The bool uses the raw boolean push; the typed value after it uses the translator.
    LuaDLL.Lua.lua_pushboolean(L, p2);
    translator.Push(L, p3);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // lua_toboolean gives false only for nil and false, so a Lua result of 0 or an empty string
    // comes back as true.
    System.Boolean __gen_ret = LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Six arguments and no result. Three Color values are pushed through the dedicated Color pusher.
/// </summary>
public void __Gen_Delegate_Imp656(System.Object p0, System.Object p1, UnityEngine.Color p2, UnityEngine.Color p3, UnityEngine.Color p4, System.Single p5)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.PushAny(L, p1);
    // The dedicated Color pusher is used for each Color parameter, so these values skip the
    // generic object path.
    translator.PushUnityEngineColor(L, p2);
    translator.PushUnityEngineColor(L, p3);
    translator.PushUnityEngineColor(L, p4);
    // The float goes in as a plain Lua number.
    LuaDLL.Lua.lua_pushnumber(L, p5);
    
    // 6 arguments: two objects, three colors and one number.
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 6, 0, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
}

/// <summary>
/// Four arguments, and the one result is converted to an IEnumerator.
/// </summary>
public System.Collections.IEnumerator __Gen_Delegate_Imp657(System.Object p0, System.Object p1, System.Object p2, System.Boolean p3)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.PushAny(L, p1);
    translator.PushAny(L, p2);
    LuaDLL.Lua.lua_pushboolean(L, p3);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // The Lua value is converted to the IEnumerator interface type before the stack is reset.
    System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Object, float and object arguments, with a boolean result.
/// </summary>
public System.Boolean __Gen_Delegate_Imp658(System.Object p0, System.Single p1, System.Object p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    // The float is pushed with lua_pushnumber, which widens it to a Lua number.
    LuaDLL.Lua.lua_pushnumber(L, p1);
    translator.PushAny(L, p2);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // Lua truth rules apply: any value other than nil or false yields true.
    System.Boolean __gen_ret = LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Object, float and bool arguments; no result is requested.
/// </summary>
public void __Gen_Delegate_Imp659(System.Object p0, System.Single p1, System.Boolean p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    LuaDLL.Lua.lua_pushnumber(L, p1);
    LuaDLL.Lua.lua_pushboolean(L, p2);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 0, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
}

/// <summary>
/// Two objects and an int; the result is converted to a GameObject.
/// </summary>
public UnityEngine.GameObject __Gen_Delegate_Imp660(System.Object p0, System.Object p1, System.Int32 p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.PushAny(L, p1);
    // The Int32 is pushed with xlua_pushinteger, not with the lua_pushnumber call used for floats.
    LuaDLL.Lua.xlua_pushinteger(L, p2);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Three object arguments; the one result is converted to an array of AI.
/// </summary>
public AI[] __Gen_Delegate_Imp661(System.Object p0, System.Object p1, System.Object p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.PushAny(L, p1);
    translator.PushAny(L, p2);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // The array type itself is passed to GetObject, so the conversion targets AI[] as a whole.
    AI[] __gen_ret = (AI[])translator.GetObject(L, errFunc + 1, typeof(AI[]));
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Object, float and object arguments, with a GameObject result.
/// </summary>
public UnityEngine.GameObject __Gen_Delegate_Imp662(System.Object p0, System.Single p1, System.Object p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    LuaDLL.Lua.lua_pushnumber(L, p1);
    translator.PushAny(L, p2);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Six arguments and no result. Each one uses the push that matches its declared type.
/// </summary>
public void __Gen_Delegate_Imp663(System.Object p0, System.Int32 p1, System.Single p2, System.Single p3, System.Single p4, System.Object p5)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    // The int goes through the integer push and the three floats through lua_pushnumber, in
    // parameter order.
    LuaDLL.Lua.xlua_pushinteger(L, p1);
    LuaDLL.Lua.lua_pushnumber(L, p2);
    LuaDLL.Lua.lua_pushnumber(L, p3);
    LuaDLL.Lua.lua_pushnumber(L, p4);
    translator.PushAny(L, p5);
    
    // 6 must match the six pushes above, from p0 through p5.
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 6, 0, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
}

/// <summary>
/// An object and a typed value; the result is read with Lua truth rules.
/// </summary>
public System.Boolean __Gen_Delegate_Imp664(System.Object p0, ImmunityBuffType p1)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.Push(L, p1);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // Only nil and false from Lua give false here.
    System.Boolean __gen_ret = LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Four arguments and no result: object, int, object, then the typed value.
/// </summary>
public void __Gen_Delegate_Imp665(System.Object p0, System.Int32 p1, System.Object p2, SkillDamageTypes p3)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    LuaDLL.Lua.xlua_pushinteger(L, p1);
    translator.PushAny(L, p2);
    // The last argument uses the typed Push overload, as in __Gen_Delegate_Imp655.
    translator.Push(L, p3);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
}

/// <summary>
/// Six arguments and no result, mixing integer, boolean, object and typed pushes.
/// </summary>
public void __Gen_Delegate_Imp666(System.Object p0, System.Int32 p1, System.Int32 p2, System.Boolean p3, System.Object p4, SkillDamageTypes p5)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    LuaDLL.Lua.xlua_pushinteger(L, p1);
    LuaDLL.Lua.xlua_pushinteger(L, p2);
    LuaDLL.Lua.lua_pushboolean(L, p3);
    translator.PushAny(L, p4);
    translator.Push(L, p5);
    
    // 6 arguments: p0 through p5 in push order.
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 6, 0, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
}

/// <summary>
/// An object and two floats; no result is requested.
/// </summary>
public void __Gen_Delegate_Imp667(System.Object p0, System.Single p1, System.Single p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    LuaDLL.Lua.lua_pushnumber(L, p1);
    LuaDLL.Lua.lua_pushnumber(L, p2);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 0, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
}

/// <summary>
/// Same arguments as __Gen_Delegate_Imp667, but one result is requested and converted to an
/// IEnumerator.
/// </summary>
public System.Collections.IEnumerator __Gen_Delegate_Imp668(System.Object p0, System.Single p1, System.Single p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    LuaDLL.Lua.lua_pushnumber(L, p1);
    LuaDLL.Lua.lua_pushnumber(L, p2);
    
    // Unlike __Gen_Delegate_Imp667, this call asks for 1 result, so errFunc + 1 holds a value to
    // read.
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Takes no arguments; the one result is converted to CharacterDataManager.
/// </summary>
public CharacterDataManager __Gen_Delegate_Imp669()
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    
    // 0 arguments, 1 result: the result replaces the function at errFunc + 1.
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    CharacterDataManager __gen_ret = (CharacterDataManager)translator.GetObject(L, errFunc + 1, typeof(CharacterDataManager));
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Two objects and a typed value; no result is requested.
/// </summary>
public void __Gen_Delegate_Imp670(System.Object p0, System.Object p1, AttackType p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.PushAny(L, p0);
    translator.PushAny(L, p1);
    translator.Push(L, p2);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 0, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
}

/// <summary>
/// Int, Vector3 and Quaternion arguments; the result is converted to a GameObject.
/// </summary>
public UnityEngine.GameObject __Gen_Delegate_Imp671(System.Int32 p0, UnityEngine.Vector3 p1, UnityEngine.Quaternion p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    LuaDLL.Lua.xlua_pushinteger(L, p0);
    // The Vector3 and Quaternion each use their dedicated translator pusher.
    translator.PushUnityEngineVector3(L, p1);
    translator.PushUnityEngineQuaternion(L, p2);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// One int argument; the result is converted to a GameObject.
/// </summary>
public UnityEngine.GameObject __Gen_Delegate_Imp672(System.Int32 p0)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    LuaDLL.Lua.xlua_pushinteger(L, p0);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// One int in, one string out. No translator is fetched because only raw API calls are used.
/// </summary>
public System.String __Gen_Delegate_Imp673(System.Int32 p0)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    LuaDLL.Lua.lua_getref(L, luaReference);
    LuaDLL.Lua.xlua_pushinteger(L, p0);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // A nil result, or any result that is neither a string nor a number, comes back as null.
    System.String __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// One int argument; the result is filled as an AttackType through the translator.
/// </summary>
public AttackType __Gen_Delegate_Imp674(System.Int32 p0)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    LuaDLL.Lua.xlua_pushinteger(L, p0);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    AttackType __gen_ret;
    // The out overload of Get writes the converted result directly into __gen_ret; GetObject and a
    // cast are not used.
    translator.Get(L, errFunc + 1, out __gen_ret);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// An int and a typed value; the float result is read the same way as in __Gen_Delegate_Imp653.
/// </summary>
public System.Single __Gen_Delegate_Imp675(System.Int32 p0, CharacterType p1)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    LuaDLL.Lua.xlua_pushinteger(L, p0);
    translator.Push(L, p1);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // The Lua number is narrowed to float, and a non-numeric result gives 0.
    System.Single __gen_ret = (System.Single)LuaDLL.Lua.lua_tonumber(L, errFunc + 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Two ints and a typed value; the result is read as a string.
/// </summary>
public System.String __Gen_Delegate_Imp676(System.Int32 p0, System.Int32 p1, AttackType p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    LuaDLL.Lua.xlua_pushinteger(L, p0);
    LuaDLL.Lua.xlua_pushinteger(L, p1);
    translator.Push(L, p2);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // Same rule as above: a nil or non-string result yields null.
    System.String __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// One int in, one bool out, using only raw API calls, so no translator is fetched.
/// </summary>
public System.Boolean __Gen_Delegate_Imp677(System.Int32 p0)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    LuaDLL.Lua.lua_getref(L, luaReference);
    LuaDLL.Lua.xlua_pushinteger(L, p0);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // Lua truth rules apply: a result of 0 reads as true.
    System.Boolean __gen_ret = LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// A single typed argument; the result is converted to a List of Int32.
/// </summary>
public System.Collections.Generic.List<System.Int32> __Gen_Delegate_Imp678(CharacterTheme p0)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    translator.Push(L, p0);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    // GetObject targets the closed generic type List<Int32>.
    System.Collections.Generic.List<System.Int32> __gen_ret = (System.Collections.Generic.List<System.Int32>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<System.Int32>));
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// One int in; the typed result is filled through the out overload of Get.
/// </summary>
public CharacterTheme __Gen_Delegate_Imp679(System.Int32 p0)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    LuaDLL.Lua.xlua_pushinteger(L, p0);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    CharacterTheme __gen_ret;
    // Same out-parameter read as __Gen_Delegate_Imp674, here for the CharacterTheme type.
    translator.Get(L, errFunc + 1, out __gen_ret);
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// One int in, with a List of Int32 as the result.
/// </summary>
public System.Collections.Generic.List<System.Int32> __Gen_Delegate_Imp680(System.Int32 p0)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    LuaDLL.Lua.xlua_pushinteger(L, p0);
    
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    System.Collections.Generic.List<System.Int32> __gen_ret = (System.Collections.Generic.List<System.Int32>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<System.Int32>));
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

/// <summary>
/// Three ints in, pushed in parameter order, with a List of Int32 as the result.
/// </summary>
public System.Collections.Generic.List<System.Int32> __Gen_Delegate_Imp681(System.Int32 p0, System.Int32 p1, System.Int32 p2)
{
    IntPtr L = luaEnv.rawL;
    int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
    ObjectTranslator translator = luaEnv.translator;
    LuaDLL.Lua.lua_getref(L, luaReference);
    LuaDLL.Lua.xlua_pushinteger(L, p0);
    LuaDLL.Lua.xlua_pushinteger(L, p1);
    LuaDLL.Lua.xlua_pushinteger(L, p2);
    
    // 3 must match the three integer pushes above.
    int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
    if (__gen_error != 0)
        luaEnv.ThrowExceptionFromError(errFunc - 1);
    
    System.Collections.Generic.List<System.Int32> __gen_ret = (System.Collections.Generic.List<System.Int32>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<System.Int32>));
    // Restores the stack height this method found on entry, as every method here does.
    LuaDLL.Lua.lua_settop(L, errFunc - 1);
    return __gen_ret;
}

}

}
