/*
 * Offers two reflection and formatting helpers. RPCMapping scans a type's public methods for an
 * attribute whose ToString is "NetRPC" and indexes them by name and parameter count, returning
 * null when none qualify. ToString turns primitives, strings, lists, dictionaries and arrays into
 * compact JSON-like text on one shared StringBuilder. Each branch writes its value followed by a
 * comma, then the trailing comma is removed, so nested calls leave no separator behind and each
 * caller adds its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace WorkUtils
{
    public class Utils
    {
        
        public static Dictionary<String, Dictionary<int, MethodInfo>> RPCMapping(Type type)
        {
            Dictionary<String, Dictionary<int, MethodInfo>> rpc = null;
            // GetMethods() returns public instance and static methods, including inherited ones,
            // so private methods are never mapped.
            MethodInfo[] methods = type.GetMethods();
            string attr = "NetRPC";
            foreach (MethodInfo method in methods)
            {
                // Passing false skips attributes that would only be found by searching the
                // inheritance chain.
                object[] attributes = method.GetCustomAttributes(false);
                foreach (object o in attributes)
                {
                    // Attributes are matched by their ToString text. For an attribute that does
                    // not override it, that text is the full type name, so only an attribute class
                    // named NetRPC outside any namespace matches.
                    String name = o.ToString();
                    if (name == attr)
                    {
                        // Created lazily, so a type with no matching method yields null rather
                        // than an empty map.
                        if (rpc == null)
                        {
                            rpc = new Dictionary<string, Dictionary<int, MethodInfo>>();
                        }
                        ParameterInfo[] ps = method.GetParameters();
                        Dictionary<int, MethodInfo> methodOverloading;
                        if (rpc.ContainsKey(method.Name))
                        {
                            methodOverloading = rpc[method.Name];
                        }
                        else
                        {
                            methodOverloading = new Dictionary<int, MethodInfo>();
                            rpc.Add(method.Name, methodOverloading);
                        }
                        // Overloads are keyed by parameter count. When two share a count, the one
                        // GetMethods lists first is kept and the other is dropped.
                        if (!methodOverloading.ContainsKey(ps.Length))
                        {
                            methodOverloading.Add(ps.Length, method);
                        }
                    }
                }
            }
            return rpc;
        }
        /// <summary>
        /// Starts a fresh builder on each call, and the private overload does the work. Example: a
        /// List&lt;object&gt; holding 1 and "a" becomes [1,"a"].
        /// </summary>
        public static string ToString(object obj)
        {
            return ToString(obj, new StringBuilder()).ToString();
        }

        private static StringBuilder ToString(object obj, StringBuilder sb)
        {
            // Locking the builder serializes concurrent use of one StringBuilder. Each public call
            // has its own builder, and recursive calls re-enter the lock on the same thread.
            lock (sb)
            {
               if(
                obj is Double || obj is double ||
                obj is Single || obj is float ||
                obj is Int64 || obj is long ||
                obj is Int32 || obj is int ||
                obj is Int16 || obj is short ||
                obj is Byte || obj is byte ||
                obj is Char || obj is char ||
                obj is Boolean || obj is bool
                )
                {
                    // Numbers, chars and bools use the value's default ToString text, so
                    // floating-point output follows the current culture.
                    sb.Append(obj).Append(",");
                }
                else if (obj is String || obj is string)
                {
                    // Strings are wrapped in quotes without escaping, so embedded quotes or
                    // backslashes appear as they are.
                    sb.Append("\"").Append(obj).Append("\"").Append(",");
                }
                else if (obj is IList)
                {
                    // Each element is formatted recursively and followed by a comma. An empty list
                    // yields [] because the last character is then the bracket, not a comma.
                    IList list = (IList)obj;
                    sb.Append("[");
                    foreach (object o in list)
                    {
                        ToString(o, sb);
                        sb.Append(",");
                    }
                    // Removes the last comma, if any element was written.
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("],");
                }
                else if (obj is IDictionary)
                {
                    // Keys are formatted like values, so string keys come out quoted. Example: a
                    // dictionary mapping "hp" to 5 becomes {"hp":5}.
                    IDictionary dic = (IDictionary)obj;
                    sb.Append("{");
                    ICollection collection = dic.Keys;
                    foreach (object key in collection)
                    {
                        ToString(key, sb);
                        sb.Append(":");
                        ToString(dic[key], sb);
                        sb.Append(",");
                    }
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("},");
                }
                else if (obj is ByteBuffer)
                {
                    // A ByteBuffer is written as the list of its bytes in decimal, such as [1,2].
                    byte[] bytes = ((ByteBuffer)obj).ToArray();
                    sb.Append("[");
                    foreach (byte b in bytes)
                    {
                        ToString(b, sb);
                        sb.Append(",");
                    }
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("],");
                }
                else if (obj is double[])
                {
                    double[] doubles = (double[])obj;
                    sb.Append("[");
                    foreach (double d in doubles)
                    {
                        ToString(d, sb);
                        sb.Append(",");
                    }
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("],");
                }
                else if (obj is float[])
                {
                    float[] floats = (float[])obj;
                    sb.Append("[");
                    foreach (float f in floats)
                    {
                        ToString(f, sb);
                        sb.Append(",");
                    }
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("],");
                }
                else if (obj is long[])
                {
                    long[] longs = (long[])obj;
                    sb.Append("[");
                    foreach (long l in longs)
                    {
                        ToString(l, sb);
                        sb.Append(",");
                    }
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("],");
                }
                else if (obj is int[])
                {
                    int[] ints = (int[])obj;
                    sb.Append("[");
                    foreach (int i in ints)
                    {
                        ToString(i, sb);
                        sb.Append(",");
                    }
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("],");
                }
                else if (obj is short[])
                {
                    short[] shorts = (short[])obj;
                    sb.Append("[");
                    foreach (short s in shorts)
                    {
                        ToString(s, sb);
                        sb.Append(",");
                    }
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("],");
                }
                else if (obj is byte[])
                {
                    byte[] bytes = (byte[])obj;
                    sb.Append("[");
                    foreach (byte b in bytes)
                    {
                        ToString(b, sb);
                        sb.Append(",");
                    }
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("],");
                }
                else if (obj is char[])
                {
                    char[] chars = (char[])obj;
                    sb.Append("[");
                    foreach (char c in chars)
                    {
                        ToString(c, sb);
                        sb.Append(",");
                    }
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("],");
                }
                else if (obj is bool[])
                {
                    bool[] bools = (bool[])obj;
                    sb.Append("[");
                    foreach (bool b in bools)
                    {
                        ToString(b, sb);
                        sb.Append(",");
                    }
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("],");
                }
                else if (obj is string[])
                {
                    string[] strs = (string[])obj;
                    sb.Append("[");
                    foreach (string s in strs)
                    {
                        ToString(s, sb);
                        sb.Append(",");
                    }
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("],");
                }
                else if (obj is IList[])
                {
                    IList[] lists = (IList[])obj;
                    sb.Append("[");
                    foreach (IList l in lists)
                    {
                        ToString(l, sb);
                        sb.Append(",");
                    }
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("],");
                }
                else if (obj is IDictionary[])
                {
                    IDictionary[] dics = (IDictionary[])obj;
                    sb.Append("[");
                    foreach (IDictionary d in dics)
                    {
                        ToString(d, sb);
                        sb.Append(",");
                    }
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("],");
                }
                else if (obj is object[])
                {
                    object[] objects = (object[])obj;
                    sb.Append("[");
                    foreach (object o in objects)
                    {
                        ToString(o, sb);
                        sb.Append(",");
                    }
                    if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);
                    sb.Append("],");
                }
                else
                {
                    // null and any unlisted type write only a comma, which the final strip
                    // removes, so they add nothing. Inside a list this leaves an empty slot:
                    // [1,null,2] becomes [1,,2].
                    sb.Append(",");
                }

                // Strips the trailing comma added by this call's branch.
                if (sb.Length > 0)
                {
                    sb.Remove(sb.Length - 1, 1);
                }
                // Returns the builder it was given, so recursive calls keep appending to one text.
                return sb;
            }
        }

    }
}
