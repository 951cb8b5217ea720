using System.Collections.Generic;

internal class FilterLoader {
    /// <summary>
    /// Replaces the contact list with the server's copy. Returns false, leaving the existing list
    /// unchanged, when the request fails or the reply is empty.
    /// </summary>
    public bool LoadFilters()
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(49541), StringResources.Lookup(49557));
        builder.AddString(StringResources.Lookup(49592), AppState.DeviceId);
        builder.AddString(StringResources.Lookup(49600), AppState.UserId);
        builder.AddString(StringResources.Lookup(49608), AppState.CompanyId);
        byte[] response = new byte[0];
        if (!Dialogs.SendRequest(builder.Serialize(), ref response))
        {
            return false;
        }

        if (response.Length == 0)
        {
            return false;
        }

        // The list is cleared only after a non-empty reply arrives, so a failed download keeps the
        // old contacts.
        FeatureFlags.ContactRecords.Clear();
        RecordReader reader = new RecordReader(response);
        while (reader.ReadNextBlock())
        {
            FeatureFlags.ContactRecord item = default(FeatureFlags.ContactRecord);
            // Text fields are upper-cased, presumably for matching without regard to case.
            item.FullName = reader.GetString2(StringResources.Lookup(49660)).ToUpper();
            item.Email = reader.GetString2(StringResources.Lookup(49698)).ToUpper();
            item.PhoneNumber = reader.GetString2(StringResources.Lookup(49829)).ToUpper();
            item.IsPrimary = TextParser.ParseFlag(reader.GetString2(StringResources.Lookup(49871)));
            item.IsVerifiedContact = TextParser.ParseFlag(reader.GetString2(StringResources.Lookup(49906)));
            item.IsBlocked = TextParser.ParseFlag(reader.GetString2(StringResources.Lookup(49708)));
            item.IsMutedContact = TextParser.ParseFlag(reader.GetString2(StringResources.Lookup(49880)));
            item.IsFavoriteContact = TextParser.ParseFlag(reader.GetString2(StringResources.Lookup(49920)));
            item.IsHiddenContact = TextParser.ParseFlag(reader.GetString2(StringResources.Lookup(49768)));
            item.IsPending = TextParser.ParseFlag(reader.GetString2(StringResources.Lookup(49619)));
            item.IsDeletedContact = TextParser.ParseFlag(reader.GetString2(StringResources.Lookup(49965)));
            item.IsSyncedContact = TextParser.ParseFlag(reader.GetString2(StringResources.Lookup(49815)));
            item.IsDefaultContact = TextParser.ParseFlag(reader.GetString2(StringResources.Lookup(49732)));
            // Every contact gets a tag list, empty when no tag bytes are present, so readers never
            // meet a null list.
            item.Tags = new List<FeatureFlags.TagRecord>();
            // Tags come as a nested block stream inside a byte field; a zero length means no tags.
            byte[] tagData = reader.GetBytes(StringResources.Lookup(49841));
            if (tagData.Length != 0)
            {
                RecordReader tagReader = new RecordReader(tagData);
                while (tagReader.ReadNextBlock())
                {
                    item.Tags.Add(new FeatureFlags.TagRecord
                    {
                        Code = tagReader.GetString2(StringResources.Lookup(49660)),
                        Label = tagReader.GetString2(StringResources.Lookup(49829)),
                        Value = tagReader.GetString2(StringResources.Lookup(50028))
                    });
                }
            }

            FeatureFlags.ContactRecords.Add(item);
        }

        return true;
    }
}
