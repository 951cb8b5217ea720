/*
 * Builds an image report record and saves it to a new GUID-named file without trying to send it.
 * The record holds the account codes, local and UTC time, position, accuracy, text and reference.
 * The images are deleted only after the write succeeds; a failed write returns false and leaves
 * them in place.
 */
using System;
using System.Collections.Generic;

using Android.App;

using SelneRex.Classi;

internal class ImageReportSender
{
    public bool Send(Activity activity, string text, List<SelneRex.Structs.Immagine> images, string reference)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(7417), StringResources.Lookup(7425));
        builder.AddString(StringResources.Lookup(7526), AppState.companyCode);
        builder.AddString(StringResources.Lookup(7472), AppState.userCode);
        builder.AddString(StringResources.Lookup(7497), AppState.deviceCode);
        builder.AddDateTime(StringResources.Lookup(7504), DateTime.Now);
        builder.AddDateTime(StringResources.Lookup(7448), DateTime.Now.ToUniversalTime());
        builder.AddDecimal(StringResources.Lookup(7461), AppState.latitude);
        builder.AddDecimal(StringResources.Lookup(7400), AppState.longitude);
        builder.AddDecimal(StringResources.Lookup(7480), AppState.accuracy);
        builder.AddString(StringResources.Lookup(7383), text);
        builder.AddString(StringResources.Lookup(7412), reference);
        // All images travel in one byte field produced by PackImages, not one field per image.
        builder.AddBytes(StringResources.Lookup(7513), Dialogs.PackImages(images));

        Guid fileId = Guid.NewGuid();

        if (!FileRW.WriteAllBytes(fileId.ToString() + StringResources.Lookup(7495), builder.Serialize()))
        {
            return false;
        }

        FileRW.Delete(images);
        return true;
    }
}
