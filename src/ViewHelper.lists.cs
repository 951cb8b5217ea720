using Android.Views;

internal static partial class ViewHelper
{
    public static string a(string key) { return Translate(key); }

    public static void a(View root, int id, string key) { SetText(root, id, key); }

    /// <summary>
    /// The callers always pass 4, a layout hint that the stand-in does not draw.
    /// </summary>
    public static void SetText(View root, int id, string key, int lines) { SetText(root, id, key); }

    public static void Localize(View root, int id, string key) { SetText(root, id, key); }
}
