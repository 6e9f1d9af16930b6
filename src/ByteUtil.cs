/*
 * Encodes values into a ByteBuffer as tagged data and decodes them back into general .NET
 * containers. Serialize writes a one-byte type tag and then the payload. It recurses through
 * lists, dictionaries and arrays, and uses reflection to walk the fields and properties of any
 * other object. Unserialize reads the tag and rebuilds the value, passing typed array blocks to
 * UnserializeToArray and ReadItems. Decoding changes some shapes: lists come back as List<object>,
 * maps and custom objects as Dictionary<object,object>, and null and DateTime as strings. Both
 * directions lock the buffer they use, and values must be read back in the same order they were
 * written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/**
 * 
 * 目前具备以下特点：
 * 1、支持数组、列表、字典、自定义类、List<object>[]、Dictionary<object,object>[]等格式的嵌套；
 * 2、支持object[]数组格式序列化至ByteArray或从ByteArray反序列化至object[]数组；
 * 
 * 目前支持以下数据类型：
 * double，float，long，int
 * bool，byte，short，char，
 * string,DateTime
 * 自定义类型
 * 数组类型包括：double[]，float[]，long[]，int[], bool[]，cbyte[]，short[]，char[]，string[];
 * 字典：IDictionary; 列表：IList;
 * List<object>[] 和 Dictionary<object,object>[]
 * 二进制：ByteBuffer，byte[]
 */

public class ByteUtil
{

    /// <summary>
    /// Wire tags written in front of every value. Unserialize and UnserializeToArray switch on
    /// these same numbers, so changing one makes data written with the old number unreadable.
    /// </summary>
    private const byte type_double = 1;
    private const byte type_float = 2;
    private const byte type_long = 3;
    private const byte type_int = 4;
    private const byte type_short = 5;
    private const byte type_byte = 6;
    private const byte type_char = 7;
    private const byte type_bool = 8;
    private const byte type_string = 9;
    private const byte type_list = 10;
    private const byte type_map = 11;
    /// <summary>
    /// An array block is tag 12, then an element tag from 1 to 11, an int count and the bare
    /// elements. Tag 13 instead holds a count followed by fully tagged items.
    /// </summary>
    private const byte type_array = 12;
    private const byte type_object_array = 13;

    /// <summary>
    /// 将简单类型数组序列化为二进制,数组类型包括： double[]，float[]，long[]，int[], bool[]，byte[]，short[]，string[]，char[]
    /// </summary>
    /// <param name="array">数组，类型包括： double[]，float[]，long[]，int[], bool[]，byte[]，short[]，string[]，char[]</param>
    /// <param name="dst"></param>
    public static void WriteArray<T>(T[] array, ByteBuffer dst)
    {
        // Goes through the general Serialize path, so the bytes begin with a tag like any other
        // value.
        Serialize(array, dst);
    }


    /// <summary>
    /// 从二进制中序列化出简单类型数组
    /// </summary>
    /// <param name="src"></param>
    /// <returns></returns>
    public static T[] ReadArray<T>(ByteBuffer src)
    {
        // The cast throws InvalidCastException when the decoded value is not exactly a T[], for
        // example when the stream holds a List<object> or a different element type.
        return (T[])Unserialize(src);
    }

    /// <summary>
    /// 仅限简单类型数组如：double[]，float[]，long[]，int[], bool[]，cbyte[]，short[]，char[]，string[]
    /// </summary>
    /// <param name="array"></param>
    /// <param name="dst"></param>
    public static void WriteBaseArray(object array, ByteBuffer dst)
    {
        // A null argument fails this test and throws, rather than being written as the string null
        // the way Serialize would write it.
        if (array is System.Array)
        {
            Serialize(array, dst);
        }
        else
        {
            throw new Exception("参数array不是数组类型");
        }
    }
    /// <summary>
    /// 将simple数组序列化为数组
    /// </summary>
    /// <param name="src"></param>
    /// <returns></returns>
    public static object ReadBaseArray(ByteBuffer src)
    {
        return Unserialize(src);
    }


    static public ByteBuffer Serialize(object obj)
    {
        return Serialize(obj, 100);
    }

    static public ByteBuffer Serialize(object obj, int bufCapacity)
    {
        ByteBuffer buf = ByteBuffer.Allocate(bufCapacity);
        Serialize(obj, buf);
        return buf;
    }

    /// <summary>
    /// Monitor locks are reentrant, so the recursive calls below on the same buffer do not block
    /// themselves. Custom objects are first written into a separate temp buffer, which takes its
    /// own lock.
    /// </summary>
    static public ByteBuffer Serialize(object obj, ByteBuffer buf)
    {
        //序列化时增加了线程同步，这样多个线程序列化时才不会出错
        lock (buf)
        {
            if (obj == null)
            {
                // Null is encoded as the string null, so it decodes to that four-character string,
                // not to null. The same happens to null items inside lists, maps and arrays.
                obj = "null";
            }

            //各种基础类型直接直接转化
            if (obj is Double || obj is double)
            {
                buf.WriteByte(type_double);
                buf.WriteDouble((double)obj);
                return buf;
            }

            if (obj is float || obj is System.Single)
            {
                buf.WriteByte(type_float);
                buf.WriteFloat((float)obj);
                return buf;
            }

            // Unsigned values are narrowed to the signed type of the same width when they fit and
            // widened when they don't, then fall through to the signed branches below. For
            // example, a uint of 3000000000 exceeds Int32.MaxValue and is written as a long, and a
            // ushort of 40000 becomes an int.
            if (obj is ulong || obj is UInt64)
            {
                UInt64 v = (UInt64)obj;
                if (v <= Int64.MaxValue)
                {
                    obj = (Int64)v;
                }
                else
                {
                    // No signed type holds a ulong above Int64.MaxValue, so it is written as its
                    // decimal text and decodes as a string.
                    obj = obj.ToString();
                }
            }
            else if (obj is uint || obj is UInt32)
            {
                UInt32 v = (UInt32)obj;
                if (v <= Int32.MaxValue)
                {
                    obj = (Int32)v;
                }
                else
                {
                    obj = (Int64)v;
                }
            }
            else if (obj is ushort || obj is UInt16)
            {
                UInt16 v = (UInt16)obj;
                if (v <= Int16.MaxValue)
                {
                    obj = (Int16)v;
                }
                else
                {
                    obj = (Int32)v;
                }
            }
            // These checks are not chained to the unsigned block above, so they also catch the
            // values it converted.
            if (obj is long || obj is Int64)
            {
                buf.WriteByte(type_long);
                buf.WriteLong((long)obj);
                return buf;
            }

            if (obj is int || obj is System.Int32)
            {
                buf.WriteByte(type_int);
                buf.WriteInt((int)obj);
                return buf;
            }

            if (obj is short || obj is System.Int16)
            {
                buf.WriteByte(type_short);
                buf.WriteShort((short)obj);
                return buf;
            }

            if (obj is byte || obj is System.Byte)
            {
                buf.WriteByte(type_byte);
                buf.WriteByte((byte)obj);
                return buf;
            }

            if (obj is char || obj is System.Char)
            {
                buf.WriteByte(type_char);
                buf.WriteChar((char)obj);
                return buf;
            }

            if (obj is bool || obj is System.Boolean)
            {
                buf.WriteByte(type_bool);
                buf.WriteBoolean((bool)obj);
                return buf;
            }

            if (obj is DateTime)
            {
                DateTime d = (DateTime)obj;
                // The date is written as text to millisecond precision. Its Kind and any finer
                // ticks are dropped, and the reader gets a string back, not a DateTime.
                obj = d.ToString("yyyy-MM-dd HH:mm:ss fff");
            }

            if (obj is string || obj is string)
            {
                buf.WriteByte(type_string);
                // The string is prefixed with an int length. The reader must use the same
                // LengthType.INT to stay aligned.
                buf.WriteUTF8String((string)obj, ByteBuffer.LengthType.INT);
                return buf;
            }






            //特殊类型的序列化

            //先处理最常见的类型，这样可以避免大量的类型判断
            //数组
            if (obj is byte[])
            {
                // Raw bytes are tested before the IList branch below. The block is the array tag,
                // the byte element tag, the count and then the bytes with no per-item tag, and
                // UnserializeToArray turns it back into a byte[].
                buf.WriteByte(type_array);
                buf.WriteByte(type_byte);
                byte[] array = (byte[])obj;
                buf.WriteInt(array.Length);
                foreach (byte item in array)
                {
                    buf.WriteByte(item);
                }
                return buf;
            }

            //列表
            if (obj is IList)
            {
                // Each item carries its own tag, so a list may mix types. Any IList implementation
                // decodes as List<object>.
                buf.WriteByte(type_list);

                IList list = (IList)obj;
                buf.WriteInt(list.Count);
                foreach (object item in list)
                {
                    Serialize(item, buf);
                }
                return buf;
            }

            //字典
            if (obj is IDictionary)
            {
                // Each entry is written as a tagged key followed by a tagged value. The count must
                // equal the number of pairs written, because the reader loops exactly that many
                // times.
                buf.WriteByte(type_map);

                IDictionary dic = (IDictionary)obj;
                buf.WriteInt(dic.Count);
                ICollection key = dic.Keys;
                foreach (object k in key)
                {
                    Serialize(k, buf);
                    Serialize(dic[k], buf);
                }
                return buf;
            }

            //二进制
            if (obj is ByteBuffer)
            {
                // The buffer's contents are written as a byte[] block and decode as a byte[], not
                // a ByteBuffer.
                return Serialize(((ByteBuffer)obj).ToArray(), buf);
            }



            //数组
            if (obj is double[])
            {
                buf.WriteByte(type_array);
                buf.WriteByte(type_double);
                double[] array = (double[])obj;
                buf.WriteInt(array.Length);
                foreach (double item in array)
                {
                    buf.WriteDouble(item);
                }
                return buf;
            }

            if (obj is float[])
            {
                buf.WriteByte(type_array);
                buf.WriteByte(type_float);
                float[] array = (float[])obj;
                buf.WriteInt(array.Length);
                foreach (float item in array)
                {
                    buf.WriteFloat(item);
                }
                return buf;
            }

            if (obj is long[])
            {
                buf.WriteByte(type_array);
                buf.WriteByte(type_long);
                long[] array = (long[])obj;
                buf.WriteInt(array.Length);
                foreach (long item in array)
                {
                    buf.WriteLong(item);
                }
                return buf;
            }

            if (obj is int[])
            {
                buf.WriteByte(type_array);
                buf.WriteByte(type_int);
                int[] array = (int[])obj;
                buf.WriteInt(array.Length);
                foreach (int item in array)
                {
                    buf.WriteInt(item);
                }
                return buf;
            }

            if (obj is short[])
            {
                buf.WriteByte(type_array);
                buf.WriteByte(type_short);
                short[] array = (short[])obj;
                buf.WriteInt(array.Length);
                foreach (short item in array)
                {
                    buf.WriteShort(item);
                }
                return buf;
            }

            if (obj is char[])
            {
                buf.WriteByte(type_array);
                buf.WriteByte(type_char);
                char[] array = (char[])obj;
                buf.WriteInt(array.Length);
                foreach (char item in array)
                {
                    buf.WriteChar(item);
                }
                return buf;
            }

            if (obj is bool[])
            {
                buf.WriteByte(type_array);
                buf.WriteByte(type_bool);
                bool[] array = (bool[])obj;
                buf.WriteInt(array.Length);
                foreach (bool item in array)
                {
                    buf.WriteBoolean(item);
                }
                return buf;
            }

            if (obj is string[])
            {
                buf.WriteByte(type_array);
                buf.WriteByte(type_string);
                string[] array = (string[])obj;
                buf.WriteInt(array.Length);
                foreach (string item in array)
                {
                    buf.WriteUTF8String(item, ByteBuffer.LengthType.INT);
                }
                return buf;
            }


            if (obj is IList[])
            {
                buf.WriteByte(type_array);
                buf.WriteByte(type_list);

                IList[] array = (IList[])obj;
                buf.WriteInt(array.Length);
                foreach (IList item in array)
                {
                    Serialize(item, buf);
                }
                return buf;
            }

            if (obj is IDictionary[])
            {
                buf.WriteByte(type_array);
                buf.WriteByte(type_map);
                IDictionary[] array = (IDictionary[])obj;
                buf.WriteInt(array.Length);
                foreach (IDictionary item in array)
                {
                    Serialize(item, buf);
                }
                return buf;
            }

            if (obj is object[])
            {
                buf.WriteByte(type_object_array);
                object[] array = (object[])obj;
                buf.WriteInt(array.Length);
                foreach (object item in array)
                {
                    Serialize(item, buf);
                }
                return buf;
            }



            //剩余的自定义类型全部按指定处理
            //先假定为map
            buf.WriteByte(type_map);
            //自定义类的字段先写入临时缓冲区，统计字段总数后再整体写入
            Type t = obj.GetType();

            // The tag written above is the ordinary map tag, so a custom object decodes as a
            // Dictionary<object,object> keyed by member names, and its type is not recorded.
            ByteBuffer temp = ByteBuffer.Allocate(10000);
            int fieldTotal = 0;
            // Non-public fields are included, so compiler-generated backing fields of
            // auto-properties appear here as well as their properties below.
            FieldInfo[] fieldInfos = t.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            foreach (FieldInfo info in fieldInfos)
            {
                // Skips internal and const fields as well as static ones.
                if (info.IsStatic || info.IsAssembly || info.IsLiteral)
                {
                    continue;
                }
                object value = info.GetValue(obj);
                // Null becomes the string null. A value whose runtime type equals the object's own
                // type is replaced by its ToString text, so an object that refers to itself does
                // not recurse forever.
                if (value == null || value.GetType() == t)
                {
                    //为了避免递归循环,如果是把自己设置为自己的属性，那么调用toString序列化属性
                    if (value == null)
                    {
                        value = "null";
                    }
                    else
                    {
                        value = value.ToString();
                    }
                }
                fieldTotal++;
                // The name goes before the value, matching the key-then-value order the map reader
                // expects.
                Serialize(info.Name, temp);
                Serialize(value, temp);
            }

            // Called with no arguments, GetProperties returns the public properties only,
            // including static ones.
            PropertyInfo[] propertyInfos = t.GetProperties();
            foreach (PropertyInfo info in propertyInfos)
            {

                MethodInfo getInfo = info.GetGetMethod();
                object value = getInfo.Invoke(obj, null);
                //为了避免递归循环,如果是把自己设置为自己的属性，那么调用toString序列化属性
                if (value == null || value.GetType() == t)
                {
                    if (value == null)
                    {
                        value = "null";
                    }
                    else
                    {
                        value = value.ToString();
                    }
                }
                fieldTotal++;
                // The key is the getter's method name, so a property Level is stored under
                // get_Level, not Level.
                Serialize(getInfo.Name, temp);
                Serialize(value, temp);
            }

            //添加字段总健
            buf.WriteInt(fieldTotal);

            // fieldTotal counts both fields and properties, which matches the number of name/value
            // pairs held in temp.
            buf.Write(temp);
            return buf;

        }
    }





    static public object Unserialize(ByteBuffer buf)
    {
        lock (buf)
        {
            // Every value starts with its one-byte tag. An unknown tag returns null after using
            // only that byte, and any payload bytes that follow are left unread.
            byte type = buf.ReadByte();
            switch (type)
            {
                case type_double:
                    return buf.ReadDouble();

                case type_float:
                    return buf.ReadFloat();

                case type_long:
                    return buf.ReadLong();

                case type_int:
                    return buf.ReadInt();

                case type_short:
                    return buf.ReadShort();
                case type_byte:
                    return buf.ReadByte();
                case type_char:
                    return buf.ReadChar();
                case type_bool:
                    return buf.ReadBoolean();

                case type_string:
                    return buf.ReadUTF8String(ByteBuffer.LengthType.INT);

                case type_list:
                    {
                        int len = buf.ReadInt();
                        List<object> list = new List<object>();
                        for (int i = 0; i < len; i++)
                        {
                            // Items are decoded recursively in order. Numbers come back as the
                            // boxed type named by their tag, so a uint that fit in Int32 returns
                            // as an int.
                            list.Add(Unserialize(buf));
                        }
                        return list;
                    }
                case type_map:
                    {
                        int len = buf.ReadInt();
                        Dictionary<object, object> map = new Dictionary<object, object>();
                        for (int i = 0; i < len; i++)
                        {
                            object key = Unserialize(buf);
                            // When a key appears twice in the stream, the later value is kept.
                            if (map.ContainsKey(key))
                            {
                                map.Remove(key);
                            }
                            map[key] = Unserialize(buf);
                        }
                        return map;
                    }
                case type_array:
                    {
                        // Only the element tag and the count are read here. The element payloads
                        // follow at once and are read by UnserializeToArray.
                        int arrayType = buf.ReadByte();
                        int len = buf.ReadInt();
                        return UnserializeToArray(buf, arrayType, len);
                    }
                case type_object_array:
                    {
                        int len = buf.ReadInt();
                        // ReadItems rejects a negative count. Each element is a complete tagged
                        // value, decoded recursively.
                        object[] obj_array = ReadItems<object>(len, () => Unserialize(buf));
                        return obj_array;
                    }

                default:
                    return null;
            }
        }
    }



    /// <summary>
    /// Calls read exactly len times, in order, and returns the results as a new array. A count of
    /// zero gives an empty array, and a negative count throws ArgumentOutOfRangeException before
    /// anything is read.
    /// </summary>
    private static T[] ReadItems<T>(int len, Func<T> read)
    {
        if (len < 0)
        {
            throw new ArgumentOutOfRangeException("len");
        }
        List<T> items = new List<T>();
        for (int i = 0; i < len; i++)
        {
            items.Add(read());
        }
        return items.ToArray();
    }

    /// <summary>
    /// Maps an element tag to a typed array. List and map elements are whole tagged values cast to
    /// List&lt;object&gt; or Dictionary&lt;object,object&gt;, so a nested item of any other shape
    /// throws InvalidCastException.
    /// </summary>
    private static object UnserializeToArray(ByteBuffer buf, int arrayType, int len)
    {
        switch (arrayType)
        {
            case type_double:
                double[] doubleArray = ReadItems<double>(len, () => buf.ReadDouble());
                return doubleArray;

            case type_float:
                float[] floatArray = ReadItems<float>(len, () => buf.ReadFloat());
                return floatArray;

            case type_long:
                long[] longArray = ReadItems<long>(len, () => buf.ReadLong());
                return longArray;

            case type_int:
                int[] intArray = ReadItems<int>(len, () => buf.ReadInt());
                return intArray;

            case type_short:
                short[] shortArray = ReadItems<short>(len, () => buf.ReadShort());
                return shortArray;

            case type_byte:
                byte[] byteArray = ReadItems<byte>(len, () => buf.ReadByte());
                return byteArray;

            case type_char:
                char[] charArray = ReadItems<char>(len, () => buf.ReadChar());
                return charArray;

            case type_bool:
                bool[] boolArray = ReadItems<bool>(len, () => buf.ReadBoolean());
                return boolArray;

            case type_string:
                string[] stringArray = ReadItems<string>(len, () => buf.ReadUTF8String(ByteBuffer.LengthType.INT));
                return stringArray;

            case type_list:
                List<object>[] listArray = ReadItems<List<object>>(len, () => (List<object>)Unserialize(buf));
                return listArray;

            case type_map:
                {
                    Dictionary<object, object>[] mapArray = ReadItems<Dictionary<object, object>>(len, () => (Dictionary<object, object>)Unserialize(buf));
                    return mapArray;
                }
        }
        // An element tag not listed above returns null without reading the len elements that
        // follow it.
        return null;
    }

}
