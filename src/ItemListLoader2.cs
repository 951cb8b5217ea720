/*
 * Requests an item list for a record id and turns each returned block into a ProductRecord2 in the
 * Items list. LoadItems clears the list, sends the request, and then reads the blocks one by one
 * through ReadItem. ReadItem also builds a readable summary from four optional values, and
 * ParseAvailability maps a string to the availability mode.
 */
using System.Collections.Generic;

class ItemListLoader2
{
    /// <summary>
    /// Items exposes this same list instance, so callers see it cleared and refilled on each
    /// LoadItems call.
    /// </summary>
    private List<ProductRecord2> items = new List<ProductRecord2>();
    public List<ProductRecord2> Items
    {
        get { return items; }
    }

    public bool LoadItems(short recordId)
    {
        // The list is cleared before the request, so a failed request leaves Items empty, not
        // stale.
        this.items.Clear();

        RecordBuilder _rRWIn = new RecordBuilder();
        _rRWIn.AddString(StringResources.Lookup(6855), StringResources.Lookup(6865));
        _rRWIn.AddInt32(StringResources.Lookup(6936), (int)FeatureFlags.FallbackMode);
        _rRWIn.AddInt32(StringResources.Lookup(6944), (int)FeatureFlags.ActiveMode);
        _rRWIn.AddInt32(StringResources.Lookup(6952), (int)FeatureFlags.DefaultMode);
        _rRWIn.AddBoolean(StringResources.Lookup(6963), FeatureFlags.HasPermission);
        _rRWIn.AddInt16(StringResources.Lookup(6974), recordId);

        byte[] _out = new byte[0];
        if (!Dialogs.SendRequest(_rRWIn.Serialize(), ref _out))
        {
            return false;
        }
        // An empty response is a success with zero items.
        if (_out.Length > 0) //scorro tutti i valori restituiti
        {
            RecordReader _rRWOut = new RecordReader(_out);
            // Each ReadNextBlock moves the reader to the next returned record, and ReadItem reads
            // its fields from that block.
            while (_rRWOut.ReadNextBlock())
            {
                ReadItem(_rRWOut);
            }
        }
        return true;
    }

    private void ReadItem(RecordReader reader)
    {
        // These four values and two labels feed only the summary text. A zero value leaves its
        // part out entirely.
        decimal
            firstValue = reader.GetDecimal(StringResources.Lookup(7008)),
            secondValue = reader.GetDecimal(StringResources.Lookup(5394));
        string firstLabel = reader.GetString2(StringResources.Lookup(5371));
        decimal thirdValue = reader.GetDecimal(StringResources.Lookup(5403));
        string secondLabel = reader.GetString2(StringResources.Lookup(5550));
        decimal fourthValue = reader.GetDecimal(StringResources.Lookup(5644));
        // Every part below adds the fixed separator first, but only if TextParser.IsNotEmpty
        // reports text already built. For example, with firstValue 0, secondValue 2, thirdValue 0
        // and fourthValue 3, the summary holds the translated second label, the label separator,
        // the formatted 2 and its suffix, then the separator, then secondLabel, the label
        // separator and the formatted 3.
        string summary = "";

        if (firstValue != decimal.Zero)
        {
            if (TextParser.IsNotEmpty(summary))
            {
                summary = summary + StringResources.Lookup(5735);
            }
            // The first two parts use translated fixed labels with a number format and a trailing
            // fixed string. The last two use labels sent by the server and have no suffix.
            summary = summary + ViewHelper.Translate(StringResources.Lookup(5739)) + StringResources.Lookup(5771) + ViewHelper.FormatNumber(firstValue, StringResources.Lookup(5774)) + StringResources.Lookup(5777);
        }
        if (secondValue != decimal.Zero)
        {
            if (TextParser.IsNotEmpty(summary))
            {
                summary = summary + StringResources.Lookup(5735);
            }
            summary = summary + ViewHelper.Translate(StringResources.Lookup(5781)) + StringResources.Lookup(5771) + ViewHelper.FormatNumber(secondValue, StringResources.Lookup(5792)) + StringResources.Lookup(5806);
        }
        if (thirdValue != decimal.Zero)
        {
            if (TextParser.IsNotEmpty(summary))
            {
                summary = summary + StringResources.Lookup(5735);
            }
            summary = summary + firstLabel + StringResources.Lookup(5771) + ViewHelper.FormatNumber(thirdValue, StringResources.Lookup(5792));
        }
        if (fourthValue != decimal.Zero)
        {
            if (TextParser.IsNotEmpty(summary))
            {
                summary = summary + StringResources.Lookup(5735);
            }
            summary = summary + secondLabel + StringResources.Lookup(5771) + ViewHelper.FormatNumber(fourthValue, StringResources.Lookup(5792));
        }

        ProductRecord2 item = new ProductRecord2();
        item.ItemId = reader.GetInt16(StringResources.Lookup(5810));
        item.Code = reader.GetString2(StringResources.Lookup(5823));
        item.Color = reader.GetString2(StringResources.Lookup(5830));
        item.Barcode = reader.GetString2(StringResources.Lookup(5845));
        // A raw string is turned into an enum value, not stored as text.
        item.Availability = ParseAvailability(reader.GetString2(StringResources.Lookup(4367)));
        item.Height = reader.GetString2(StringResources.Lookup(4377));
        item.Material = reader.GetString2(StringResources.Lookup(4720));
        item.Quantity = reader.GetInt16(StringResources.Lookup(4689));
        item.Finish = reader.GetString2(StringResources.Lookup(4526));
        item.Stock = reader.GetInt16(StringResources.Lookup(4554));
        item.Coating = reader.GetString2(StringResources.Lookup(4478));
        item.Grade = reader.GetString2(StringResources.Lookup(4500));
        item.CategoryId = reader.GetInt16(StringResources.Lookup(4429));
        item.Location = reader.GetString2(StringResources.Lookup(4453));
        item.Bin = reader.GetString2(StringResources.Lookup(4777));
        item.GroupId = reader.GetInt16(StringResources.Lookup(4806));
        item.Vendor = reader.GetString2(StringResources.Lookup(4626));
        item.VendorCode = reader.GetString2(StringResources.Lookup(4647));
        item.ColorId = reader.GetInt16(StringResources.Lookup(5863));
        item.Origin = reader.GetString2(StringResources.Lookup(5885));
        item.Region = reader.GetString2(StringResources.Lookup(4576));
        item.LevelId = reader.GetInt16(StringResources.Lookup(4602));
        item.Batch = reader.GetString2(StringResources.Lookup(5910));
        item.Remark = reader.GetString2(StringResources.Lookup(5939));
        // Tag holds the summary built above, not a field read from the block.
        item.Tag = summary;
        item.Shelf = reader.GetString2(StringResources.Lookup(4754));
        item.Zone = reader.GetString2(StringResources.Lookup(6017));
        item.Note = reader.GetString2(StringResources.Lookup(4241));
        item.Aisle = reader.GetString2(StringResources.Lookup(4668));
        // QuantityCount and StockCount are read under the same keys as Quantity and Stock, so each
        // pair holds the same value.
        item.QuantityCount = reader.GetInt16(StringResources.Lookup(4689));
        item.StockCount = reader.GetInt16(StringResources.Lookup(4554));
        this.items.Add(item);
    }

    /// <summary>
    /// Returns Enabled only when the value equals one fixed string. Any other value, including an
    /// empty or null one, gives Disabled.
    /// </summary>
    private ProductRecord2.AvailabilityMode ParseAvailability(string value)
    {
        ProductRecord2.AvailabilityMode mode = ProductRecord2.AvailabilityMode.Disabled;
        if (value == StringResources.Lookup(60916))
        {
            mode = ProductRecord2.AvailabilityMode.Enabled;
        }
        return mode;
    }
}
