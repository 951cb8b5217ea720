using Android.Views;

namespace SelneRex.Classi
{
    internal static class Extensions_Int
    {
        /// <summary>
        /// Minutes as hours:minutes, e.g. 135 gives "2:15".
        /// </summary>
        public static string ToOreMinuti(this int minutes)
        {
            return (minutes / 60) + ":" + (System.Math.Abs(minutes) % 60).ToString("00");
        }

        public static bool IsValorizzato(this int value) { return value != 0; }
    }

    internal static class Extensions_Decimal
    {
        public static bool IsValorizzato(this decimal value) { return value != 0m; }
    }

    internal static class Extensions_Bool
    {
        public static string ToStringSiNo(this bool value) { return value ? "S" : "N"; }
    }

    /// <summary>
    /// Extension names of the ViewHelper, Dialogs and TextParser functions.
    /// </summary>
    internal static class ViewExtensions
    {
        public static void SetViewText(this View view, int id, string text) { ViewHelper.SetText(view, id, text); }
        public static void SetViewVisibility(this View view, int id, bool visible) { Dialogs.SetVisible(view, id, visible); }
        public static bool IsValorizzata(this string text) { return TextParser.HasText(text); }
        public static bool IsNotEmpty(this string text) { return TextParser.HasText(text); }
    }
}
