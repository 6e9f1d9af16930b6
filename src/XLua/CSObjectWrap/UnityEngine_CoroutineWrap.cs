/*
 * Exposes the Helloworld and MyInt classes to Lua by filling, for each, instance and class tables
 * with static callbacks that move values between the Lua stack and C# objects. Each __Register
 * must run against a Lua state before scripts use that type. It fills the instance method, getter
 * and setter tables first, then the class table and its constructor. Every callback finds the
 * ObjectTranslator for the same state, reads arguments by stack index, calls into C#, pushes any
 * result and returns how many values it pushed, turning caught C# exceptions into Lua errors that
 * carry the exception text.
 */
using System;
using UnityEngine;
using XLua;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    using LuaAPI = XLua.LuaDLL.Lua;
    /// <summary>
    /// Registration and callback set for Helloworld; it holds no state of its own, so its
    /// constructor does nothing.
    /// </summary>
    public class HelloworldWrap 
    {
        public HelloworldWrap()
        {
        }

        /// <summary>
        /// Builds the Helloworld bindings in two phases that must stay paired:
        /// BeginObjectRegister/EndObjectRegister for what instances see, then
        /// BeginClassRegister/EndClassRegister for what the class table offers. Between each pair
        /// the tables being filled sit at fixed negative stack indices, so every registration must
        /// come before its matching End call.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            System.Int32 err_func = -1;
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The counts 0, 3, 3, 2 match what follows: no metamethods, three methods, three
            // getters and two setters. Keep them in step when adding or removing registrations.
            Utils.BeginObjectRegister(typeof(Helloworld), L, translator, 0, 3, 3, 2, err_func);
            // Index -3 is the instance method table, -2 the getter table and -1 the setter table,
            // so PP, which has a getter but no setter entry, can only be read from Lua.
            Utils.RegisterFunc(L, -3, "TestMd", _m_TestMd);
            			
            Utils.RegisterFunc(L, -3, "Foo", _m_Foo);
            Utils.RegisterFunc(L, -3, "CallCC", _m_CallCC);
            			
			
            Utils.RegisterFunc(L, -2, "PP", _g_get_PP);
            Utils.RegisterFunc(L, -2, "act", _g_get_act);
            Utils.RegisterFunc(L, -2, "md", _g_get_md);
            
            Utils.RegisterFunc(L, -1, "act", _s_set_act);
            Utils.RegisterFunc(L, -1, "md", _s_set_md);
            
            Utils.EndObjectRegister(typeof(Helloworld), L, translator, null, null,
                null, null, null);

            // __CreateInstance becomes the class constructor. The counts 3, 2, 2 match the three
            // class-table entries (ToMyType, a and UnderlyingSystemType) and the two static
            // getters and two static setters below.
            Utils.BeginClassRegister(typeof(Helloworld), L, __CreateInstance, 3, 2, 2);
			Utils.RegisterFunc(L, -4, "ToMyType", _m_ToMyType_xlua_st_);
			
			// Index -4 is the class table itself, so a is a plain constant holding the string, and
			// UnderlyingSystemType gives Lua code the C# Type object.
			Utils.RegisterObject(L, translator, -4, "a", "test");
			Utils.RegisterObject(L, translator, -4, "UnderlyingSystemType", typeof(Helloworld));
			
			
			// Static properties use the same -2 getter and -1 setter slots as instance properties,
			// but their callbacks take no receiver argument.
			Utils.RegisterFunc(L, -2, "CCC", _g_get_CCC);
			Utils.RegisterFunc(L, -2, "AAA", _g_get_AAA);
            
			Utils.RegisterFunc(L, -1, "CCC", _s_set_CCC);
			Utils.RegisterFunc(L, -1, "AAA", _s_set_AAA);
            
			Utils.EndClassRegister(typeof(Helloworld), L, translator);
        }

        
        /// <summary>
        /// Runs when Lua calls the class table; index 1 holds the class table itself, so a stack
        /// height of 1 means no extra arguments, the only shape accepted. Any other count falls
        /// through to the argument error, which luaL_error raises as a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                if(LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    
                    Helloworld gen_ret = new Helloworld();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to Helloworld constructor!");
        }
        
        
        /// <summary>
        /// Static ToMyType binding: argument 1 is the value and argument 2 seeds the ref parameter,
        /// both read as object so any Lua value is accepted. After the call the possibly replaced
        /// ref value is pushed with PushAny, so Lua gets the updated value as the single result,
        /// not the original argument.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ToMyType_xlua_st_(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                
                {
                    object _v = translator.GetObject(L, 1, typeof(object));
                    object _ret = translator.GetObject(L, 2, typeof(object));
                    Helloworld.ToMyType( _v, ref _ret);
                    translator.PushAny(L, _ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Instance method binding: index 1 is the receiver, fetched with FastGetCSObj and cast to
        /// Helloworld, and no other arguments are read. It returns 0 because TestMd gives nothing
        /// back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_TestMd(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			Helloworld gen_to_be_invoked = (Helloworld)translator.FastGetCSObj(L, 1);
			


            try {
                
                    
                    gen_to_be_invoked.TestMd(  );
                    
                    
                    
                    return 0;
                
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as _m_TestMd, forwarding to Foo with no arguments and no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Foo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			Helloworld gen_to_be_invoked = (Helloworld)translator.FastGetCSObj(L, 1);
			


            try {
                
                    
                    gen_to_be_invoked.Foo(  );
                    
                    
                    
                    return 0;
                
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Argument 2 is converted to a LuaTable wrapper, so the C# side gets the table the script
        /// passed rather than a copy of its contents. Nothing is pushed back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallCC(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			Helloworld gen_to_be_invoked = (Helloworld)translator.FastGetCSObj(L, 1);
			


            try {
                
                    
                    
                    
                        LuaTable luaTable = (LuaTable)translator.GetObject(L, 2, typeof(LuaTable));
                        
                        gen_to_be_invoked.CallCC( luaTable );
                        
                        
                    return 0;
                
                
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Instance getters expect the object at index 1. PP is pushed as a Lua integer, so scripts
        /// see a number rather than a wrapped object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_PP(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Helloworld gen_to_be_invoked = (Helloworld)translator.FastGetCSObj(L, 1);
			    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.PP);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Static getter: there is no receiver on the stack and no translator is needed, since the
        /// string is pushed directly with lua_pushstring.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_CCC(System.IntPtr L)
        {
            try {
                
			    LuaDLL.Lua.lua_pushstring(L, Helloworld.CCC);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// AAA goes through translator.Push, which picks the Lua representation from the value's
        /// runtime type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_AAA(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    translator.Push(L, Helloworld.AAA);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// The act delegate is pushed through the translator, so Lua receives the delegate
        /// currently stored on the instance at index 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_act(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Helloworld gen_to_be_invoked = (Helloworld)translator.FastGetCSObj(L, 1);
			    translator.Push(L, gen_to_be_invoked.act);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Same pattern as _g_get_act for the md delegate field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_md(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Helloworld gen_to_be_invoked = (Helloworld)translator.FastGetCSObj(L, 1);
			    translator.Push(L, gen_to_be_invoked.md);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Static setter: the new value is at index 1 because there is no receiver, and
        /// lua_tostring converts it to a C# string before it is assigned.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_CCC(System.IntPtr L)
        {
            try {
                
			    Helloworld.CCC = LuaAPI.lua_tostring(L, 1);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// translator.Get writes straight into the static field through the out parameter,
        /// converting the Lua value at index 1 to AAA's declared type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_AAA(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
				 translator.Get(L, 1, out Helloworld.AAA);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Instance setters read the receiver at 1 and the new value at 2. GetDelegate wraps the
        /// Lua value as a System.Action, so C# code invoking act runs the script's function.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_act(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Helloworld gen_to_be_invoked = (Helloworld)translator.FastGetCSObj(L, 1);
			    gen_to_be_invoked.act = translator.GetDelegate<System.Action>(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same as _s_set_act, but the Lua value is wrapped as MyDelegate, so the script function
        /// must fit that delegate's parameters and result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_md(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Helloworld gen_to_be_invoked = (Helloworld)translator.FastGetCSObj(L, 1);
			    gen_to_be_invoked.md = translator.GetDelegate<MyDelegate>(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
    
    /// <summary>
    /// Binds MyInt, whose Lua surface is bitwise metamethods, a Value property and a one-argument
    /// constructor.
    /// </summary>
    public class MyIntWrap 
    {
        public MyIntWrap()
        {
        }

        /// <summary>
        /// Same two-phase pattern as Helloworld; the counts 6, 0, 1, 1 mean six metamethods, no
        /// methods, one getter and one setter.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            System.Int32 err_func = -1;
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Utils.BeginObjectRegister(typeof(MyInt), L, translator, 6, 0, 1, 1, err_func);
			// Index -4 is the instance metatable here, so these names act as Lua's bitwise
			// metamethods: a & b in a script calls __BandMeta with a at index 1 and b at index 2.
			Utils.RegisterFunc(L, -4, "__band", __BandMeta);
			Utils.RegisterFunc(L, -4, "__bor", __BorMeta);
			Utils.RegisterFunc(L, -4, "__bxor", __BxorMeta);
			Utils.RegisterFunc(L, -4, "__bnot", __BnotMeta);
			Utils.RegisterFunc(L, -4, "__shl", __ShlMeta);
			Utils.RegisterFunc(L, -4, "__shr", __ShrMeta);
            
			
            
			
			
            
            Utils.RegisterFunc(L, -2, "Value", _g_get_Value);
            
            Utils.RegisterFunc(L, -1, "Value", _s_set_Value);
            
            Utils.EndObjectRegister(typeof(MyInt), L, translator, null, null,
                null, null, null);

            // The class table gets only UnderlyingSystemType, matching the count 1 with no static
            // getters or setters.
            Utils.BeginClassRegister(typeof(MyInt), L, __CreateInstance, 1, 0, 0);
			
			
			
			
			Utils.RegisterObject(L, translator, -4, "UnderlyingSystemType", typeof(MyInt));
			
			
			 
			Utils.EndClassRegister(typeof(MyInt), L, translator);
        }

        
        /// <summary>
        /// Accepts exactly one argument after the class table and requires it to be a Lua number.
        /// For MyInt(5) the stack is [class, 5], the height is 2, and xlua_tointeger reads 5 for
        /// the constructor. A string or a missing argument falls through to the error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                if(LuaDLL.Lua.lua_gettop(L) == 2 && LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
                {
                    int _Value = LuaAPI.xlua_tointeger(L, 2);
                    
                    MyInt gen_ret = new MyInt(_Value);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to MyInt constructor!");
        }
        
		
		
		
		
		
        /// <summary>
        /// Both operands must be assignable to MyInt before the C# &amp; operator runs. If either
        /// is not, for example a plain number, the call ends in the argument error rather than
        /// converting it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __BandMeta(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                if (translator.Assignable<MyInt>(L, 1) && translator.Assignable<MyInt>(L, 2))
                {
                    MyInt op1 = (MyInt)translator.GetObject(L, 1, typeof(MyInt));
                    MyInt op2 = (MyInt)translator.GetObject(L, 2, typeof(MyInt));
                    translator.Push(L, op1 & op2);
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to right hand of & operator, need MyInt!");
        }
        
        /// <summary>
        /// Same checks as __BandMeta, applying the C# | operator.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __BorMeta(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                if (translator.Assignable<MyInt>(L, 1) && translator.Assignable<MyInt>(L, 2))
                {
                    MyInt op1 = (MyInt)translator.GetObject(L, 1, typeof(MyInt));
                    MyInt op2 = (MyInt)translator.GetObject(L, 2, typeof(MyInt));
                    translator.Push(L, op1 | op2);
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to right hand of | operator, need MyInt!");
        }
        
        /// <summary>
        /// Same checks as __BandMeta, applying the C# ^ operator.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __BxorMeta(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                if (translator.Assignable<MyInt>(L, 1) && translator.Assignable<MyInt>(L, 2))
                {
                    MyInt op1 = (MyInt)translator.GetObject(L, 1, typeof(MyInt));
                    MyInt op2 = (MyInt)translator.GetObject(L, 2, typeof(MyInt));
                    translator.Push(L, op1 ^ op2);
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to right hand of ^ operator, need MyInt!");
        }
        
        /// <summary>
        /// Unary ~ reads only index 1, converts it to MyInt and pushes the result of the C# ~
        /// operator.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __BnotMeta(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                {
                    MyInt op1 = (MyInt)translator.GetObject(L, 1, typeof(MyInt));
                    translator.Push(L, ~op1);
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The left operand must be a MyInt and the shift count a Lua number, read as int. For x
        /// &lt;&lt; 3 the stack is [x, 3] and op2 is 3.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __ShlMeta(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                if (translator.Assignable<MyInt>(L, 1) && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
                {
                    MyInt op1 = (MyInt)translator.GetObject(L, 1, typeof(MyInt));
                    int op2 = LuaAPI.xlua_tointeger(L, 2);
                    translator.Push(L, op1 << op2);
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to right hand of << operator, need MyInt!");
        }
        
        /// <summary>
        /// Same checks as __ShlMeta, applying the C# &gt;&gt; operator.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __ShrMeta(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                if (translator.Assignable<MyInt>(L, 1) && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
                {
                    MyInt op1 = (MyInt)translator.GetObject(L, 1, typeof(MyInt));
                    int op2 = LuaAPI.xlua_tointeger(L, 2);
                    translator.Push(L, op1 >> op2);
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to right hand of >> operator, need MyInt!");
        }
		
        
		
        
        
        
        /// <summary>
        /// Reads Value from the MyInt at index 1 and pushes it as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Value(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                MyInt gen_to_be_invoked = (MyInt)translator.FastGetCSObj(L, 1);
			    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.Value);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Assigns the integer at index 2 to Value. Update then stores the changed instance back at
        /// index 1, so the Lua-side value carries the new Value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Value(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                MyInt gen_to_be_invoked = (MyInt)translator.FastGetCSObj(L, 1);
			    gen_to_be_invoked.Value = LuaAPI.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
    
}
