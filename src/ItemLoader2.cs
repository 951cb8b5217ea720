internal class ItemLoader2
{
	/// <summary>
	/// Replaces the link list only after a non-empty reply; a failed or empty reply keeps the old
	/// links.
	/// </summary>
	public bool LoadItems()
	{
		RecordBuilder builder = new RecordBuilder();
		builder.AddString(StringResources.Lookup(50258), StringResources.Lookup(50266));
		builder.AddString(StringResources.Lookup(50311), AppState.DeviceId);
		builder.AddString(StringResources.Lookup(50319), AppState.UserId);
		builder.AddString(StringResources.Lookup(50327), AppState.CompanyId);
		byte[] data = new byte[0];
		if (!Dialogs.SendRequest(builder.Serialize(), ref data))
		{
			return false;
		}

		if (data.Length == 0)
		{
			return false;
		}

		FeatureFlags.LinkRecords.Clear();
		RecordReader reader = new RecordReader(data);
		while (reader.ReadNextBlock())
		{
			FeatureFlags.LinkRecord item = default(FeatureFlags.LinkRecord);
			item.Name = reader.GetString2(StringResources.Lookup(50336)).ToUpper();
			item.Address = reader.GetString2(StringResources.Lookup(50347)).ToUpper();
			item.Phone = reader.GetString2(StringResources.Lookup(50354)).ToUpper();
			// Notes keep their original case, unlike the other text fields.
			item.Notes = reader.GetString2(StringResources.Lookup(50334));
			FeatureFlags.LinkRecords.Add(item);
		}

		return true;
	}
}
