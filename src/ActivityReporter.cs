/*
 * Reports one row's event to the server. A record is built from the shared AppState identity
 * fields, the row id and the caller's time, then passed to Dialogs.SendRequest.
 */
using System;

class ActivityReporter
{
    public bool Report(int id_riga, DateTime data_ora)
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(1498), StringResources.Lookup(1520));
        rich.AddString(StringResources.Lookup(1562), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(1578), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(1645), AppState.CompanyId);
        rich.AddInt32(StringResources.Lookup(1652), id_riga);
        rich.AddDateTime(StringResources.Lookup(1663), data_ora);
        // The caller's time is sent twice, once as given and once converted to UTC.
        // ToUniversalTime treats a value of unspecified kind as local.
        rich.AddDateTime(StringResources.Lookup(1668), data_ora.ToUniversalTime());
        rich.AddInt32(StringResources.Lookup(1681), AppState.cy);
        rich.AddString(StringResources.Lookup(1692), AppState.cz);

        byte[] risp = new byte[0];
        // The reply bytes are never read, so only the outcome of the send decides the result.
        if (!Dialogs.SendRequest(rich.Serialize(), ref risp))
            return false;
        return true;
    }
}
