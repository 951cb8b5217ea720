internal class GroupLoader {
    /// <summary>
    /// Replaces the counted-record list. The list is cleared only after a non-empty reply, so a
    /// failure keeps the old list.
    /// </summary>
    public bool LoadGroups()
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(56345), StringResources.Lookup(56353));
        builder.AddString(StringResources.Lookup(56398), AppState.DeviceId);
        builder.AddString(StringResources.Lookup(56419), AppState.UserId);
        builder.AddString(StringResources.Lookup(56427), AppState.CompanyId);
        byte[] data = new byte[0];
        if (!Dialogs.SendRequest(builder.Serialize(), ref data))
        {
            return false;
        }

        if (data.Length == 0)
        {
            return false;
        }

        FeatureFlags.CountedRecords.Clear();
        RecordReader reader = new RecordReader(data);
        while (reader.ReadNextBlock())
        {
            FeatureFlags.CountedRecord item = default(FeatureFlags.CountedRecord);
            item.Count = reader.GetInt32(StringResources.Lookup(56457));
            item.Label = reader.GetString2(StringResources.Lookup(56446)).ToUpper();
            item.Detail = reader.GetString2(StringResources.Lookup(56434)).ToUpper();
            // Extra is kept in its original case, unlike Label and Detail.
            item.Extra = reader.GetString2(StringResources.Lookup(56520));
            FeatureFlags.CountedRecords.Add(item);
        }

        return true;
    }
}
