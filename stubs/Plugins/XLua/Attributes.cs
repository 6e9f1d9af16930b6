// Stand-in for xLua's configuration attributes and its AOT callback marker (read by xLua's code generator only).
using System;

namespace XLua
{
    public class CSharpCallLuaAttribute : Attribute { }

    public class LuaCallCSharpAttribute : Attribute
    {
        public GenFlag Flag { get; private set; }
        public LuaCallCSharpAttribute(GenFlag flag = GenFlag.No) { Flag = flag; }
    }

    public class GCOptimizeAttribute : Attribute
    {
        public OptimizeFlag Flag { get; private set; }
        public GCOptimizeAttribute(OptimizeFlag flag = OptimizeFlag.Default) { Flag = flag; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}
