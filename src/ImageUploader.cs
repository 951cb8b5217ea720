/*
 * Converts a bitmap to JPEG bytes with Dialogs.ToJpegBytes and stores it, along with its name and
 * the identity and time fields, in a new file instead of sending it.
 */
using System;
using Android.App;
using Android.Graphics;

using SelneRex.Classi;

class ImageUploader
{
    public bool Upload(Activity activity, Bitmap immagine, string nome)
    {
        // The image is encoded before the record is built, so the encoding work is done even if
        // the write later fails.
        byte[] dati = Dialogs.ToJpegBytes(immagine);

        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(2016), StringResources.Lookup(2034));
        rich.AddString(StringResources.Lookup(101), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(88), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(40), AppState.CompanyId);
        rich.AddDateTime(StringResources.Lookup(68), DateTime.Now);
        rich.AddDateTime(StringResources.Lookup(109), DateTime.Now.ToUniversalTime());
        rich.AddInt32(StringResources.Lookup(77), AppState.cy);
        rich.AddString(StringResources.Lookup(51), AppState.cz);
        rich.AddString(StringResources.Lookup(96), nome);
        rich.AddBytes(StringResources.Lookup(63), dati);

        // The file name is a looked-up prefix, then a fresh GUID, then a looked-up suffix, so each
        // call writes a distinct file. The returned flag is the result of the write.
        string prefisso = StringResources.Lookup(134);
        Guid id = Guid.NewGuid();
        return FileRW.WriteAllBytes(prefisso + id.ToString() + StringResources.Lookup(145), rich.Serialize());
    }
}
