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
}
