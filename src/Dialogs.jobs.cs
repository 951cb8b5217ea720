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

    // ImagePickerFragment's names of the picture checks.
    public const int bca = StorageThresholdWhereHideCamera;
    public const int bcb = StorageThresholdWhereHideExternalIntent;
    public static bool v(Activity activity) { return PermessiConcessi(activity); }
    public static bool bu(Activity activity) { return RemainingStorageForCameraPicture(activity); }
    public static int bo() { return StorageInUsePerc(); }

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

    public static void ShowSaveError(Activity activity) { ShowError(activity); }

    public static bool ChecklistApplies(FilterMode mode, string code) { return ChecklistFragment.HasRows(mode, code); }

    public static bool HasChecklist(FilterMode mode, string code) { return ChecklistApplies(mode, code); }


    public static string FormatTitle(string title) { return title.ToUpper(); }

    public static string GetInfoText(string infoType) { return ViewHelper.Translate(infoType); }

    public static string FormatNote(AppState2.Note note)
    {
        return FormatAddress(note.Reference, note.AddressLine1, note.AddressLine2, note.AddressLine3);
    }

    /// <summary>
    /// The great-circle distance in metres between two positions in degrees.
    /// </summary>
    public static double Distance(decimal latitude1, decimal longitude1, decimal latitude2, decimal longitude2)
    {
        double toRadians = System.Math.PI / 180;
        double dLat = (double)(latitude2 - latitude1) * toRadians;
        double dLon = (double)(longitude2 - longitude1) * toRadians;
        double h = System.Math.Pow(System.Math.Sin(dLat / 2), 2) + System.Math.Cos((double)latitude1 * toRadians) * System.Math.Cos((double)latitude2 * toRadians) * System.Math.Pow(System.Math.Sin(dLon / 2), 2);
        return 2 * 6371000 * System.Math.Asin(System.Math.Sqrt(h));
    }

    public static double DistanceInMeters(decimal latitude1, decimal longitude1, decimal latitude2, decimal longitude2)
    {
        return Distance(latitude1, longitude1, latitude2, longitude2);
    }
}
