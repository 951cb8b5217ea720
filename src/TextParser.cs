using System;
using System.Globalization;
using System.Text;

/// <summary>
/// Lenient text tests and parsers: a text that does not parse gives 0, false or DataOra.Blank.
/// The second names are the ones older callers use for the same functions.
/// </summary>
internal static partial class TextParser
{
    public static bool HasText(string text)
    {
        return !string.IsNullOrWhiteSpace(text);
    }

    public static bool HasValue(string text) { return HasText(text); }
    public static bool IsNotEmpty(string text) { return HasText(text); }
    public static bool IsNotBlank(string text) { return HasText(text); }
    public static bool IsEmpty(string text) { return !HasText(text); }

    public static int ToInt(string text)
    {
        int value;
        return int.TryParse((text ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    public static int ParseInt(string text) { return ToInt(text); }

    public static short ToShort(string text)
    {
        short value;
        return short.TryParse((text ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : (short)0;
    }

    public static short ParseCode(string text) { return ToShort(text); }

    public static byte ToByte(string text)
    {
        byte value;
        return byte.TryParse((text ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : (byte)0;
    }

    public static long ToLong(string text)
    {
        long value;
        return long.TryParse((text ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    /// <summary>
    /// The digits of a scanned code as a number; 0 when it holds none.
    /// </summary>
    public static long ParseDigits(string text)
    {
        StringBuilder digits = new StringBuilder();
        foreach (char c in text ?? "")
        {
            if (char.IsDigit(c))
            {
                digits.Append(c);
            }
        }
        return ToLong(digits.ToString());
    }

    /// <summary>
    /// Reads a decimal typed with either separator, as decimal.ToString writes it in any culture.
    /// </summary>
    public static decimal ParseDecimal(string text)
    {
        decimal value;
        string normal = (text ?? "").Trim().Replace(',', '.');
        return decimal.TryParse(normal, NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : 0m;
    }

    /// <summary>
    /// A date text in the current culture's short form (as DateTime.ToShortDateString writes it).
    /// </summary>
    public static DateTime ParseDate(string text)
    {
        DateTime value;
        if (DateTime.TryParse(text ?? "", CultureInfo.CurrentCulture, DateTimeStyles.None, out value))
        {
            return value;
        }
        return SelneRex.Classi.DataOra.Blank;
    }

    /// <summary>
    /// The "S"/"N" flag of the record format.
    /// </summary>
    public static bool ParseFlag(string text)
    {
        return text == "S";
    }

    public static bool ToBool(string text) { return ParseFlag(text); }
    public static bool Parse(string text) { return ParseFlag(text); }

    /// <summary>
    /// Dotted version text as one comparable number: "1.2.3" gives 1002003; missing parts count 0.
    /// </summary>
    public static long ParseVersion(string text)
    {
        long value = 0;
        string[] parts = (text ?? "").Split('.');
        for (int i = 0; i < 3; i++)
        {
            value = value * 1000 + (i < parts.Length ? ToInt(parts[i]) : 0);
        }
        return value;
    }

    /// <summary>
    /// Reversible scrambling of a credential: applying it twice gives the text back. The text is
    /// reversed, and letters and digits are rotated half-way round their range.
    /// </summary>
    public static string Scramble(string text)
    {
        char[] chars = (text ?? "").ToCharArray();
        Array.Reverse(chars);
        for (int i = 0; i < chars.Length; i++)
        {
            char c = chars[i];
            if (c >= 'a' && c <= 'z')
            {
                chars[i] = (char)('a' + (c - 'a' + 13) % 26);
            }
            else if (c >= 'A' && c <= 'Z')
            {
                chars[i] = (char)('A' + (c - 'A' + 13) % 26);
            }
            else if (c >= '0' && c <= '9')
            {
                chars[i] = (char)('0' + (c - '0' + 5) % 10);
            }
        }
        return new string(chars);
    }

    /// <summary>
    /// The text cut to at most max characters.
    /// </summary>
    public static string Truncate(string text, int max)
    {
        text = text ?? "";
        return text.Length > max ? text.Substring(0, max) : text;
    }
}
