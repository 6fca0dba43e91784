/*
 * Turns text cells into uint lists and rects, and treats an empty cell and the literal "null" the
 * same.
 */
using System.Collections.Generic;
using UnityEngine;

// Reads table cells.
public static class ConfigParse
{
    public static bool StringIsNull(string s)
    {
        return string.IsNullOrEmpty(s) || s == "null";
    }

    public static List<uint> ParseUIntList(string s)
    {
        var list = new List<uint>();
        if (!StringIsNull(s))
        {
            foreach (var item in s.Split(','))
            {
                // "4,5" gives [4, 5]; an empty piece, such as one left by a trailing comma, makes
                // uint.Parse throw.
                list.Add(uint.Parse(item));
            }
        }
        return list;
    }

    public static Rect ParseRect(string s)
    {
        if (StringIsNull(s))
        {
            return new Rect();
        }
        var v = s.Split(',');
        return new Rect(float.Parse(v[0]), float.Parse(v[1]), float.Parse(v[2]), float.Parse(v[3]));
    }
}
