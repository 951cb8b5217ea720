using Android.Views;
using Android.Widget;

/// <summary>
/// Texts of the screens. A key with no translation held shows as itself.
/// </summary>
internal static partial class ViewHelper
{
    public static string Translate(string key)
    {
        return key ?? "";
    }

    public static string Localize(string key) { return Translate(key); }

    /// <summary>
    /// Sets the translated text of the text view (a button too) with that id under root.
    /// </summary>
    public static void SetText(View root, int id, string key)
    {
        root.FindViewById<TextView>(id).Text = Translate(key);
    }

    public static void SetButtonText(View root, int id, string key) { SetText(root, id, key); }
}
