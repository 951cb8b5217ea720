/*
 * Requests the detail entries for a numeric code on behalf of the current device, user and
 * company. Load rebuilds the list that Details returns from the reply, with one entry per block,
 * and returns false only when the request itself fails; in that case the list is left unchanged.
 */
using System.Collections.Generic;

class DetailListLoader
{
    private List<DetailEntry> details = new List<DetailEntry>();
    public bool Load(int code)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(64133), StringResources.Lookup(64254));
        builder.AddString(StringResources.Lookup(64305), AppState.DeviceIdCode);
        builder.AddString(StringResources.Lookup(62754), AppState.UserId);
        builder.AddString(StringResources.Lookup(63482), AppState.CompanyId);
        builder.AddInt32(StringResources.Lookup(61463), code);

        byte[] response = new byte[0];
        if (!Dialogs.SendRequest(builder.Serialize(), ref response))
            return false;

        // The list is cleared only after a successful request, so an empty reply gives an empty
        // list while a failed request keeps the previous entries.
        details.Clear();
        if (response.Length != 0)
        {
            RecordReader reader = new RecordReader(response);

            while (reader.ReadNextBlock())
            {
                DetailEntry entry = new DetailEntry();
                entry.Code = reader.GetInt16(StringResources.Lookup(61474));
                entry.Level = reader.GetInt16(StringResources.Lookup(61516));
                entry.Name = reader.GetString2(StringResources.Lookup(61484));
                entry.Description = reader.GetString2(StringResources.Lookup(61503));
                entry.Note = reader.GetString2(StringResources.Lookup(61529));
                details.Add(entry);
            }
        }

        return true;
    }
    public List<DetailEntry> Details
    {
        get
        {
            return details;
        }
    }
    /// <summary>
    /// This is a value type, so entries taken from Details are copies, and changing their fields
    /// does not change the list.
    /// </summary>
    public struct DetailEntry
    {
        public short Code, Level;
        public string Name, Description, Note;
    }
}
