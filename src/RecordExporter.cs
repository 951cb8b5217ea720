/*
 * Takes a snapshot of the stored last-update time, last fix time, position, altitude, speed and
 * accuracy, together with the account codes, and writes it to a new GUID-named file. It returns
 * the write result and makes no send attempt.
 */
using System;

using Android.App;

using SelneRex.Classi;

internal class RecordExporter
{
    public bool Export(Activity activity)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(126), StringResources.Lookup(442));
        builder.AddString(StringResources.Lookup(579), AppState.companyCode);
        builder.AddString(StringResources.Lookup(506), AppState.userCode);
        builder.AddString(StringResources.Lookup(556), AppState.deviceCode);
        // Both times are stored AppState values rather than DateTime.Now, unlike the other
        // senders, and no local/UTC pair of the current time is added.
        builder.AddDateTime(StringResources.Lookup(587), AppState.lastUpdate);
        builder.AddDateTime(StringResources.Lookup(547), AppState.lastFixUtc);
        builder.AddDecimal(StringResources.Lookup(461), AppState.latitude);
        builder.AddDecimal(StringResources.Lookup(567), AppState.longitude);
        builder.AddDecimal(StringResources.Lookup(486), AppState.altitude);
        builder.AddDecimal(StringResources.Lookup(472), AppState.speed);
        builder.AddDecimal(StringResources.Lookup(495), AppState.accuracy);
        builder.AddString(StringResources.Lookup(514), StringResources.Lookup(541));

        Guid fileId = Guid.NewGuid();

        return FileRW.WriteAllBytes(fileId.ToString() + StringResources.Lookup(592), builder.Serialize());
    }
}
