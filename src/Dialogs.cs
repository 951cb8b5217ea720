using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using SelneRex.Structs;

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
        get
        {
            string address = Environment.GetEnvironmentVariable("SELNEREX_SERVICE_ADDRESS");
            return TextParser.HasText(address) ? address : Application.Context.Resources.GetString(Resource.String.service_address);
        }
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
        Android.Widget.Toast.MakeText(activity, text, Android.Widget.ToastLength.Long).Show();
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
    /// The pictures as a table with one row per picture: its key, file name and file bytes.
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
            builder.SetString("NOMEFILE", Path.GetFileName(image.FilePath ?? ""));
            builder.SetBytes("IMG", File.Exists(image.FilePath ?? "") ? File.ReadAllBytes(image.FilePath) : new byte[0]);
            builder.FlushPayload();
        }
        return builder.Serialize();
    }
}
