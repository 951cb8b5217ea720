/*
 * Requests the score entries for a numeric code with the current device, user and company
 * identifiers. Load rebuilds the Scores list from the reply, with one entry per block, and returns
 * false only when the request fails, leaving the previous list untouched.
 */
using System.Collections.Generic;

class ScoreLoader
{
    private List<ScoreEntry> scores = new List<ScoreEntry>();
    public bool Load(int code)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(62224), StringResources.Lookup(62271));
        builder.AddString(StringResources.Lookup(52409), AppState.DeviceIdCode);
        builder.AddString(StringResources.Lookup(52538), AppState.UserId);
        builder.AddString(StringResources.Lookup(52968), AppState.CompanyId);
        builder.AddInt32(StringResources.Lookup(53064), code);

        byte[] response = new byte[0];
        if (!Dialogs.SendRequest(builder.Serialize(), ref response))
            return false;

        // Because the list is cleared only after a successful request, an empty reply gives an
        // empty list and returns true.
        scores.Clear();
        if (response.Length != 0)
        {
            RecordReader reader = new RecordReader(response);
            while (reader.ReadNextBlock())
            {
                ScoreEntry entry = new ScoreEntry();
                entry.Number = reader.GetInt16(StringResources.Lookup(53079));
                entry.Rank = reader.GetInt16(StringResources.Lookup(53099));
                entry.Title = reader.GetString2(StringResources.Lookup(53089));
                scores.Add(entry);
            }
        }

        return true;
    }
    public List<ScoreEntry> Scores
    {
        get
        {
            return scores;
        }
    }
    /// <summary>
    /// This is a value type, so entries taken from Scores are copies.
    /// </summary>
    public struct ScoreEntry
    {
        public short Number, Rank;
        public string Title;
    }
}
