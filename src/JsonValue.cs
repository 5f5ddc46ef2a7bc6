using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One JSON value: an object (Dictionary&lt;string, object&gt;), an array (List&lt;object&gt;), a string,
/// a number (long or double when parsed, any numeric type when added), a bool or null. Child
/// objects and arrays are shared, not copied, so a value read with Get and then changed with Add
/// changes its parent too. Get of a missing key, or on something that is not an object, gives a
/// JsonValue holding null (IsNull() is true, GetInt() is 0), so Get calls can be chained.
/// </summary>
public class JsonValue : IEnumerable<JsonValue>
{
    /// <summary>
    /// The raw value: Dictionary&lt;string, object&gt; for objects, List&lt;object&gt; for arrays,
    /// otherwise the string, number, bool or null itself.
    /// </summary>
    public object value_;

    public JsonValue(object raw)
    {
        value_ = Normalize(raw);
    }

    public static JsonValue Object()
    {
        return new JsonValue(new Dictionary<string, object>());
    }

    public bool IsNull()
    {
        return value_ == null;
    }

    /// <summary>
    /// Number of members of an object or elements of an array; 0 for anything else.
    /// </summary>
    public int Count
    {
        get
        {
            var dic = value_ as Dictionary<string, object>;
            if (dic != null)
            {
                return dic.Count;
            }
            var list = value_ as List<object>;
            if (list != null)
            {
                return list.Count;
            }
            return 0;
        }
    }

    /// <summary>
    /// Member names of an object in insertion order; empty for anything else.
    /// </summary>
    public ICollection<string> Keys
    {
        get
        {
            var dic = value_ as Dictionary<string, object>;
            if (dic != null)
            {
                return dic.Keys;
            }
            return new string[0];
        }
    }

    public JsonValue this[string key]
    {
        get { return Get(key); }
        set { Add(key, value); }
    }

    /// <summary>
    /// Element of an array; a JsonValue holding null when out of range or not an array.
    /// </summary>
    public JsonValue this[int index]
    {
        get
        {
            var list = value_ as List<object>;
            if (list == null || index < 0 || index >= list.Count)
            {
                return new JsonValue(null);
            }
            return new JsonValue(list[index]);
        }
    }

    public bool ContainsKey(string key)
    {
        var dic = value_ as Dictionary<string, object>;
        return dic != null && key != null && dic.ContainsKey(key);
    }

    /// <summary>
    /// Member of an object; a JsonValue holding null when the key is missing or this is no object.
    /// </summary>
    public JsonValue Get(string key)
    {
        object raw;
        var dic = value_ as Dictionary<string, object>;
        if (dic != null && key != null && dic.TryGetValue(key, out raw))
        {
            return new JsonValue(raw);
        }
        return new JsonValue(null);
    }

    /// <summary>
    /// Sets a member, replacing the value of an existing key. A null value becomes an empty object
    /// first.
    /// </summary>
    public void Add(string key, object value)
    {
        if (key == null)
        {
            throw new ArgumentNullException("key");
        }
        if (value_ == null)
        {
            value_ = new Dictionary<string, object>();
        }
        var dic = value_ as Dictionary<string, object>;
        if (dic == null)
        {
            throw new InvalidOperationException("JsonValue.Add(key, value) needs an object, not " + Describe());
        }
        dic[key] = Normalize(value);
    }

    /// <summary>
    /// Appends an element. A null value becomes an empty array first.
    /// </summary>
    public void Add(object value)
    {
        if (value_ == null)
        {
            value_ = new List<object>();
        }
        var list = value_ as List<object>;
        if (list == null)
        {
            throw new InvalidOperationException("JsonValue.Add(value) needs an array, not " + Describe());
        }
        list.Add(Normalize(value));
    }

    /// <summary>
    /// The value as text: strings as they are, numbers in invariant culture, bools as "true"/"false",
    /// objects and arrays as compact JSON, null as null.
    /// </summary>
    public string GetString()
    {
        if (value_ == null)
        {
            return null;
        }
        string s = value_ as string;
        if (s != null)
        {
            return s;
        }
        if (value_ is bool)
        {
            return (bool)value_ ? "true" : "false";
        }
        if (value_ is Dictionary<string, object> || value_ is List<object>)
        {
            return JsonUtilityPlus.ToString(this);
        }
        return Convert.ToString(value_, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The value as an int: null and "" give 0, fractions are cut toward zero, numeric strings are
    /// parsed in invariant culture, true is 1.
    /// </summary>
    public int GetInt()
    {
        return checked((int)GetLong());
    }

    public long GetLong()
    {
        if (value_ == null)
        {
            return 0;
        }
        if (value_ is bool)
        {
            return (bool)value_ ? 1 : 0;
        }
        string s = value_ as string;
        if (s != null)
        {
            if (s.Trim().Length == 0)
            {
                return 0;
            }
            long l;
            if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
            {
                return l;
            }
            return checked((long)Math.Truncate(ParseDouble(s)));
        }
        if (value_ is double || value_ is float || value_ is decimal)
        {
            return checked((long)Math.Truncate(Convert.ToDouble(value_, CultureInfo.InvariantCulture)));
        }
        if (IsNumber(value_))
        {
            return Convert.ToInt64(value_, CultureInfo.InvariantCulture);
        }
        throw new InvalidCastException("JsonValue holds " + Describe() + ", not a number");
    }

    public float GetFloat()
    {
        if (value_ == null)
        {
            return 0f;
        }
        if (value_ is bool)
        {
            return (bool)value_ ? 1f : 0f;
        }
        string s = value_ as string;
        if (s != null)
        {
            if (s.Trim().Length == 0)
            {
                return 0f;
            }
            return (float)ParseDouble(s);
        }
        if (IsNumber(value_))
        {
            return Convert.ToSingle(value_, CultureInfo.InvariantCulture);
        }
        throw new InvalidCastException("JsonValue holds " + Describe() + ", not a number");
    }

    /// <summary>
    /// The value as a bool: null and "" give false, numbers are true when not 0, strings
    /// "true"/"false" (any case) and "1"/"0" are read.
    /// </summary>
    public bool GetBool()
    {
        if (value_ == null)
        {
            return false;
        }
        if (value_ is bool)
        {
            return (bool)value_;
        }
        string s = value_ as string;
        if (s != null)
        {
            s = s.Trim();
            if (s.Length == 0 || s == "0" || string.Equals(s, "false", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            throw new FormatException("JsonValue string \"" + s + "\" is not a bool");
        }
        if (IsNumber(value_))
        {
            return Convert.ToDouble(value_, CultureInfo.InvariantCulture) != 0;
        }
        throw new InvalidCastException("JsonValue holds " + Describe() + ", not a bool");
    }

    /// <summary>
    /// Elements of an array, or member values of an object in insertion order.
    /// </summary>
    public IEnumerator<JsonValue> GetEnumerator()
    {
        var dic = value_ as Dictionary<string, object>;
        if (dic != null)
        {
            foreach (var pair in dic)
            {
                yield return new JsonValue(pair.Value);
            }
            yield break;
        }
        var list = value_ as List<object>;
        if (list != null)
        {
            foreach (var item in list)
            {
                yield return new JsonValue(item);
            }
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Compact JSON text of the value.
    /// </summary>
    public override string ToString()
    {
        return JsonUtilityPlus.ToString(this);
    }

    /// <summary>
    /// Brings a value into the stored form: JsonValue unwrapped, other dictionaries and collections
    /// copied into Dictionary&lt;string, object&gt; / List&lt;object&gt;, enums as their number, chars as
    /// strings. Numbers, bools and strings stay as they are.
    /// </summary>
    private static object Normalize(object raw)
    {
        if (raw == null || raw is string || raw is bool || raw is Dictionary<string, object> || raw is List<object>)
        {
            return raw;
        }
        var json = raw as JsonValue;
        if (json != null)
        {
            return json.value_;
        }
        if (raw is Enum)
        {
            return Convert.ToInt64(raw, CultureInfo.InvariantCulture);
        }
        if (raw is char)
        {
            return raw.ToString();
        }
        var dictionary = raw as IDictionary;
        if (dictionary != null)
        {
            var dic = new Dictionary<string, object>();
            foreach (DictionaryEntry entry in dictionary)
            {
                dic[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = Normalize(entry.Value);
            }
            return dic;
        }
        var pairs = raw as IEnumerable<KeyValuePair<string, object>>;
        if (pairs != null)
        {
            var dic = new Dictionary<string, object>();
            foreach (var pair in pairs)
            {
                dic[pair.Key] = Normalize(pair.Value);
            }
            return dic;
        }
        var items = raw as IEnumerable;
        if (items != null)
        {
            var list = new List<object>();
            foreach (var item in items)
            {
                list.Add(Normalize(item));
            }
            return list;
        }
        return raw;
    }

    private static bool IsNumber(object raw)
    {
        return raw is int || raw is long || raw is double || raw is float || raw is decimal
            || raw is short || raw is byte || raw is sbyte || raw is ushort || raw is uint || raw is ulong;
    }

    private static double ParseDouble(string s)
    {
        double d;
        if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
        {
            return d;
        }
        throw new FormatException("JsonValue string \"" + s + "\" is not a number");
    }

    private string Describe()
    {
        if (value_ is Dictionary<string, object>)
        {
            return "an object";
        }
        if (value_ is List<object>)
        {
            return "an array";
        }
        return value_ == null ? "null" : value_.GetType().Name + " " + GetString();
    }
}
