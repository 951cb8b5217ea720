using Android.App;
using Android.Views;
using SelneRex.Classi;

internal static partial class Dialogs
{
    public static void SetVisible(View root, int id, bool visible)
    {
        root.FindViewById<View>(id).Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
    }

    public static void am(View root, int id, bool visible) { SetVisible(root, id, visible); }

    public static string Format(System.DateTime date) { return date.ToShortDateTimeString(); }

    public static string @as(string line1, string line2, string line3, string line4) { return FormatAddress(line1, line2, line3, line4); }

    /// <summary>
    /// After a failed exchange with the server.
    /// </summary>
    public static void ShowLastError(Activity activity) { ShowConnectionError(activity); }
}
