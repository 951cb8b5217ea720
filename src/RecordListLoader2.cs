/*
 * Loads customer snapshots for the FeatureFlags modes and turns each returned block into a
 * CustomerSnapshot in Records. ReadRecord stores the raw fields. It also builds display texts:
 * name, notes, addresses, location, area, measurements and summary. Each text joins only the parts
 * that have text or a nonzero value. LoadRecords clears the list, sends the request and calls
 * ReadRecord once per block.
 */
using System;
using System.Collections.Generic;

class RecordListLoader2
{
    /// <summary>
    /// Records returns this same list, which LoadRecords refills in place.
    /// </summary>
    private List<CustomerSnapshot> records = new List<CustomerSnapshot>();
    public List<CustomerSnapshot> Records
    {
        get { return records; }
    }

    public bool LoadRecords()
    {
        // Clearing comes first, so a failed request leaves Records empty.
        this.records.Clear();

        RecordBuilder _rRWIn = new RecordBuilder();
        _rRWIn.AddString(StringResources.Lookup(58917), StringResources.Lookup(58925));
        _rRWIn.AddInt32(StringResources.Lookup(58961), (int)FeatureFlags.FallbackMode);
        _rRWIn.AddInt32(StringResources.Lookup(58969), (int)FeatureFlags.ActiveMode);
        _rRWIn.AddInt32(StringResources.Lookup(58977), (int)FeatureFlags.DefaultMode);
        _rRWIn.AddString(StringResources.Lookup(58984), FeatureFlags.PendingMode.ToString());
        _rRWIn.AddString(StringResources.Lookup(58992), FeatureFlags.NextMode.ToString());
        _rRWIn.AddString(StringResources.Lookup(59005), FeatureFlags.StartMode.ToString());
        _rRWIn.AddString(StringResources.Lookup(59020), FeatureFlags.EndMode.ToString());

        byte[] bytes = new byte[0];

        // The request carries the four mode values as strings, not as integers like the first
        // three fields.
        if (!Dialogs.SendRequest(_rRWIn.Serialize(), ref bytes))
        {
            return false;
        }
        // A successful but empty response leaves an empty list and still returns true.
        if (bytes.Length > 0)//scorro tutti i valori restituiti
        {
            RecordReader rRWOut = new RecordReader(bytes);
            while (rRWOut.ReadNextBlock())
            {
                ReadRecord(rRWOut);
            }
        }
        return true;
    }

    private void ReadRecord(RecordReader reader)
    {
        string displayName = reader.GetString2(StringResources.Lookup(59068));
        // When the second name field has text, it is appended inside two fixed strings. For
        // example, a name with that field empty stays as it was.
        if (TextParser.IsNotEmpty(reader.GetString2(StringResources.Lookup(59079))))
        {
            displayName = displayName + StringResources.Lookup(59091) + reader.GetString2(StringResources.Lookup(59079)) + StringResources.Lookup(59094);
        }

        string secondaryInfo = "";
        // This field is read only when FeatureFlags.IsFirstRun is set. Otherwise EXTRA6 is stored
        // as an empty string.
        if (FeatureFlags.IsFirstRun)
        {
            secondaryInfo = reader.GetString2(StringResources.Lookup(59092));
        }

        string notes = "";
        // Notes hold up to two labelled parts. The separator is added only when the first
        // part exists.
        if (TextParser.HasText(reader.GetString2(StringResources.Lookup(59126))))
        {
            notes = ViewHelper.Translate(StringResources.Lookup(59158)) + StringResources.Lookup(59171) + reader.GetString2(StringResources.Lookup(59126));
        }
        if (TextParser.HasText(reader.GetString2(StringResources.Lookup(59212))))
        {
            if (TextParser.IsNotEmpty(notes))
            {
                notes = notes + StringResources.Lookup(59242);
            }
            notes = notes + ViewHelper.Translate(StringResources.Lookup(59264)) + StringResources.Lookup(59171) + reader.GetString2(StringResources.Lookup(59212));
        }

        // Dialogs.FormatAddress builds each address from four fields read from the block.
        string address = Dialogs.FormatAddress(reader.GetString2(StringResources.Lookup(59311)), reader.GetString2(StringResources.Lookup(59365)), reader.GetString2(StringResources.Lookup(59391)), reader.GetString2(StringResources.Lookup(57366)));
        string secondAddress = Dialogs.FormatAddress(reader.GetString2(StringResources.Lookup(57387)), reader.GetString2(StringResources.Lookup(57406)), reader.GetString2(StringResources.Lookup(57430)), reader.GetString2(StringResources.Lookup(57455)));

        string location = "";
        // When the code field has text, location is the trimmed code, followed by the separator
        // and the detail if the detail has text. When the code is empty, location is the detail
        // alone, untrimmed.
        if (TextParser.IsNotEmpty(reader.GetString2(StringResources.Lookup(57478))))
        {
            location = reader.GetString2(StringResources.Lookup(57478)).Trim();
            if (TextParser.IsNotEmpty(reader.GetString2(StringResources.Lookup(57497))))
            {
                location = location + StringResources.Lookup(59242) + reader.GetString2(StringResources.Lookup(57497));
            }
        }
        else
        {
            location = reader.GetString2(StringResources.Lookup(57497));
        }

        string area = "";
        // Area follows the same rule as location. A third field is appended only inside the code
        // branch, after a different fixed separator, so an empty code drops that third field.
        if (TextParser.IsNotEmpty(reader.GetString2(StringResources.Lookup(57515))))
        {
            area = reader.GetString2(StringResources.Lookup(57515)).Trim();
            if (TextParser.IsNotEmpty(reader.GetString2(StringResources.Lookup(57536))))
            {
                area = area + StringResources.Lookup(59242) + reader.GetString2(StringResources.Lookup(57536));
            }
            if (TextParser.IsNotEmpty(reader.GetString2(StringResources.Lookup(57583))))
            {
                area = area + StringResources.Lookup(57677) + reader.GetString2(StringResources.Lookup(57583));
            }
        }
        else
        {
            // With no code, only the detail is used, even if the third field has text.
            area = reader.GetString2(StringResources.Lookup(57536));
        }

        string label = reader.GetString2(StringResources.Lookup(57690));
        short firstCount = reader.GetInt16(StringResources.Lookup(57705));
        short secondCount = reader.GetInt16(StringResources.Lookup(57730));
        decimal firstValue = reader.GetDecimal(StringResources.Lookup(57751));
        string firstUnit = reader.GetString2(StringResources.Lookup(57765));
        decimal secondValue = reader.GetDecimal(StringResources.Lookup(57790));
        string firstExtraLabel = reader.GetString2(StringResources.Lookup(65237));
        decimal firstExtraValue = reader.GetDecimal(StringResources.Lookup(63593));
        string secondExtraLabel = reader.GetString2(StringResources.Lookup(63624));
        decimal secondExtraValue = reader.GetDecimal(StringResources.Lookup(63668));

        // Measurements joins up to six parts and skips each zero count or value. For example, with
        // firstCount 2 and all other values 0, it holds the translated label, the label separator
        // and "2", with no leading separator.
        string measurements = "";
        if (firstCount != 0)
        {
            if (TextParser.IsNotEmpty(measurements))
            {
                measurements = measurements + StringResources.Lookup(59242);
            }
            measurements = measurements + ViewHelper.Translate(StringResources.Lookup(63803)) + StringResources.Lookup(59171) + firstCount.ToString();
        }
        if (secondCount != 0)
        {
            if (TextParser.IsNotEmpty(measurements))
            {
                measurements = measurements + StringResources.Lookup(59242);
            }
            measurements = measurements + ViewHelper.Translate(StringResources.Lookup(63848)) + StringResources.Lookup(59171) + secondCount.ToString();
        }
        if (firstValue != decimal.Zero)
        {
            if (TextParser.IsNotEmpty(measurements))
            {
                measurements = measurements + StringResources.Lookup(59242);
            }
            // The first value is followed by a fixed string and then the unit sent by the server.
            measurements = measurements + ViewHelper.Translate(StringResources.Lookup(63878)) + StringResources.Lookup(59171) + ViewHelper.FormatNumber(firstValue, StringResources.Lookup(63926)) + StringResources.Lookup(63988) + firstUnit;
        }
        if (secondValue != decimal.Zero)
        {
            if (TextParser.IsNotEmpty(measurements))
            {
                measurements = measurements + StringResources.Lookup(59242);
            }
            // The second value ends with a fixed suffix instead of a unit.
            measurements = measurements + ViewHelper.Translate(StringResources.Lookup(64334)) + StringResources.Lookup(59171) + ViewHelper.FormatNumber(secondValue, StringResources.Lookup(64471)) + StringResources.Lookup(64494);
        }
        if (firstExtraValue != decimal.Zero)
        {
            if (TextParser.IsNotEmpty(measurements))
            {
                measurements = measurements + StringResources.Lookup(59242);
            }
            measurements = measurements + firstExtraLabel + StringResources.Lookup(59171) + ViewHelper.FormatNumber(firstExtraValue, StringResources.Lookup(64471));
        }
        if (secondExtraValue != decimal.Zero)
        {
            if (TextParser.IsNotEmpty(measurements))
            {
                measurements = measurements + StringResources.Lookup(59242);
            }
            measurements = measurements + secondExtraLabel + StringResources.Lookup(59171) + ViewHelper.FormatNumber(secondExtraValue, StringResources.Lookup(64471));
        }

        // The summary starts from a server text. When the count below is nonzero, the separator
        // and a labelled count are added, even if that text is empty.
        string summary = reader.GetString2(StringResources.Lookup(64498));
        if (reader.GetInt16(StringResources.Lookup(62502)) != 0)
        {
            summary = summary + StringResources.Lookup(59242) + ViewHelper.Translate(StringResources.Lookup(62532)) + StringResources.Lookup(59171) + reader.GetInt16(StringResources.Lookup(62502)).ToString();
        }

        CustomerSnapshot snapshot = new CustomerSnapshot();
        // The raw fields are stored alongside the built texts. The code fields keep the untrimmed
        // values, while Location and Area use the trimmed codes.
        snapshot.ID = reader.GetInt32(StringResources.Lookup(62545));
        snapshot.CUSTNAME = reader.GetString2(StringResources.Lookup(59068));
        snapshot.EXTRA5 = reader.GetString2(StringResources.Lookup(59079));
        snapshot.REFNO = reader.GetString2(StringResources.Lookup(62564));
        snapshot.LocationDetail = reader.GetString2(StringResources.Lookup(57497));
        snapshot.LOCCD = reader.GetString2(StringResources.Lookup(57478));
        snapshot.REMARKS = reader.GetString2(StringResources.Lookup(62595));
        snapshot.AreaDetail = reader.GetString2(StringResources.Lookup(57536));
        snapshot.AREACD = reader.GetString2(StringResources.Lookup(57515));
        snapshot.AreaExtra = reader.GetString2(StringResources.Lookup(57583));
        snapshot.EXTRA1 = reader.GetString2(StringResources.Lookup(62655));
        snapshot.EXTRA2 = reader.GetString2(StringResources.Lookup(62676));
        snapshot.EXTRA3 = reader.GetString2(StringResources.Lookup(62707));
        snapshot.EXTRA4 = reader.GetString2(StringResources.Lookup(62725));
        snapshot.REFDOCREMARKS = reader.GetString2(StringResources.Lookup(63389));
        snapshot.POSTED = reader.IsTrue(StringResources.Lookup(63409));
        snapshot.CALLLOGS = reader.IsTrue(StringResources.Lookup(63434));
        snapshot.JobType = reader.GetInt32(StringResources.Lookup(63445));
        snapshot.StatusSelesai = reader.GetInt32(StringResources.Lookup(63454));
        snapshot.LineType = reader.GetInt32(StringResources.Lookup(63462));
        snapshot.AMOUNT = reader.GetDecimal(StringResources.Lookup(63471));
        snapshot.SEQUENCE = reader.GetInt32(StringResources.Lookup(63474));
        snapshot.DisplayName = displayName;
        snapshot.EXTRA6 = secondaryInfo;
        snapshot.AREAADDRESS = address;
        snapshot.CREATEDATETIME = reader.GetDateTime(StringResources.Lookup(63485));
        snapshot.SecondAddress = secondAddress;
        snapshot.MODIFYDATETIME = reader.GetDateTime(StringResources.Lookup(61539));
        snapshot.Location = location;
        snapshot.Area = area;
        snapshot.Notes = notes;
        snapshot.Label = label;
        snapshot.Measurements = measurements;
        snapshot.Summary = summary;
        // The counts folded into the texts above, also as the list shows them.
        snapshot.ItemCount = firstCount;
        snapshot.LineCount = secondCount;
        // PackageCount reads the same key as the count added to the summary.
        snapshot.PackageCount = reader.GetInt16(StringResources.Lookup(62502));
        this.records.Add(snapshot);
    }
}
