/*
 * Stores a single integer value, together with the identity fields and the current local and UTC
 * time, in a new GUID-named file. It returns whether FileRW.WriteAllBytes succeeded, and nothing
 * is sent to the server.
 */
using System;
using Android.App;

using SelneRex.Classi;

class ReportSubmitter
{
    public bool Submit(Activity activity, int valore)
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(7916), StringResources.Lookup(7924));
        rich.AddString(StringResources.Lookup(957), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(6360), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(946), AppState.CompanyId);
        rich.AddInt32(StringResources.Lookup(8072), valore);
        rich.AddDateTime(StringResources.Lookup(8111), DateTime.Now);
        rich.AddDateTime(StringResources.Lookup(7952), DateTime.Now.ToUniversalTime());
        rich.AddInt32(StringResources.Lookup(7965), AppState.cy);
        rich.AddString(StringResources.Lookup(7896), AppState.cz);

        Guid id = Guid.NewGuid();
        // The name is a fresh GUID followed by a looked-up suffix, so each call writes its own
        // file.
        return FileRW.WriteAllBytes(id.ToString() + StringResources.Lookup(6368), rich.Serialize());
    }
}
