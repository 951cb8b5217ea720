/*
 * Sends a short record to the server with the identity fields, AppState.du, the caller's process
 * type and the current local and UTC time. It returns false only when Dialogs.SendRequest fails,
 * and any reply content is ignored.
 */
using System;

class HeartbeatSender
{
    public bool Send(short tipo_processo)
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(2842), StringResources.Lookup(2850));
        rich.AddString(StringResources.Lookup(2878), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(2886), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(2901), AppState.CompanyId);
        rich.AddInt32(StringResources.Lookup(2908), AppState.du);
        // The process type is written as a 16-bit value, in the same way StatusFetcher sends its
        // process type.
        rich.AddInt16(StringResources.Lookup(2923), tipo_processo);
        rich.AddDateTime(StringResources.Lookup(2931), DateTime.Now);
        rich.AddDateTime(StringResources.Lookup(2936), DateTime.Now.ToUniversalTime());
        rich.AddInt32(StringResources.Lookup(2949), AppState.cy);
        rich.AddString(StringResources.Lookup(2960), AppState.cz);

        byte[] risp = new byte[0];
        if (!Dialogs.SendRequest(rich.Serialize(), ref risp))
            return false;
        return true;
    }
}
