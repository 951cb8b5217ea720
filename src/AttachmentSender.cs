/*
 * Packs a subject, a process type, a note and a list of images into one record and writes it to a
 * new file instead of sending it. The images are removed through FileRW.Delete only after the
 * write succeeds. A failed write returns false and leaves the images in place.
 */
using System;
using System.Collections.Generic;
using Android.App;

using SelneRex.Classi;
using SelneRex.Structs;

class AttachmentSender
{
    public bool Send(Activity activity, string oggetto, int tipo_processo, List<Immagine> immagini, string note)
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(5311), StringResources.Lookup(5319));
        rich.AddString(StringResources.Lookup(231), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(7360), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(7342), AppState.CompanyId);
        rich.AddDateTime(StringResources.Lookup(5275), DateTime.Now);
        rich.AddDateTime(StringResources.Lookup(7351), DateTime.Now.ToUniversalTime());
        rich.AddInt32(StringResources.Lookup(5354), AppState.cy);
        rich.AddString(StringResources.Lookup(7388), AppState.cz);
        rich.AddInt32(StringResources.Lookup(5260), AppState.du);
        rich.AddString(StringResources.Lookup(7368), oggetto);
        rich.AddInt32(StringResources.Lookup(5289), tipo_processo);
        rich.AddString(StringResources.Lookup(7378), note);
        // Dialogs.PackImageList turns the whole image list into a single byte blob, which is
        // stored as one field.
        rich.AddBytes(StringResources.Lookup(5280), Dialogs.PackImageList(immagini));

        Guid id = Guid.NewGuid();
        // A fresh GUID goes into the file name, so repeated calls write separate files rather than
        // replacing an earlier one.
        if (!FileRW.WriteAllBytes(id.ToString() + StringResources.Lookup(5361), rich.Serialize()))
            return false;

        FileRW.Delete(immagini);
        return true;
    }
}
