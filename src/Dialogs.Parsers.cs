/// <summary>
/// The lenient parsers RecordReader uses; they are TextParser's.
/// </summary>
internal static partial class Dialogs
{
    public static int m(string text) { return TextParser.ToInt(text); }
    public static long n(string text) { return TextParser.ToLong(text); }
    public static short o(string text) { return TextParser.ToShort(text); }
    public static byte p(string text) { return TextParser.ToByte(text); }
}
