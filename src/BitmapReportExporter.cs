/*
 * Builds one record from the caller's texts, date, values, note and address, plus the device, user
 * and company identifiers and several AppState fields. The record is serialized and written to a
 * new file named from a fresh GUID instead of being sent. The signature bitmap and photos are
 * packed by Dialogs.PackSignatureAndPhotos and the tag list by Dialogs.PackTags, and each is
 * stored as a single string field. The temporary photo files are deleted only after the write
 * succeeds, so a failed write leaves them on disk.
 */
using Android.Content;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Provider;
using SelneRex.Classi;
using SelneRex.Structs;
using System;
using System.Collections.Generic;

class BitmapReportExporter
{
    public bool Export(Android.App.Activity activity, short typeCode, short subtypeCode, string text1, string text2, DateTime date, string text3, decimal value1, decimal value2, decimal value3, string note, bool includeBitmap, Bitmap bitmap, List<Immagine> immagini_temporanee, List<Immagine> immagini_temporanee_panoramiche, List<string> values, string address)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(64749), StringResources.Lookup(64823));
        builder.AddString(StringResources.Lookup(65014), AppState.DeviceIdCode);
        builder.AddString(StringResources.Lookup(64987), AppState.UserId);
        builder.AddString(StringResources.Lookup(65003), AppState.du);
        builder.AddInt16(StringResources.Lookup(64739), typeCode);
        builder.AddInt16(StringResources.Lookup(64623), subtypeCode);
        builder.AddString(StringResources.Lookup(65035), text1);
        builder.AddString(StringResources.Lookup(64936), text2);
        builder.AddDateTime(StringResources.Lookup(64968), date);
        builder.AddString(StringResources.Lookup(64703), AppState.CompanyId);
        // Local time and UTC come from two separate DateTime.Now calls, so the two stamps can
        // differ by the time between those calls.
        builder.AddDateTime(StringResources.Lookup(64916), DateTime.Now);
        builder.AddDateTime(StringResources.Lookup(65180), DateTime.Now.ToUniversalTime());
        builder.AddString(StringResources.Lookup(64925), AppState.cy);
        builder.AddString(StringResources.Lookup(65106), AppState.cz);
        builder.AddDecimal(StringResources.Lookup(65144), value1);
        // value3 is written before value2, and each one still goes under its own key.
        builder.AddDecimal(StringResources.Lookup(65118), value3);
        builder.AddDecimal(StringResources.Lookup(64710), value2);
        builder.AddString(StringResources.Lookup(65165), text3);
        builder.AddString(StringResources.Lookup(64993), note);
        builder.AddString(StringResources.Lookup(65022), address);
        // Whether the bitmap is included is left to Dialogs.PackSignatureAndPhotos, driven by includeBitmap.
        builder.AddString(StringResources.Lookup(64963), Dialogs.PackSignatureAndPhotos(includeBitmap, bitmap, immagini_temporanee, immagini_temporanee_panoramiche));
        builder.AddString(StringResources.Lookup(65193), Dialogs.PackTags(values));

        // A new GUID on each call gives every saved record its own file name, and a looked-up
        // suffix is added to it.
        Guid guid = Guid.NewGuid();
        if (!FileRW.WriteAllBytes(guid.ToString() + StringResources.Lookup(64953), builder.Serialize()))
            return false;

        FileRW.Delete(immagini_temporanee);
        FileRW.Delete(immagini_temporanee_panoramiche);
        return true;
    }
}
