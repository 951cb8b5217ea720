using Android.Views;

internal static partial class ViewHelper
{
    public static void b(View root, int id, string key) { SetText(root, id, key); }

    public static void SetHint(View root, int id, string key)
    {
        root.FindViewById<Android.Widget.TextView>(id).Hint = Translate(key);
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
