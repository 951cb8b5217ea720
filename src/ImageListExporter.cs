/*
 * Saves a record that carries photos but no bitmap. It has the same identity, timestamp and
 * AppState fields as the report exporters, plus the caller's texts, date, note, address, photos
 * and tags, and is serialized and written to a GUID-named file instead of being sent. No bitmap is
 * packed, because PackSignatureAndPhotos is given false and null. The temporary image files are
 * removed only after the write has succeeded.
 */
using SelneRex.Classi;
using SelneRex.Structs;
using System;
using System.Collections.Generic;

class ImageListExporter
{
    public bool Export(Android.App.Activity activity, short typeCode, short subtypeCode, string text1, string text2, DateTime date, string note, List<Immagine> immagini_temporanee, List<Immagine> immagini_temporanee_panoramiche, List<string> values, string address)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(63660), StringResources.Lookup(63703));
        builder.AddString(StringResources.Lookup(63795), AppState.DeviceIdCode);
        builder.AddString(StringResources.Lookup(63840), AppState.UserId);
        builder.AddString(StringResources.Lookup(63938), AppState.du);
        builder.AddInt16(StringResources.Lookup(63860), typeCode);
        builder.AddInt16(StringResources.Lookup(64003), subtypeCode);
        builder.AddString(StringResources.Lookup(63973), text1);
        builder.AddString(StringResources.Lookup(63763), text2);
        builder.AddDateTime(StringResources.Lookup(63776), date);
        builder.AddString(StringResources.Lookup(63815), AppState.CompanyId);
        // Two separate DateTime.Now reads supply the local and UTC times, so the two values can
        // differ by the gap between the calls.
        builder.AddDateTime(StringResources.Lookup(63994), DateTime.Now);
        builder.AddDateTime(StringResources.Lookup(63831), DateTime.Now.ToUniversalTime());
        builder.AddString(StringResources.Lookup(63915), AppState.cy);
        builder.AddString(StringResources.Lookup(63903), AppState.cz);
        builder.AddString(StringResources.Lookup(63887), note);
        builder.AddString(StringResources.Lookup(63929), address);
        builder.AddString(StringResources.Lookup(63894), Dialogs.PackSignatureAndPhotos(false, null, immagini_temporanee, immagini_temporanee_panoramiche));
        builder.AddString(StringResources.Lookup(63822), Dialogs.PackTags(values));

        Guid guid = Guid.NewGuid();
        // On a failed write the method returns before the deletes run, so the temporary images
        // stay on disk.
        if (!FileRW.WriteAllBytes(guid.ToString() + StringResources.Lookup(63945), builder.Serialize()))
            return false;

        FileRW.Delete(immagini_temporanee);
        FileRW.Delete(immagini_temporanee_panoramiche);
        return true;
    }
}
