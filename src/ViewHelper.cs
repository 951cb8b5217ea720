using Android.Views;
using Android.Widget;
using Android.App;
using Android.Content;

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

    public static void SetHint(View root, int id, string key)
    {
        root.FindViewById<TextView>(id).Hint = Translate(key);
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

    /// <summary>
    /// The callers always pass 4, a layout hint that the stand-in does not draw.
    /// </summary>
    public static void SetText(View root, int id, string key, int lines) { SetText(root, id, key); }

    public static void Localize(View root, int id, string key) { SetText(root, id, key); }

    public static string Riferito(string key) { return Translate(key); }

    public static void SetTextView(View root, int id, string key) { SetText(root, id, key); }
    public static void SetOptionText(View root, int id, string key) { SetText(root, id, key); }
    public static void SetRadioButtonText(View root, int id, string key) { SetText(root, id, key); }
    public static void ImpostaTesto(View root, int id, string key) { SetText(root, id, key); }
    public static void ImpostaPulsante(View root, int id, string key) { SetText(root, id, key); }

    /// <summary>
    /// Keeps a setting in the app's preferences, in the file named by its scope.
    /// </summary>
    public static void SaveValue(string settingKey, string scopeKey, string value)
    {
        Application.Context.GetSharedPreferences(scopeKey, FileCreationMode.Private).Edit().PutString(settingKey, value).Apply();
    }

    public static string getString(string key) { return Translate(key); }
    public static string GetTestoByKey(string key) { return Translate(key); }
    public static void SetTestoByKey(View root, int id, string key) { SetText(root, id, key); }
    public static void AssignButton(View root, int id, string key) { SetText(root, id, key); }
}
