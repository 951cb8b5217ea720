using Android.Views;

internal static partial class ViewHelper
{
    public static string Riferito(string key) { return Translate(key); }

    public static void SetTextView(View root, int id, string key) { SetText(root, id, key); }
    public static void SetOptionText(View root, int id, string key) { SetText(root, id, key); }
    public static void SetRadioButtonText(View root, int id, string key) { SetText(root, id, key); }
    public static void ImpostaTesto(View root, int id, string key) { SetText(root, id, key); }
    public static void ImpostaPulsante(View root, int id, string key) { SetText(root, id, key); }
}
