/*
 * Builds a report record and writes it to a new GUID-named file, with no network send attempted.
 * The record holds the account codes, local and UTC time, position, accuracy, the caller's text,
 * detail, amount and reference, and the images packed into a single byte field. The source images
 * are deleted only after that write succeeds, so when it fails they stay on disk.
 */
using System;
using System.Collections.Generic;

using Android.App;

using SelneRex.Classi;

internal class ExtendedReportSender
{
    public bool Send(Activity activity, string text, string detail, decimal amount, List<SelneRex.Structs.Immagine> images, string reference)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(2371), StringResources.Lookup(2404));
        builder.AddString(StringResources.Lookup(2281), AppState.companyCode);
        builder.AddString(StringResources.Lookup(2273), AppState.userCode);
        builder.AddString(StringResources.Lookup(2360), AppState.deviceCode);
        builder.AddDateTime(StringResources.Lookup(2242), DateTime.Now);
        builder.AddDateTime(StringResources.Lookup(2299), DateTime.Now.ToUniversalTime());
        builder.AddDecimal(StringResources.Lookup(2266), AppState.latitude);
        builder.AddDecimal(StringResources.Lookup(2332), AppState.longitude);
        builder.AddDecimal(StringResources.Lookup(2344), AppState.accuracy);
        builder.AddString(StringResources.Lookup(2214), text);
        builder.AddString(StringResources.Lookup(2308), detail);
        builder.AddDecimal(StringResources.Lookup(2324), amount);
        builder.AddString(StringResources.Lookup(2359), reference);
        builder.AddBytes(StringResources.Lookup(2319), Dialogs.PackImages(images));

        // A fresh GUID per call keeps queued files from overwriting one another.
        Guid fileId = Guid.NewGuid();

        if (!FileRW.WriteAllBytes(fileId.ToString() + StringResources.Lookup(2256), builder.Serialize()))
        {
            return false;
        }

        FileRW.Delete(images);
        return true;
    }
}
