using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using SelneRex.Structs;
using Android.Views;
using SelneRex.Classi;
using Android.Content;
using Android.Graphics;
using Android.Widget;

/// <summary>
/// The app's messages, its link to the server and its shared packing helpers.
/// </summary>
internal static partial class Dialogs
{
    /// <summary>
    /// The server's address: the app's setting, unless the environment names another.
    /// </summary>
    public static string ServiceAddress
    {
        get { return Address("SELNEREX_SERVICE_ADDRESS", Resource.String.service_address); }
    }

    /// <summary>
    /// The lookup service's address, set the same way.
    /// </summary>
    public static string LookupAddress
    {
        get { return Address("SELNEREX_LOOKUP_ADDRESS", Resource.String.lookup_address); }
    }

    private static string Address(string variable, int setting)
    {
        string address = Environment.GetEnvironmentVariable(variable);
        return TextParser.HasText(address) ? address : Application.Context.Resources.GetString(setting);
    }

    /// <summary>
    /// Demo mode is a setting of the app: it works on no saved data.
    /// </summary>
    public static bool IsDemoMode()
    {
        return Application.Context.Resources.GetString(Resource.String.demo_mode) == "true";
    }

    /// <summary>
    /// Whether the device has a network at all; whether the server answers shows at the send.
    /// </summary>
    public static bool IsConnected(Activity activity)
    {
        return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
    }

    public static bool IsOnline(Activity activity) { return IsConnected(activity); }

    public static void ClearCache()
    {
        MonkeyCache.FileStore.Barrel.Current.EmptyAll();
    }

    public static void ShowMessage(Activity activity, string text)
    {
        new NoticeDialog(activity, text).Show(activity.FragmentManager, "message");
    }

    /// <summary>
    /// A warning does not stop the user: it shows for a while over the page.
    /// </summary>
    public static void ShowWarning(Activity activity, string text)
    {
        Toast.MakeText(activity, text, ToastLength.Long).Show();
    }

    public static void ShowConnectionError(Activity activity)
    {
        ShowMessage(activity, ViewHelper.Translate("errore_connessione"));
    }

    public static void ShowInfo(Activity activity, string text)
    {
        new ConfirmDialogFragment(activity, text).Show(activity.FragmentManager, "info");
    }

    /// <summary>
    /// A kind as the server names it; an unknown name is None.
    /// </summary>
    public static FeatureFlags.ItemKind ParseKind(string text)
    {
        FeatureFlags.ItemKind kind;
        return Enum.TryParse(text, true, out kind) ? kind : FeatureFlags.ItemKind.None;
    }

    /// <summary>
    /// The pictures as a table with one row per picture: its key, file name and file bytes. A
    /// camera picture has no path, only its URI: it is read through the content resolver.
    /// </summary>
    public static byte[] SerializeImages(List<Immagine> images)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.RegisterKey("KEY", RecordBuilder.ValueKind.String);
        builder.RegisterKey("NOMEFILE", RecordBuilder.ValueKind.String);
        builder.RegisterKey("IMG", RecordBuilder.ValueKind.Bytes);
        foreach (Immagine image in images)
        {
            builder.ClearValues();
            builder.SetString("KEY", image.Key);
            builder.SetString("NOMEFILE", image.FilePath != null ? Path.GetFileName(image.FilePath) : image.FileUri?.LastPathSegment ?? "");
            builder.SetBytes("IMG", ImageBytes(image));
            builder.FlushPayload();
        }
        return builder.Serialize();
    }

    /// <summary>
    /// The picture's file, or what its URI names; none where the file is missing.
    /// </summary>
    private static byte[] ImageBytes(Immagine image)
    {
        if (image.FilePath != null)
        {
            return File.Exists(image.FilePath) ? File.ReadAllBytes(image.FilePath) : new byte[0];
        }
        MemoryStream bytes = new MemoryStream();
        try
        {
            using (Stream stream = Application.Context.ContentResolver.OpenInputStream(image.FileUri))
            {
                stream.CopyTo(bytes);
            }
        }
        catch (Java.IO.FileNotFoundException)
        {
        }
        return bytes.ToArray();
    }

    /// <summary>
    /// Which contacts a vehicle checklist lists (ChecklistFragment.GetRecordsForCode); a is none.
    /// </summary>
    public enum FilterMode
    {
        a, b, c, d, e, f, g, h, i, j, k,
        None = a, Delivery = b, AuthorPickup = f, AuthorDelivery = g, AuthorBoth = h,
        ObserverPickup = i, ObserverDelivery = j, ObserverBoth = k
    }

    /// <summary>
    /// A request that did not go through: the server could not be reached or refused it.
    /// </summary>
    public static void ShowError(Activity activity) { ShowConnectionError(activity); }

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

    /// <summary>
    /// The checklist's pictures under the section (tractor or trailer) they belong to.
    /// </summary>
    public static byte[] PackSection(List<Immagine> images, string section)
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
        double toRadians = Math.PI / 180;
        double dLat = (double)(latitude2 - latitude1) * toRadians;
        double dLon = (double)(longitude2 - longitude1) * toRadians;
        double h = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos((double)latitude1 * toRadians) * Math.Cos((double)latitude2 * toRadians) * Math.Pow(Math.Sin(dLon / 2), 2);
        return 2 * 6371000 * Math.Asin(Math.Sqrt(h));
    }

    public static double DistanceInMeters(decimal latitude1, decimal longitude1, decimal latitude2, decimal longitude2)
    {
        return Distance(latitude1, longitude1, latitude2, longitude2);
    }

    public static void SetVisible(View root, int id, bool visible)
    {
        root.FindViewById<View>(id).Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
    }

    public static string Format(DateTime date) { return date.ToShortDateTimeString(); }

    /// <summary>
    /// After a failed exchange with the server.
    /// </summary>
    public static void ShowLastError(Activity activity) { ShowConnectionError(activity); }

    /// <summary>
    /// Closes the soft keyboard of the activity's window through the input method service.
    /// </summary>
    public static void HideKeyboard(Context context)
    {
        Android.Views.InputMethods.InputMethodManager manager = (Android.Views.InputMethods.InputMethodManager)context.GetSystemService(Context.InputMethodService);
        manager.HideSoftInputFromWindow(((Activity)context).Window.DecorView.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
    }

    public static void ChiudiTastiera(Context context) { HideKeyboard(context); }

    public static string LookupDescription(FeatureFlags.ItemKind kind, string code) { return GetKindDescription(kind, code); }

    public static bool CheckCameraPermission(Activity activity) { return PermessiConcessi(activity); }
    public static bool CheckStoragePermission(Activity activity) { return RemainingStorageForCameraPicture(activity); }

    /// <summary>
    /// A packed payload. Newer requests carry it as bytes; older ones, made for the web service,
    /// as Base64 text.
    /// </summary>
    public struct Packed
    {
        private readonly byte[] bytes;

        public Packed(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public static implicit operator byte[](Packed packed) { return packed.bytes ?? new byte[0]; }
        public static implicit operator string(Packed packed) { return Convert.ToBase64String(packed); }
    }

    public static Packed PackImageList(List<Immagine> images) { return new Packed(SerializeImages(images)); }

    /// <summary>
    /// The picture as JPEG bytes.
    /// </summary>
    public static byte[] ToJpegBytes(Bitmap image)
    {
        MemoryStream stream = new MemoryStream();
        image.Compress(Bitmap.CompressFormat.Jpeg, 90, stream);
        return stream.ToArray();
    }

    public static void ShowNativeAlert(Activity activity, string text)
    {
        new DetailDialog(activity, text).Show(activity.FragmentManager, "alert");
    }

    public static void ShowMiddleToast(Activity activity, string text)
    {
        Toast.MakeText(activity, text, ToastLength.Short).Show();
    }

    // Pictures: permissions are asked with request code 110, whose answer MainActivity hands on.
    public const int CameraMinSdk = 20;
    public const int ExternalCameraMinSdk = 20;

    public static int GetSdkVersion() { return AppState.AndroidSDKNumber; }

    public static bool PermessiConcessi(Activity activity)
    {
        string[] permissions = { Android.Manifest.Permission.Camera, Android.Manifest.Permission.WriteExternalStorage };
        foreach (string permission in permissions)
        {
            if (activity.CheckSelfPermission(permission) != Android.Content.PM.Permission.Granted)
            {
                activity.RequestPermissions(permissions, 110);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Room for one more picture: at least 10 MB free where the pictures go.
    /// </summary>
    public static bool RemainingStorageForCameraPicture(Activity activity)
    {
        return new DriveInfo(Path.GetFullPath(activity.FilesDir.AbsolutePath)).AvailableFreeSpace > 10L * 1024 * 1024;
    }

    /// <summary>
    /// The codes of a kind, from the categories downloaded at login.
    /// </summary>
    public static List<CodiceDescrizione> GetCodeList(FeatureFlags.ItemKind kind)
    {
        List<CodiceDescrizione> list = new List<CodiceDescrizione>();
        foreach (FeatureFlags.ItemRecord record in FeatureFlags.ItemRecords)
        {
            if (record.Kind == kind)
            {
                list.Add(new CodiceDescrizione { Codice = record.Title, Descrizione = record.Subtitle });
            }
        }
        return list;
    }

    public static List<CodiceDescrizione> getSigilli(FeatureFlags.ItemKind kind) { return GetCodeList(kind); }

    public static string GetKindDescription(FeatureFlags.ItemKind kind, string code)
    {
        foreach (CodiceDescrizione row in GetCodeList(kind))
        {
            if (row.Codice == code)
            {
                return row.Descrizione;
            }
        }
        return "";
    }

    /// <summary>
    /// The hint and label of a counted field: its label and detail.
    /// </summary>
    public static void GetCountedLabels(int id, ref string hint, ref string label)
    {
        foreach (FeatureFlags.CountedRecord record in FeatureFlags.CountedRecords)
        {
            if (record.Count == id)
            {
                hint = record.Label;
                label = record.Detail;
                return;
            }
        }
    }

    /// <summary>
    /// A wizard's title: the code of the record with that id.
    /// </summary>
    public static string GetRecordCode(int recordId)
    {
        foreach (AppState2.Record record in AppState2.Records)
        {
            if (record.Id == recordId)
            {
                return record.Code;
            }
        }
        return "";
    }

    public static string DescribeRecord(AppState2.Record record) { return record.Code + " " + record.Title; }

    /// <summary>
    /// The three flags of a totals block as S/N, in order.
    /// </summary>
    public static string DescribeFlags(bool first, bool second, bool third)
    {
        return Extensions_Bool.ToStringSiNo(first) + Extensions_Bool.ToStringSiNo(second) + Extensions_Bool.ToStringSiNo(third);
    }

    /// <summary>
    /// Reads a totals block kept in an item's extra text as kind;amount;total;flag;flag;flag.
    /// found is false when the text holds none; empty when it holds the kind alone.
    /// </summary>
    public static void ParseFlags(string text, ref bool found, ref bool empty, ref string kind, ref decimal amount, ref decimal total, ref bool first, ref bool second, ref bool third)
    {
        string[] parts = (text ?? "").Split(';');
        found = TextParser.HasText(text);
        if (!found)
        {
            return;
        }
        kind = parts[0];
        empty = parts.Length < 6;
        if (empty)
        {
            return;
        }
        amount = TextParser.ParseDecimal(parts[1]);
        total = TextParser.ParseDecimal(parts[2]);
        first = TextParser.ParseFlag(parts[3]);
        second = TextParser.ParseFlag(parts[4]);
        third = TextParser.ParseFlag(parts[5]);
    }

    public static byte[] PackImages(List<Immagine> images) { return SerializeImages(images); }

    /// <summary>
    /// One row of named parts: a picture list as the SerializeImages table, a bitmap as JPEG bytes
    /// (empty when not taken).
    /// </summary>
    private static byte[] PackParts(params object[] parts)
    {
        RecordBuilder builder = new RecordBuilder();
        for (int index = 0; index < parts.Length; index += 2)
        {
            object part = parts[index + 1];
            byte[] bytes = part is List<Immagine> images ? SerializeImages(images) : part is Bitmap bitmap ? ToJpegBytes(bitmap) : new byte[0];
            builder.AddBytes((string)parts[index], bytes);
        }
        return builder.Serialize();
    }

    /// <summary>
    /// The signature (when taken) with the photos and the attachments.
    /// </summary>
    public static Packed PackSignatureAndPhotos(bool withSignature, Bitmap signature, List<Immagine> photos, List<Immagine> attachments)
    {
        return new Packed(PackParts("FIRMA", withSignature ? signature : null, "FOTO", photos, "ALLEGATI", attachments));
    }

    public static Packed PackPhotos(List<Immagine> photos, List<Immagine> others)
    {
        return new Packed(PackParts("FOTO", photos, "ALTRE", others));
    }

    public static byte[] BuildImagePackage(bool hasFirst, Bitmap first, bool hasSecond, Bitmap second, bool hasThird, Bitmap third,
        List<Immagine> photos, List<Immagine> documents, List<Immagine> attachments, List<Immagine> thumbnails)
    {
        return PackParts("FIRMA1", hasFirst ? first : null, "FIRMA2", hasSecond ? second : null, "FIRMA3", hasThird ? third : null,
            "FOTO", photos, "DOCUMENTI", documents, "ALLEGATI", attachments, "MINIATURE", thumbnails);
    }

    /// <summary>
    /// The tags (or instrument values) as a table with one row per value.
    /// </summary>
    public static Packed PackTags(List<string> tags)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.RegisterKey("VALORE", RecordBuilder.ValueKind.String);
        foreach (string tag in tags)
        {
            builder.ClearValues();
            builder.SetString("VALORE", tag);
            builder.FlushPayload();
        }
        return new Packed(builder.Serialize());
    }
}
