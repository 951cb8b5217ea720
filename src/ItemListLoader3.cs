/*
 * Fetches the item entries for a numeric code, sending the device, user and company identifiers
 * with it. Load replaces the Items list with one entry per block of the reply. A failed request
 * returns false and keeps the old list, while an empty reply clears the list and returns true.
 */
using System.Collections.Generic;

class ItemListLoader3
{
    private List<ItemEntry> items = new List<ItemEntry>();
    public bool Load(int code)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(62647), StringResources.Lookup(62792));
        builder.AddString(StringResources.Lookup(62886), AppState.DeviceIdCode);
        builder.AddString(StringResources.Lookup(62932), AppState.UserId);
        builder.AddString(StringResources.Lookup(62940), AppState.CompanyId);
        builder.AddInt32(StringResources.Lookup(62951), code);

        byte[] response = new byte[0];
        if (!Dialogs.SendRequest(builder.Serialize(), ref response))
            return false;

        items.Clear();
        if (response.Length != 0)
        {
            RecordReader reader = new RecordReader(response);

            while (reader.ReadNextBlock())
            {
                ItemEntry entry = new ItemEntry();
                entry.Id = reader.GetInt16(StringResources.Lookup(62074));
                entry.Position = reader.GetInt16(StringResources.Lookup(63010));
                entry.Label = reader.GetString2(StringResources.Lookup(62024));
                items.Add(entry);
            }
        }

        return true;
    }
    public List<ItemEntry> Items
    {
        get
        {
            return items;
        }
    }
    /// <summary>
    /// This is a struct, so entries read from Items are copies, and an edited entry has to be
    /// written back into the list.
    /// </summary>
    public struct ItemEntry
    {
        public short Id, Position;
        public string Label;
    }
}
