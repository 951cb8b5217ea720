/*
 * Builds a record from the identity fields, AppState.cs, cu, cv and cw, the current local and UTC
 * time, and cy and cz. It saves the record to a new GUID-named file rather than sending it, and
 * the result is whatever FileRW.WriteAllBytes reports.
 */
using System;
using Android.App;

using SelneRex.Classi;

class DiagnosticsSaver
{
    public bool Save(Activity activity)
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(6700), StringResources.Lookup(6708));
        rich.AddString(StringResources.Lookup(6664), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(6773), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(6407), AppState.CompanyId);
        rich.AddInt32(StringResources.Lookup(6831), AppState.cs);
        rich.AddInt32(StringResources.Lookup(6691), AppState.cu);
        rich.AddInt32(StringResources.Lookup(6672), AppState.cv);
        rich.AddInt32(StringResources.Lookup(6645), AppState.cw);
        // The local and UTC times come from two separate DateTime.Now reads, so they can differ by
        // the moment that passes between them.
        rich.AddDateTime(StringResources.Lookup(6755), DateTime.Now);
        rich.AddDateTime(StringResources.Lookup(6760), DateTime.Now.ToUniversalTime());
        rich.AddInt32(StringResources.Lookup(6653), AppState.cy);
        rich.AddString(StringResources.Lookup(6781), AppState.cz);

        Guid id = Guid.NewGuid();
        return FileRW.WriteAllBytes(id.ToString() + StringResources.Lookup(6839), rich.Serialize());
    }
}
