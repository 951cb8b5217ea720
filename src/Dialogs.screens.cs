using System.Collections.Generic;
using Android.App;
using Android.Content;
using SelneRex.Structs;

internal static partial class Dialogs
{
    /// <summary>
    /// Closes the soft keyboard; the stand-in shows none, so there is nothing to close.
    /// </summary>
    public static void HideKeyboard(Context context)
    {
    }

    public static void ChiudiTastiera(Context context) { HideKeyboard(context); }

    public static List<CodiceDescrizione> ae(FeatureFlags.ItemKind kind) { return GetCodeList(kind); }
    public static string af(FeatureFlags.ItemKind kind, string code) { return GetKindDescription(kind, code); }
    public static string LookupDescription(FeatureFlags.ItemKind kind, string code) { return GetKindDescription(kind, code); }

    public const int CameraMinSdk = StorageThresholdWhereHideCamera;
    public const int ExternalCameraMinSdk = StorageThresholdWhereHideExternalIntent;
    public static bool CheckCameraPermission(Activity activity) { return PermessiConcessi(activity); }
    public static bool CheckStoragePermission(Activity activity) { return RemainingStorageForCameraPicture(activity); }
    public static int GetSdkVersion() { return StorageInUsePerc(); }
}
