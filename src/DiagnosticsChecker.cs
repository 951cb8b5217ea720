/*
 * Sends one status snapshot and returns whether the request succeeded. The snapshot holds the
 * account codes, position, altitude, speed, current and last-update times in local and UTC form,
 * accuracy, two counters, a yes/no GPS flag and the last message. Unlike the other senders it has
 * no connectivity check and no file fallback, so a failed send is not kept anywhere.
 */
using System;

using SelneRex.Classi;

internal class DiagnosticsChecker
{
    public bool Check()
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(904), StringResources.Lookup(912));
        builder.AddString(StringResources.Lookup(938), AppState.companyCode);
        builder.AddString(StringResources.Lookup(949), AppState.userCode);
        builder.AddString(StringResources.Lookup(965), AppState.deviceCode);
        builder.AddDecimal(StringResources.Lookup(972), AppState.latitude);
        builder.AddDecimal(StringResources.Lookup(987), AppState.longitude);
        builder.AddDecimal(StringResources.Lookup(999), AppState.altitude);
        builder.AddDecimal(StringResources.Lookup(1004), AppState.speed);
        builder.AddDateTime(StringResources.Lookup(1018), DateTime.Now);
        builder.AddDateTime(StringResources.Lookup(7171), DateTime.Now.ToUniversalTime());
        builder.AddDateTime(StringResources.Lookup(7180), AppState.lastUpdate);
        // lastUpdate goes out twice: as stored, and converted with ToUniversalTime, which treats
        // an Unspecified-kind value as local time.
        builder.AddDateTime(StringResources.Lookup(7203), AppState.lastUpdate.ToUniversalTime());
        builder.AddDecimal(StringResources.Lookup(7230), AppState.accuracy);
        builder.AddInt32(StringResources.Lookup(7241), AppState.pendingCount);
        builder.AddInt32(StringResources.Lookup(7252), AppState.errorCount);
        // The GPS flag is sent as text produced by ToStringSiNo, not as a typed boolean field.
        builder.AddString(StringResources.Lookup(7272), Extensions_Bool.ToStringSiNo(AppState.gpsEnabled));
        builder.AddString(StringResources.Lookup(7284), AppState.lastMessage);
        builder.AddString(StringResources.Lookup(7311), StringResources.Lookup(7345));

        byte[] response = new byte[0];

        if (!Dialogs.SendRequest(builder.Serialize(), ref response))
        {
            return false;
        }

        return true;
    }
}
