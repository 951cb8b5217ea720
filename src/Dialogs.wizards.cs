using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using SelneRex.Structs;

internal static partial class Dialogs
{
    public static void ShowNativeAlert(Activity activity, string text)
    {
        new DetailDialog(activity, text).Show(activity.FragmentManager, "alert");
    }

    public static void ShowMiddleToast(Activity activity, string text)
    {
        Toast.MakeText(activity, text, ToastLength.Short).Show();
    }

    public static void y(Context context) { HideKeyboard(context); }

    // Pictures: permissions are asked with request code 110, whose answer MainActivity hands on.
    public const int StorageThresholdWhereHideCamera = 20;
    public const int StorageThresholdWhereHideExternalIntent = 20;

    public static int StorageInUsePerc() { return AppState.AndroidSDKNumber; }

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
    public static void ax(int id, ref string hint, ref string label)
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
    public static string h(int recordId)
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
        return SelneRex.Classi.Extensions_Bool.ToStringSiNo(first) + SelneRex.Classi.Extensions_Bool.ToStringSiNo(second) + SelneRex.Classi.Extensions_Bool.ToStringSiNo(third);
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
        first = TextParser.a(parts[3]);
        second = TextParser.a(parts[4]);
        third = TextParser.a(parts[5]);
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
            byte[] bytes = part is List<Immagine> images ? SerializeImages(images) : part is Bitmap bitmap ? ah(bitmap) : new byte[0];
            builder.AddBytes((string)parts[index], bytes);
        }
        return builder.Serialize();
    }

    /// <summary>
    /// The signature (when taken) with the photos and the attachments.
    /// </summary>
    public static Packed az(bool withSignature, Bitmap signature, List<Immagine> photos, List<Immagine> attachments)
    {
        return new Packed(PackParts("FIRMA", withSignature ? signature : null, "FOTO", photos, "ALLEGATI", attachments));
    }

    public static Packed bb(List<Immagine> photos, List<Immagine> others)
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
    public static Packed bd(List<string> tags)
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
