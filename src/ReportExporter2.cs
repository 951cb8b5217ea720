/*
 * Builds a report record with no caller text or date fields. It holds the identifiers, the type
 * and subtype codes, the current timestamps, the AppState values, three decimals, the note, the
 * address, the packed bitmap and photos, and the tags. The record is serialized and written to a
 * GUID-named file, and the temporary photo files are deleted only after that write succeeds.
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

class ReportExporter2
{
    public bool Export(Android.App.Activity activity, short typeCode, short subtypeCode, decimal value1, decimal value2, decimal value3, string note, bool includeBitmap, Bitmap bitmap, List<Immagine> immagini_temporanee, List<Immagine> immagini_temporanee_panoramiche, List<string> values, string address)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(63233), StringResources.Lookup(63241));
        builder.AddString(StringResources.Lookup(63181), AppState.DeviceIdCode);
        builder.AddString(StringResources.Lookup(63373), AppState.UserId);
        builder.AddString(StringResources.Lookup(61591), AppState.du);
        builder.AddInt16(StringResources.Lookup(61571), typeCode);
        builder.AddInt16(StringResources.Lookup(63314), subtypeCode);
        builder.AddString(StringResources.Lookup(63178), AppState.CompanyId);
        // Local and UTC times come from two DateTime.Now reads, so they may differ by the gap
        // between them.
        builder.AddDateTime(StringResources.Lookup(63165), DateTime.Now);
        builder.AddDateTime(StringResources.Lookup(61602), DateTime.Now.ToUniversalTime());
        builder.AddString(StringResources.Lookup(63366), AppState.cy);
        builder.AddString(StringResources.Lookup(63292), AppState.cz);
        builder.AddDecimal(StringResources.Lookup(61648), value1);
        // value3 comes before value2 in the record, and each keeps its own key.
        builder.AddDecimal(StringResources.Lookup(63207), value3);
        builder.AddDecimal(StringResources.Lookup(63334), value2);
        builder.AddString(StringResources.Lookup(61581), note);
        builder.AddString(StringResources.Lookup(63189), address);
        builder.AddString(StringResources.Lookup(61669), Dialogs.PackSignatureAndPhotos(includeBitmap, bitmap, immagini_temporanee, immagini_temporanee_panoramiche));
        builder.AddString(StringResources.Lookup(63198), Dialogs.PackTags(values));

        Guid guid = Guid.NewGuid();
        // Returning here skips the deletes below, so the temporary images stay on disk when the
        // file cannot be written.
        if (!FileRW.WriteAllBytes(guid.ToString() + StringResources.Lookup(63304), builder.Serialize()))
            return false;

        FileRW.Delete(immagini_temporanee);
        FileRW.Delete(immagini_temporanee_panoramiche);
        return true;
    }
}
