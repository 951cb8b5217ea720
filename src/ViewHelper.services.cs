using Android.App;
using Android.Content;

internal static partial class ViewHelper
{
    /// <summary>
    /// Keeps a setting in the app's preferences, in the file named by its scope.
    /// </summary>
    public static void SaveValue(string settingKey, string scopeKey, string value)
    {
        Application.Context.GetSharedPreferences(scopeKey, FileCreationMode.Private).Edit().PutString(settingKey, value).Apply();
    }
}
