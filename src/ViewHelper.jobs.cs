using Android.Views;

internal static partial class ViewHelper
{
    public static string a(string key) { return Translate(key); }
    public static void a(View root, int id, string key) { SetText(root, id, key); }
    public static void b(View root, int id, string key) { SetText(root, id, key); }

    // The callers' fourth argument (always 4) changes nothing here.
    public static void SetText(View root, int id, string key, int x)
    {
        SetText(root, id, key);
    }

    /// <summary>
    /// A number in the code's hidden format; a format that .NET cannot read (a hidden string is a
    /// token here) gives the plain number.
    /// </summary>
    public static string FormatNumber(decimal value, string format)
    {
        try
        {
            return value.ToString(format);
        }
        catch (System.FormatException)
        {
            return value.ToString();
        }
    }
}
