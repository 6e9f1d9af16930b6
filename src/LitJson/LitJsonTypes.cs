/*
 * Types shared by a JSON reader and writer: token and value kinds, parser grammar symbols,
 * delegates for custom import and export of values, and a factory for wrapper objects.
 * IJsonWrapper lets one object stand for any JSON value, acting as a list for arrays and as an
 * ordered dictionary for objects. PropertyMetadata holds reflection data about a member.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;

namespace LitJson
{
    internal enum Condition
    {
        InArray = 0,
        InObject = 1,
        NotAProperty = 2,
        Property = 3,
        Value = 4,
    }

    /// <summary>
    /// The internal form takes object, while the public ExporterFunc&lt;T&gt; takes a typed value,
    /// and ImporterFunc follows the same pattern.
    /// </summary>
    internal delegate void ExporterFunc(object obj, JsonWriter writer);

    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate object ImporterFunc(object input);

    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    public delegate IJsonWrapper WrapperFactory();

    public interface IJsonWrapper : IList, ICollection, IDictionary, IEnumerable, IOrderedDictionary
    {
        bool IsArray { get; }
        bool IsBoolean { get; }
        bool IsDouble { get; }
        bool IsInt { get; }
        bool IsLong { get; }
        bool IsObject { get; }
        bool IsString { get; }

        bool GetBoolean();
        double GetDouble();
        int GetInt();
        JsonType GetJsonType();
        long GetLong();
        string GetString();

        void SetBoolean(bool val);
        void SetDouble(double val);
        void SetInt(int val);
        void SetJsonType(JsonType type);
        void SetLong(long val);
        void SetString(string val);

        string ToJson();
        void ToJson(JsonWriter writer);
    }

    /// <summary>
    /// The numbering differs from JsonType: Int is 6 here and 4 there, so converting a token to a
    /// type needs a mapping, not a cast.
    /// </summary>
    public enum JsonToken
    {
        None = 0,
        ObjectStart = 1,
        PropertyName = 2,
        ObjectEnd = 3,
        ArrayStart = 4,
        ArrayEnd = 5,
        Int = 6,
        Long = 7,
        Double = 8,
        String = 9,
        Boolean = 10,
        Null = 11,
    }

    public enum JsonType
    {
        None = 0,
        Object = 1,
        Array = 2,
        String = 3,
        Int = 4,
        Long = 5,
        Double = 6,
        Boolean = 7,
    }

    internal enum ParserToken
    {
        /// <summary>
        /// Starting at 65536, one above the largest char value 65535, keeps every member apart from
        /// any UTF-16 character code held in the same int.
        /// </summary>
        None = 65536,
        Number = 65537,
        True = 65538,
        False = 65539,
        Null = 65540,
        CharSeq = 65541,
        Char = 65542,
        Text = 65543,
        Object = 65544,
        ObjectPrime = 65545,
        Pair = 65546,
        PairRest = 65547,
        Array = 65548,
        ArrayPrime = 65549,
        Value = 65550,
        ValueRest = 65551,
        String = 65552,
        End = 65553,
        Epsilon = 65554,
    }

    internal struct PropertyMetadata
    {
        /// <summary>
        /// Info is typed as MemberInfo, the common base of FieldInfo and PropertyInfo, and IsField
        /// records which of the two it is.
        /// </summary>
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
    }
}
