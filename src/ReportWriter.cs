/*
 * Saves a form with two yes/no flags, a date, and four groups of two texts and two short numbers,
 * along with the device, user, company and AppState fields and the packed photos. Everything goes
 * into one serialized record in a new GUID-named file. Unlike the report exporters, it packs
 * photos through Dialogs.PackPhotos with no bitmap and adds no tag list. The temporary photo files
 * are deleted only after the write succeeds; a failed write returns false and leaves them in
 * place.
 */
using SelneRex.Classi;
using SelneRex.Structs;
using System;
using System.Collections.Generic;

class ReportWriter
{
    public bool Write(Android.App.Activity activity, short typeCode, short subtypeCode, bool flag1, bool flag2, string text1, DateTime date, string text2, string text3, short number1, short number2, string text4, string text5, short number3, short number4, string text6, string text7, short number5, short number6, string text8, string text9, short number7, short number8, List<Immagine> immagini_temporanee, List<Immagine> immagini_temporanee_panoramiche, string text10)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(64178), StringResources.Lookup(64186));
        builder.AddString(StringResources.Lookup(64246), AppState.DeviceIdCode);
        builder.AddString(StringResources.Lookup(64783), AppState.UserId);
        builder.AddString(StringResources.Lookup(64791), AppState.du);
        builder.AddInt16(StringResources.Lookup(64602), typeCode);
        builder.AddInt16(StringResources.Lookup(64632), subtypeCode);
        builder.AddString(StringResources.Lookup(64012), AppState.CompanyId);
        // The local and UTC times are read by separate DateTime.Now calls and may differ slightly.
        builder.AddDateTime(StringResources.Lookup(64023), DateTime.Now);
        builder.AddDateTime(StringResources.Lookup(58290), DateTime.Now.ToUniversalTime());
        builder.AddString(StringResources.Lookup(58303), AppState.cy);
        builder.AddString(StringResources.Lookup(64086), AppState.cz);
        // The flags are stored as strings made by Extensions_Bool.ToStringSiNo, not as boolean
        // fields.
        builder.AddString(StringResources.Lookup(64098), Extensions_Bool.ToStringSiNo(flag1));
        builder.AddString(StringResources.Lookup(64645), Extensions_Bool.ToStringSiNo(flag2));
        builder.AddString(StringResources.Lookup(64655), text1);
        builder.AddDateTime(StringResources.Lookup(58364), date);
        // From here the fields follow a pattern of two strings then two Int16 values, repeated
        // four times, and end with text10.
        builder.AddString(StringResources.Lookup(64523), text2);
        builder.AddString(StringResources.Lookup(64802), text3);
        builder.AddInt16(StringResources.Lookup(64887), number1);
        builder.AddInt16(StringResources.Lookup(64541), number2);
        builder.AddString(StringResources.Lookup(64576), text4);
        builder.AddString(StringResources.Lookup(58314), text5);
        builder.AddInt16(StringResources.Lookup(58335), number3);
        builder.AddInt16(StringResources.Lookup(58219), number4);
        builder.AddString(StringResources.Lookup(58264), text6);
        builder.AddString(StringResources.Lookup(64028), text7);
        builder.AddInt16(StringResources.Lookup(64049), number5);
        builder.AddInt16(StringResources.Lookup(64664), number6);
        builder.AddString(StringResources.Lookup(64757), text8);
        builder.AddString(StringResources.Lookup(64112), text9);
        builder.AddInt16(StringResources.Lookup(64141), number7);
        builder.AddInt16(StringResources.Lookup(64404), number8);
        builder.AddString(StringResources.Lookup(64441), text10);
        builder.AddString(StringResources.Lookup(64107), Dialogs.PackPhotos(immagini_temporanee, immagini_temporanee_panoramiche));

        Guid guid = Guid.NewGuid();
        // The file name is a fresh GUID plus a looked-up suffix, so each call writes a new file
        // and never overwrites an earlier one.
        if (!FileRW.WriteAllBytes(guid.ToString() + StringResources.Lookup(64450), builder.Serialize()))
            return false;

        FileRW.Delete(immagini_temporanee);
        FileRW.Delete(immagini_temporanee_panoramiche);
        return true;
    }
}
