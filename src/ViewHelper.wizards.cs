using Android.Views;

internal static partial class ViewHelper
{
    public static string getString(string key) { return Translate(key); }
    public static string GetTestoByKey(string key) { return Translate(key); }
    public static void SetTestoByKey(View root, int id, string key) { SetText(root, id, key); }
    public static void AssignButton(View root, int id, string key) { SetText(root, id, key); }
}
