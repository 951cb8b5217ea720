/*
 * Packages a free-text entry into one record and sends it at once when the device is connected. If
 * it is offline, or the send fails, the serialized record is saved to a uniquely named file
 * instead, and the result of that write is returned.
 */
using System;

using Android.App;

using SelneRex.Classi;

internal class DataSubmitter
{
    public bool Submit(Activity activity, string text)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(3474), StringResources.Lookup(3554));
        builder.AddString(StringResources.Lookup(3603), AppState.companyCode);
        builder.AddString(StringResources.Lookup(3701), AppState.userCode);
        builder.AddString(StringResources.Lookup(3587), AppState.deviceCode);
        builder.AddDateTime(StringResources.Lookup(3594), DateTime.Now);
        builder.AddDateTime(StringResources.Lookup(1278), DateTime.Now.ToUniversalTime());
        builder.AddString(StringResources.Lookup(2289), text);
        // Coordinates are sent only when the last fix is under 15 minutes old, otherwise zero. For
        // example, a fix at 10:00 UTC checked at 10:20 falls before the 10:05 cutoff, so both
        // values become zero. Accuracy below is not gated.
        builder.AddDecimal(StringResources.Lookup(1291), AppState.lastFixUtc > DateTime.UtcNow.AddMinutes(-15d) ? AppState.latitude : decimal.Zero);
        builder.AddDecimal(StringResources.Lookup(1302), AppState.lastFixUtc > DateTime.UtcNow.AddMinutes(-15d) ? AppState.longitude : decimal.Zero);
        builder.AddDecimal(StringResources.Lookup(1322), AppState.accuracy);

        if (Dialogs.IsConnected(activity))
        {
            byte[] response = new byte[0];

            // Only the success flag decides the outcome; the response buffer is not read.
            if (Dialogs.SendRequest(builder.Serialize(), ref response))
            {
                return true;
            }
        }

        Guid fileId = Guid.NewGuid();

        return FileRW.WriteAllBytes(fileId.ToString() + StringResources.Lookup(1410), builder.Serialize());
    }
}
