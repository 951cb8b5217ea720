/*
 * Requests the rows under a parent id and turns each returned block into a Row value in Rows,
 * including a Flagged mark worked out from the name and note. The list is cleared only after the
 * request succeeds, so a failed call keeps the previous rows.
 */
using System.Collections.Generic;

class RowListLoader
{
    private List<Row> rows = new List<Row>();
    public List<Row> Rows
    {
        get { return rows; }
    }

    public bool LoadRows(int parentId)
    {
        RecordBuilder _rRWIn = new RecordBuilder();
        _rRWIn.AddString(StringResources.Lookup(6378), StringResources.Lookup(6587));
        _rRWIn.AddInt32(StringResources.Lookup(6793), (int)FeatureFlags.FallbackMode);
        _rRWIn.AddInt32(StringResources.Lookup(6801), (int)FeatureFlags.ActiveMode);
        _rRWIn.AddInt32(StringResources.Lookup(6809), (int)FeatureFlags.DefaultMode);
        _rRWIn.AddInt32(StringResources.Lookup(6816), parentId);

        byte[] _out = new byte[0];
        if (!Dialogs.SendRequest(_rRWIn.Serialize(), ref _out))
        {
            return false;
        }
        // This runs after the success check, unlike a clear before the send, so old rows survive a
        // failed request.
        rows.Clear();
        if (_out.Length > 0)//scorro tutti i valori restituiti
        {
            RecordReader _rRWOut = new RecordReader(_out);
            while (_rRWOut.ReadNextBlock())
            {
                ReadRow(_rRWOut);
            }
        }
        return true;
    }

    private void ReadRow(RecordReader reader)
    {
        // Row is a struct, so the list stores a copy of each filled value.
        Row row = default(Row);
        row.Code = reader.GetInt16(StringResources.Lookup(6848));
        row.Name = reader.GetString2(StringResources.Lookup(6841));
        row.Note = reader.GetString2(StringResources.Lookup(6863));
        row.Flagged = false;

        // For rows whose name equals either of two fixed strings, Flagged is set when the note
        // differs from a third fixed string. For any other name, Flagged is set only when the note
        // equals the first fixed string.
        if (row.Name == StringResources.Lookup(6850) || row.Name == StringResources.Lookup(6932))
        {
            if (reader.GetString2(StringResources.Lookup(6863)) != StringResources.Lookup(6938))
            {
                row.Flagged = true;
            }
        }
        else if (reader.GetString2(StringResources.Lookup(6863)) == StringResources.Lookup(6850))
        {
            row.Flagged = true;
        }

        // Rows are added in the order the server returned the blocks.
        this.rows.Add(row);
    }

    public struct Row
    {
        public short Code;
        public string Name;
        public string Note;
        public bool Flagged;
    }
}
