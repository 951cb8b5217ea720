/*
 * Packs the current FeatureFlags modes, the permission flag, the caller's record type, local and
 * UTC timestamps, a text and three decimals into one RecordBuilder record, then tries to deliver
 * it. If Dialogs.IsConnected reports a connection and Dialogs.SendRequest succeeds, the method
 * returns true. Otherwise the same record is written to a new file, and the result of that write
 * is returned.
 */
using System;
using Android.App;

class ActivityDataExporter
{
    public bool ExportActivityData(Activity activity, short recordType, decimal firstValue, decimal secondValue, decimal thirdValue, string text)
    {
        RecordBuilder _rRWIn = new RecordBuilder();
        _rRWIn.AddString(StringResources.Lookup(52757), StringResources.Lookup(52765));
        _rRWIn.AddInt32(StringResources.Lookup(52749), (int)FeatureFlags.FallbackMode);
        _rRWIn.AddInt32(StringResources.Lookup(52219), (int)FeatureFlags.ActiveMode);
        _rRWIn.AddInt32(StringResources.Lookup(50196), (int)FeatureFlags.DefaultMode);
        _rRWIn.AddBoolean(StringResources.Lookup(52178), FeatureFlags.HasPermission);
        _rRWIn.AddInt16(StringResources.Lookup(52874), recordType);
        _rRWIn.AddDateTime(StringResources.Lookup(50179), DateTime.Now);
        _rRWIn.AddDateTime(StringResources.Lookup(52850), DateTime.Now.ToUniversalTime());
        _rRWIn.AddString(StringResources.Lookup(52863), FeatureFlags.SelectedMode.ToString());
        _rRWIn.AddString(StringResources.Lookup(50184), FeatureFlags.HighlightMode.ToString());
        _rRWIn.AddString(StringResources.Lookup(52830), text);
        // The decimals are added as the second, third, then first parameter, each under its own
        // key, so a new value needs both a key and a place in this sequence.
        _rRWIn.AddDecimal(StringResources.Lookup(52726), secondValue);
        _rRWIn.AddDecimal(StringResources.Lookup(52198), thirdValue);
        _rRWIn.AddDecimal(StringResources.Lookup(52884), firstValue);

        if (Dialogs.IsConnected(activity))
        {
            byte[] _out = new byte[0];
            // SendRequest fills the response buffer, but it is never read here; only its success
            // flag decides the result.
            if (Dialogs.SendRequest(_rRWIn.Serialize(), ref _out))
            {
                return true;
            }
        }

        // Both no connection and a failed send reach this point. A fresh GUID gives each saved
        // record its own file name, and Serialize is called again to get the bytes to write.
        Guid guid = Guid.NewGuid();
        return SelneRex.Classi.FileRW.WriteAllBytes(guid.ToString() + StringResources.Lookup(50207), _rRWIn.Serialize());
    }
}
