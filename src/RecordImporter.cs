/*
 * Sends a request for a record id and hands each returned block to AppState2.UpdateRecord. Unlike
 * the list loaders, it keeps nothing of its own: the results live wherever AppState2 stores them.
 */
using System;

class RecordImporter
{
    public bool ImportRecords(int recordId)
    {
        RecordBuilder _rRWIn = new RecordBuilder();
        _rRWIn.AddString(StringResources.Lookup(6179), StringResources.Lookup(6211));
        _rRWIn.AddInt32(StringResources.Lookup(6251), (int)FeatureFlags.FallbackMode);
        _rRWIn.AddInt32(StringResources.Lookup(6259), (int)FeatureFlags.ActiveMode);
        _rRWIn.AddInt32(StringResources.Lookup(6267), (int)FeatureFlags.DefaultMode);
        // Here the id is sent as a 32-bit value, while the other loaders send theirs as 16-bit.
        _rRWIn.AddInt32(StringResources.Lookup(6274), recordId);
        byte[] _out = new byte[0];
        if (!Dialogs.SendRequest(_rRWIn.Serialize(), ref _out))
        {
            return false;
        }
        // An empty response returns true without calling UpdateRecord.
        if (_out.Length > 0)
        {
            ReadRecords(_out);
        }

        return true;
    }

    private void ReadRecords(byte[] _out)
    {
        RecordReader _rRWOut = new RecordReader(_out);
        while (_rRWOut.ReadNextBlock())
        {
            // Each block yields a code, an amount, a count and a start and end time, in this
            // order.
            short code = _rRWOut.GetInt16(StringResources.Lookup(6297));
            decimal amount = _rRWOut.GetDecimal(StringResources.Lookup(6324));
            int count = _rRWOut.GetInt32(StringResources.Lookup(6300));
            DateTime start = _rRWOut.GetDateTime(StringResources.Lookup(6308));
            DateTime end = _rRWOut.GetDateTime(StringResources.Lookup(6336));

            // AppState2 receives one call per block, in the order the server sent them.
            AppState2.UpdateRecord(code, amount, count, start, end);
        }
    }
}
