using Android.Content;

internal static partial class Dialogs
{
    /// <summary>
    /// Closes the soft keyboard; the stand-in shows none, so there is nothing to close.
    /// </summary>
    public static void HideKeyboard(Context context)
    {
    }

    public static void ChiudiTastiera(Context context) { HideKeyboard(context); }
}
