/*
 * Null-tolerant string helpers, and an extension that checks a node through IValidatable.
 */
using System;

internal static class Utilities
{
    public static string ToStringOrEmpty(object src)
    {
        if (src == null) return string.Empty;
        return src.ToString();
    }

    /// <summary>
    /// For example, ("abcdef", 3) gives "abc"; a negative nChars makes Substring throw.
    /// </summary>
    public static string Truncate(string src, int nChars)
    {
        if (src == null) return null;
        if (src.Length <= nChars) return src;
        return src.Substring(0, nChars);
    }

    public static string TrimOrNull(string src)
    {
        if (src == null) return null;
        return src.Trim();
    }

    /// <summary>
    /// Returns GetIsHidden when the node implements IValidatable, and false otherwise, including
    /// for null.
    /// </summary>
    public static bool IsTreeRow(this NodeBase data)
    {
        var data2 = (object)data as IValidatable;
        if (data2 != null)
            return data2.GetIsHidden();
        else return false;
    }
}
