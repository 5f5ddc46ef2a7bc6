using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads numbers and vectors out of table and parameter text, in invariant culture.
/// </summary>
public static class ValueParseTool
{
    /// <summary>
    /// The whole number of the text; 0 when it is not one.
    /// </summary>
    public static int ToInt(string str)
    {
        int value;
        int.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        return value;
    }

    /// <summary>
    /// A vector written "x,y,z"; missing or unreadable parts are 0.
    /// </summary>
    public static Vector3 ToVector(string str)
    {
        string[] parts = str.Split(',');
        Vector3 v = Vector3.zero;
        for (int i = 0; i < parts.Length && i < 3; i++)
        {
            float f;
            float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f);
            v[i] = f;
        }
        return v;
    }
}
