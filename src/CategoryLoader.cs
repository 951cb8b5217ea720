internal class CategoryLoader
{
	/// <summary>
	/// Replaces the category list only when the reply is non-empty; on failure the existing list
	/// stays.
	/// </summary>
	public bool LoadCategories()
	{
		RecordBuilder builder = new RecordBuilder();
		builder.AddString(StringResources.Lookup(50387), StringResources.Lookup(50406));
		builder.AddString(StringResources.Lookup(50431), AppState.DeviceId);
		builder.AddString(StringResources.Lookup(50444), AppState.UserId);
		builder.AddString(StringResources.Lookup(50452), AppState.CompanyId);
		byte[] data = new byte[0];
		if (!Dialogs.SendRequest(builder.Serialize(), ref data))
		{
			return false;
		}

		if (data.Length == 0)
		{
			return false;
		}

		FeatureFlags.ItemRecords.Clear();
		RecordReader reader = new RecordReader(data);
		while (reader.ReadNextBlock())
		{
			FeatureFlags.ItemRecord item = default(FeatureFlags.ItemRecord);
			// The kind text goes through Dialogs.ParseKind, and the other text fields are
			// upper-cased.
			item.Kind = Dialogs.ParseKind(reader.GetString2(StringResources.Lookup(50463)));
			item.Title = reader.GetString2(StringResources.Lookup(49391)).ToUpper();
			item.Subtitle = reader.GetString2(StringResources.Lookup(49380)).ToUpper();
			item.Url = reader.GetString2(StringResources.Lookup(49368)).ToUpper();
			FeatureFlags.ItemRecords.Add(item);
		}

		return true;
	}
}
