using System.Collections.Generic;
using SelneRex.Structs;
using Android.App;
using Android.Views;

internal static partial class Dialogs
{
    /// <summary>
    /// Which contacts a vehicle checklist lists (ChecklistFragment.GetRecordsForCode); a is none.
    /// </summary>
    public enum FilterMode
    {
        a, b, c, d, e, f, g, h, i, j, k,
        None = a, Delivery = b, AuthorPickup = f, AuthorDelivery = g, AuthorBoth = h,
        ObserverPickup = i, ObserverDelivery = j, ObserverBoth = k
    }

    public static void i(Activity activity, string text) { ShowMessage(activity, text); }

    /// <summary>
    /// A request that did not go through: the server could not be reached or refused it.
    /// </summary>
    public static void ShowError(Activity activity) { ShowConnectionError(activity); }

    public static void k(Activity activity) { ShowError(activity); }

    /// <summary>
    /// The address lines that hold text, in order, one space apart.
    /// </summary>
    public static string FormatAddress(string line1, string line2, string line3, string line4)
    {
        List<string> lines = new List<string>();
        foreach (string line in new[] { line1, line2, line3, line4 })
        {
            if (TextParser.HasText(line))
            {
                lines.Add(line.Trim());
            }
        }
        return string.Join(" ", lines);
    }

    public static bool ab(Activity activity) { return IsConnected(activity); }

    /// <summary>
    /// The checklist's pictures under the section (tractor or trailer) they belong to.
    /// </summary>
    public static byte[] bc(List<Immagine> images, string section)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString("SEZIONE", section);
        builder.AddBytes("IMMAGINI", SerializeImages(images));
        return builder.Serialize();
    }
}
