/*
 * Serializes a report with three decimal values, a note, an address, an optional bitmap, photos
 * and tags into one record. The record also holds the device, user and company identifiers and the
 * AppState fields, and is saved to a file named by a new GUID. Nothing is sent from here, and
 * Export returns false only when the file write fails. Temporary photo files are deleted after a
 * successful write.
 */
using SelneRex.Classi;
using SelneRex.Structs;
using System;
using System.Collections.Generic;

class ImageReportExporter
{
    public bool Export(Android.App.Activity activity, short typeCode, short subtypeCode, string text1, string text2, DateTime date, decimal value1, decimal value2, decimal value3, string note, bool includeBitmap, Android.Graphics.Bitmap bitmap, List<Immagine> immagini_temporanee, List<Immagine> immagini_temporanee_panoramiche, List<string> values, string address)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(63519), StringResources.Lookup(63527));
        builder.AddString(StringResources.Lookup(65334), AppState.DeviceIdCode);
        builder.AddString(StringResources.Lookup(65273), AppState.UserId);
        builder.AddString(StringResources.Lookup(65294), AppState.du);
        builder.AddInt16(StringResources.Lookup(65430), typeCode);
        builder.AddInt16(StringResources.Lookup(65361), subtypeCode);
        builder.AddString(StringResources.Lookup(65507), text1);
        builder.AddString(StringResources.Lookup(65344), text2);
        builder.AddDateTime(StringResources.Lookup(65531), date);
        builder.AddString(StringResources.Lookup(65327), AppState.CompanyId);
        // The local and UTC stamps come from two DateTime.Now calls, so they may differ slightly.
        builder.AddDateTime(StringResources.Lookup(65522), DateTime.Now);
        builder.AddDateTime(StringResources.Lookup(65483), DateTime.Now.ToUniversalTime());
        builder.AddString(StringResources.Lookup(65492), AppState.cy);
        builder.AddString(StringResources.Lookup(65383), AppState.cz);
        builder.AddDecimal(StringResources.Lookup(63498), value1);
        // value3 is added before value2, and each goes under its own key.
        builder.AddDecimal(StringResources.Lookup(65449), value3);
        builder.AddDecimal(StringResources.Lookup(65397), value2);
        builder.AddString(StringResources.Lookup(65395), note);
        builder.AddString(StringResources.Lookup(65378), address);
        // includeBitmap and bitmap are passed on to Dialogs.PackSignatureAndPhotos together with both photo lists.
        builder.AddString(StringResources.Lookup(63584), Dialogs.PackSignatureAndPhotos(includeBitmap, bitmap, immagini_temporanee, immagini_temporanee_panoramiche));
        builder.AddString(StringResources.Lookup(65440), Dialogs.PackTags(values));

        Guid guid = Guid.NewGuid();
        // A new GUID on each call keeps every saved report in its own file, and the name ends with
        // a looked-up suffix.
        if (!FileRW.WriteAllBytes(guid.ToString() + StringResources.Lookup(65342), builder.Serialize()))
            return false;

        FileRW.Delete(immagini_temporanee);
        FileRW.Delete(immagini_temporanee_panoramiche);
        return true;
    }
}
