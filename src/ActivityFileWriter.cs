/*
 * Builds a record from the FeatureFlags modes, the permission flag, the record type and the
 * current local and UTC times. It sends the record when a connection is reported, and writes it to
 * a file named by a new GUID when there is no connection or the send fails.
 */
using System;
using Android.App;

class ActivityFileWriter
{
    public bool SaveActivityFile(Activity activity, short recordType)
    {
        RecordBuilder _rRWIn = new RecordBuilder();
        _rRWIn.AddString(StringResources.Lookup(61206), StringResources.Lookup(61214));
        _rRWIn.AddInt32(StringResources.Lookup(61167), (int)FeatureFlags.FallbackMode);
        _rRWIn.AddInt32(StringResources.Lookup(61175), (int)FeatureFlags.ActiveMode);
        _rRWIn.AddInt32(StringResources.Lookup(61112), (int)FeatureFlags.DefaultMode);
        _rRWIn.AddBoolean(StringResources.Lookup(61195), FeatureFlags.HasPermission);
        _rRWIn.AddInt16(StringResources.Lookup(61149), recordType);
        _rRWIn.AddDateTime(StringResources.Lookup(60959), DateTime.Now);
        _rRWIn.AddDateTime(StringResources.Lookup(61129), DateTime.Now.ToUniversalTime());
        _rRWIn.AddString(StringResources.Lookup(60975), FeatureFlags.SelectedMode.ToString());
        _rRWIn.AddString(StringResources.Lookup(61183), FeatureFlags.HighlightMode.ToString());

        // True is returned only when a connection exists and SendRequest succeeds. The response
        // bytes are ignored.
        if (Dialogs.IsConnected(activity))
        {
            byte[] buffer = new byte[0];
            if (Dialogs.SendRequest(_rRWIn.Serialize(), ref buffer))
            {
                return true;
            }
        }

        // The file write's result becomes the method's result, so false here means neither
        // delivery nor local saving worked.
        Guid guid = Guid.NewGuid();
        return SelneRex.Classi.FileRW.WriteAllBytes(guid.ToString() + StringResources.Lookup(61258), _rRWIn.Serialize());
    }
}
