/*
 * Reports an event for one row id, stamped with the current local and UTC time, by sending a
 * record of the shared identity fields to the server. The reply body is discarded, and only the
 * result of the send is returned.
 */
using System;

class EventReporter
{
    public bool Report(int id_riga)
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(1314), StringResources.Lookup(1329));
        rich.AddString(StringResources.Lookup(1372), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(1380), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(1403), AppState.CompanyId);
        rich.AddInt32(StringResources.Lookup(1412), id_riga);
        rich.AddDateTime(StringResources.Lookup(1423), DateTime.Now);
        rich.AddDateTime(StringResources.Lookup(1441), DateTime.Now.ToUniversalTime());
        rich.AddInt32(StringResources.Lookup(1458), AppState.cy);
        rich.AddString(StringResources.Lookup(1465), AppState.cz);

        byte[] risp = new byte[0];
        if (!Dialogs.SendRequest(rich.Serialize(), ref risp))
            return false;
        return true;
    }
}
