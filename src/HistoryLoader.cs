/*
 * Requests the history for the current company, user and device and turns each returned block into
 * an AddressBlock held in Entries. The list is cleared only after a successful request, so a
 * failed Load leaves the previous entries intact. A successful but empty response leaves the list
 * empty.
 */
using System;
using System.Collections.Generic;

using SelneRex.Classi;

internal class HistoryLoader
{
    private List<AddressBlock> entries = new List<AddressBlock>();

    /// <summary>
    /// Returns the live list rather than a copy, so callers see it change on the next Load.
    /// </summary>
    public List<AddressBlock> Entries
    {
        get
        {
            return entries;
        }
    }

    public bool Load()
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(1570), StringResources.Lookup(1586));
        builder.AddString(StringResources.Lookup(1704), AppState.companyCode);
        builder.AddString(StringResources.Lookup(1712), AppState.userCode);
        builder.AddString(StringResources.Lookup(1728), AppState.deviceCode);

        byte[] response = new byte[0];

        if (!Dialogs.SendRequest(builder.Serialize(), ref response))
        {
            return false;
        }

        entries.Clear();

        if (response.Length != 0)
        {
            RecordReader reader = new RecordReader(response);

            // Each ReadNextBlock call moves to the next block, and its fields are then read by
            // looked-up keys.
            while (reader.ReadNextBlock())
            {
                AddressBlock block = new AddressBlock();

                DateTime date = reader.GetDateTime(StringResources.Lookup(1778));
                // The AddressBlock slots are reused for display text: Street holds the date and
                // time joined by a looked-up separator, and ZipCode holds a second formatted
                // timestamp.
                block.Street = string.Concat(date.ToShortDateString(), StringResources.Lookup(1787), date.ToShortTimeString());
                block.Locality = reader.GetString2(StringResources.Lookup(1800));
                block.Region = reader.GetString2(StringResources.Lookup(764));
                block.Country = reader.GetString2(StringResources.Lookup(755));
                block.ZipCode = DataOra.ToShortDateTimeString(reader.GetDateTime(StringResources.Lookup(1785)));

                entries.Add(block);
            }
        }

        return true;
    }
}
