/*
 * Converts between JSON text and JsonValue trees built from plain .NET objects. On the reading
 * side, ToObject or ToObjectFromJS calls Parse, which walks a Json.NET JsonTextReader token by
 * token with ReadToken and ReadValue. Objects become Dictionary<string, object> and arrays become
 * List<object>. Numbers become long or double, and everything else becomes string, bool or null.
 * On the writing side, Write hands the wrapped value to WriteValue, which recurses by runtime type
 * and unwraps nested JsonValue objects. The two readers differ only in how they treat blank or
 * malformed text, and the two writers only in how they escape strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using Newtonsoft.Json;

/// <summary>
/// Reads and writes JsonValue as JSON text. ToObject/ToString are for the game's saved data
/// (text kept as it is); ToObjectFromJS/ToStringForJS are for the strings passed through room
/// properties and RPCs (written in plain ASCII, every other character as \uXXXX; read leniently,
/// giving null for text that is not JSON). Numbers are read as long when whole, else as double.
/// </summary>
public static class JsonUtilityPlus
{
    /// <summary>
    /// Parses JSON text. Null or blank text gives a JsonValue holding null; malformed text throws
    /// a FormatException.
    /// </summary>
    public static JsonValue ToObject(this string json)
    {
        // Blank input is not an error here: the result is a JsonValue wrapping null, so the caller
        // always gets an object back. ToObjectFromJS, by contrast, returns null itself.
        if (string.IsNullOrWhiteSpace(json))
        {
            return new JsonValue(null);
        }
        try
        {
            return new JsonValue(Parse(json));
        }
        catch (JsonException e)
        {
            // JsonReaderException, which Parse, ReadToken and Json.NET all throw, derives from
            // JsonException. Every parse failure therefore lands here and is rethrown with the
            // original kept as InnerException.
            throw new FormatException("Not valid JSON: " + e.Message, e);
        }
    }

    /// <summary>
    /// Parses JSON text received from the room or an RPC. Null, blank or malformed text gives null.
    /// </summary>
    public static JsonValue ToObjectFromJS(this string json)
    {
        if (string.IsNullOrWhiteSpace(json))
        {
            // No JsonValue is made for blank text, so callers must check for null.
            return null;
        }
        try
        {
            return new JsonValue(Parse(json));
        }
        catch (JsonException)
        {
            // Any parse failure, including extra text after the value, gives null, and the
            // exception's message is not kept.
            return null;
        }
    }

    /// <summary>
    /// Compact JSON text; non-ASCII characters are written as they are.
    /// </summary>
    public static string ToString(JsonValue json)
    {
        // Default escaping keeps non-ASCII characters such as é as they are and escapes only
        // control characters, quotes and backslashes.
        return Write(json, StringEscapeHandling.Default);
    }

    /// <summary>
    /// Compact JSON text in plain ASCII: every non-ASCII character is escaped as \uXXXX.
    /// </summary>
    public static string ToStringForJS(this JsonValue json)
    {
        return Write(json, StringEscapeHandling.EscapeNonAscii);
    }

    private static object Parse(string json)
    {
        using (var reader = new JsonTextReader(new StringReader(json)))
        {
            // Without this, Json.NET would turn strings that look like dates into Date tokens.
            // ReadValue has no case for those and would reject them as unexpected.
            reader.DateParseHandling = DateParseHandling.None;
            // Fractional numbers arrive as double, never decimal, so the Float case can convert
            // them directly. Whole numbers still come as Integer tokens.
            reader.FloatParseHandling = FloatParseHandling.Double;
            // Moves to the first non-comment token. Text holding only comments passes the blank
            // check in the callers but throws here.
            ReadToken(reader);
            // ReadValue leaves the reader on the last token of the value (EndObject or EndArray
            // for containers), so the loop below sees only what follows the value.
            object result = ReadValue(reader);
            // Only comments may follow the value. Any other token afterwards, as in "1 2" or "{}
            // x", makes Parse throw rather than ignore the rest.
            while (reader.Read())
            {
                if (reader.TokenType != JsonToken.Comment)
                {
                    throw new JsonReaderException("Unexpected text after the JSON value.");
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Advances to the next token that is not a comment, so comments are allowed between any two
    /// tokens. Running out of text throws instead of returning, which is how truncated input such
    /// as "[1," is reported.
    /// </summary>
    private static void ReadToken(JsonReader reader)
    {
        do
        {
            if (!reader.Read())
            {
                throw new JsonReaderException("Unexpected end of JSON text.");
            }
        }
        while (reader.TokenType == JsonToken.Comment);
    }

    /// <summary>
    /// Expects the reader to sit on the first token of a value and builds the matching .NET object,
    /// recursing for containers. It returns with the reader on the value's final token and never
    /// reads past it.
    /// </summary>
    private static object ReadValue(JsonReader reader)
    {
        switch (reader.TokenType)
        {
            case JsonToken.StartObject:
                var dic = new Dictionary<string, object>();
                // Each pass of the object loop starts on a PropertyName token. It takes the name,
                // moves to the value, reads it, then moves on to the next name or to EndObject.
                ReadToken(reader);
                while (reader.TokenType != JsonToken.EndObject)
                {
                    string key = (string)reader.Value;
                    ReadToken(reader);
                    // Assigning by indexer means a repeated key keeps its last value:
                    // {"a":1,"a":2} gives a = 2.
                    dic[key] = ReadValue(reader);
                    ReadToken(reader);
                }
                return dic;
            case JsonToken.StartArray:
                var list = new List<object>();
                ReadToken(reader);
                while (reader.TokenType != JsonToken.EndArray)
                {
                    list.Add(ReadValue(reader));
                    ReadToken(reader);
                }
                return list;
            case JsonToken.Integer:
                if (reader.Value is BigInteger)
                {
                    // Json.NET gives BigInteger for whole numbers outside the long range, and
                    // these become double with lost precision. For example, 9223372036854775808
                    // (one past long.MaxValue) becomes 9.223372036854776E18.
                    return (double)(BigInteger)reader.Value;
                }
                // All other whole numbers become long, so 5 reads as 5L and never as int; callers
                // comparing with int values need a conversion.
                return Convert.ToInt64(reader.Value, CultureInfo.InvariantCulture);
            case JsonToken.Float:
                return Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
            case JsonToken.String:
            case JsonToken.Boolean:
                return reader.Value;
            case JsonToken.Null:
            // Undefined comes only from the non-standard literal undefined and is read as null.
            case JsonToken.Undefined:
                return null;
            default:
                // Constructor tokens from text such as new X(), and any other token kind not
                // handled above, end the parse with an error.
                throw new JsonReaderException("Unexpected JSON token " + reader.TokenType + ".");
        }
    }

    private static string Write(JsonValue json, StringEscapeHandling escape)
    {
        // The StringWriter uses the invariant culture, so anything formatted through it does not
        // depend on the device locale.
        var text = new StringWriter(CultureInfo.InvariantCulture);
        using (var writer = new JsonTextWriter(text))
        {
            writer.Formatting = Formatting.None;
            writer.StringEscapeHandling = escape;
            // A null JsonValue and a JsonValue wrapping null both produce the text null.
            WriteValue(writer, json == null ? null : json.value_);
        }
        // The writer is disposed first so that everything it buffered reaches the StringWriter.
        // The StringWriter's text can still be read after it is closed.
        return text.ToString();
    }

    private static void WriteValue(JsonWriter writer, object value)
    {
        // JsonValue wrappers may sit at any depth inside lists and dictionaries. One level of
        // wrapping is removed here, before the type checks.
        var json = value as JsonValue;
        if (json != null)
        {
            value = json.value_;
        }
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        // A char is written as a one-character string, so 'x' gives "x".
        if (value is string || value is char)
        {
            writer.WriteValue(value.ToString());
            return;
        }
        if (value is bool)
        {
            writer.WriteValue((bool)value);
            return;
        }
        // Enums are written as their number, not their name: RoomType.LavaRank gives 5. A
        // ulong-based enum value above long.MaxValue makes Convert.ToInt64 throw
        // OverflowException.
        if (value is Enum)
        {
            writer.WriteValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            return;
        }
        if (value is int || value is long || value is short || value is byte || value is sbyte
            || value is ushort || value is uint || value is ulong || value is float || value is double
            || value is decimal)
        {
            // These boxed numbers go to Json.NET's WriteValue(object), which writes them as JSON
            // numbers.
            writer.WriteValue(value);
            return;
        }
        // This test must come before the IEnumerable one, or dictionaries would be written as
        // arrays of entries. Keys become strings in the invariant culture: an int key 3 gives "3"
        // and a double key 1.5 gives "1.5". Keys that convert to the same string produce duplicate
        // property names.
        var dictionary = value as IDictionary;
        if (dictionary != null)
        {
            writer.WriteStartObject();
            foreach (DictionaryEntry entry in dictionary)
            {
                writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                WriteValue(writer, entry.Value);
            }
            writer.WriteEndObject();
            return;
        }
        // Catches sequences of string-keyed pairs that are not IDictionary, such as a
        // List<KeyValuePair<string, object>>, so they still become JSON objects. Like the
        // dictionary test, it must run before the IEnumerable case.
        var pairs = value as IEnumerable<KeyValuePair<string, object>>;
        if (pairs != null)
        {
            writer.WriteStartObject();
            foreach (var pair in pairs)
            {
                writer.WritePropertyName(pair.Key);
                WriteValue(writer, pair.Value);
            }
            writer.WriteEndObject();
            return;
        }
        // Strings are handled above, so they never reach this branch and are not written as arrays
        // of characters. Any other sequence, including arrays and sets, becomes a JSON array.
        var items = value as IEnumerable;
        if (items != null)
        {
            writer.WriteStartArray();
            foreach (var item in items)
            {
                WriteValue(writer, item);
            }
            writer.WriteEndArray();
            return;
        }
        // Anything else is written as its invariant-culture string form, so reading it back gives
        // a string, not the original type.
        writer.WriteValue(Convert.ToString(value, CultureInfo.InvariantCulture));
    }
}
