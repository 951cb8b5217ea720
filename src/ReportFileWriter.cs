/*
 * Builds a record from the FeatureFlags modes, the permission flag, the record type and the
 * current local and UTC times. It sends the record when a connection exists, and otherwise, or
 * after a failed send, stores it in a new GUID-named file.
 */
using System;
using Android.App;

class ReportFileWriter
{
    public bool SaveReportFile(Activity activity, short recordType)
    {
        RecordBuilder _rRWIn = new RecordBuilder();
        _rRWIn.AddString(StringResources.Lookup(59537), StringResources.Lookup(59545));
        _rRWIn.AddInt32(StringResources.Lookup(59460), (int)FeatureFlags.FallbackMode);
        _rRWIn.AddInt32(StringResources.Lookup(59595), (int)FeatureFlags.ActiveMode);
        _rRWIn.AddInt32(StringResources.Lookup(61315), (int)FeatureFlags.DefaultMode);
        _rRWIn.AddBoolean(StringResources.Lookup(59517), FeatureFlags.HasPermission);
        _rRWIn.AddInt16(StringResources.Lookup(59450), recordType);
        _rRWIn.AddDateTime(StringResources.Lookup(59528), DateTime.Now);
        _rRWIn.AddDateTime(StringResources.Lookup(59468), DateTime.Now.ToUniversalTime());
        _rRWIn.AddString(StringResources.Lookup(59510), FeatureFlags.SelectedMode.ToString());
        _rRWIn.AddString(StringResources.Lookup(61356), FeatureFlags.HighlightMode.ToString());

        // A send is attempted only when Dialogs.IsConnected reports a connection, and only a
        // successful send returns true here.
        if (Dialogs.IsConnected(activity))
        {
            byte[] buffer = new byte[0];
            if (Dialogs.SendRequest(_rRWIn.Serialize(), ref buffer))
            {
                return true;
            }
        }

        // Both failure paths end here. The method's result is the file write's result, and the
        // bytes come from a second Serialize call.
        Guid guid = Guid.NewGuid();
        return SelneRex.Classi.FileRW.WriteAllBytes(guid.ToString() + StringResources.Lookup(59603), _rRWIn.Serialize());
    }
}
