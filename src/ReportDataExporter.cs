/*
 * Builds a record from the FeatureFlags modes, the permission flag, the record type, local and UTC
 * timestamps, a text and three decimals. It returns true as soon as the record is sent over a
 * reported connection. If there is no connection or the send fails, it saves the serialized record
 * to a file named by a new GUID plus a fixed ending and returns the result of that write.
 */
using System;
using Android.App;

class ReportDataExporter
{
    public bool ExportReportData(Activity activity, short recordType, decimal firstValue, decimal secondValue, decimal thirdValue, string text)
    {
        RecordBuilder _rRWIn = new RecordBuilder();
        _rRWIn.AddString(StringResources.Lookup(50500), StringResources.Lookup(50508));
        _rRWIn.AddInt32(StringResources.Lookup(49506), (int)FeatureFlags.FallbackMode);
        _rRWIn.AddInt32(StringResources.Lookup(49466), (int)FeatureFlags.ActiveMode);
        _rRWIn.AddInt32(StringResources.Lookup(49499), (int)FeatureFlags.DefaultMode);
        _rRWIn.AddBoolean(StringResources.Lookup(49428), FeatureFlags.HasPermission);
        _rRWIn.AddInt16(StringResources.Lookup(49448), recordType);
        _rRWIn.AddDateTime(StringResources.Lookup(50302), DateTime.Now);
        _rRWIn.AddDateTime(StringResources.Lookup(49486), DateTime.Now.ToUniversalTime());
        _rRWIn.AddString(StringResources.Lookup(50395), FeatureFlags.SelectedMode.ToString());
        _rRWIn.AddString(StringResources.Lookup(49474), FeatureFlags.HighlightMode.ToString());
        _rRWIn.AddString(StringResources.Lookup(49443), text);
        // The decimals are added in the order second, third, first parameter, each under its own
        // key.
        _rRWIn.AddDecimal(StringResources.Lookup(49400), secondValue);
        _rRWIn.AddDecimal(StringResources.Lookup(50366), thirdValue);
        _rRWIn.AddDecimal(StringResources.Lookup(50607), firstValue);

        // Without a connection, no send is attempted, and the record goes straight to the file
        // path below.
        if (Dialogs.IsConnected(activity))
        {
            byte[] buffer = new byte[0];
            // Only SendRequest's success flag is used; the response buffer is ignored.
            if (Dialogs.SendRequest(_rRWIn.Serialize(), ref buffer))
            {
                return true;
            }
        }

        // Each fallback gets a fresh GUID name, so earlier saved records are kept, not
        // overwritten. Serialize is called again to produce the file's bytes.
        Guid guid = Guid.NewGuid();
        return SelneRex.Classi.FileRW.WriteAllBytes(guid.ToString() + StringResources.Lookup(49514), _rRWIn.Serialize());
    }
}
