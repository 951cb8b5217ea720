internal class PingSender
{
	/// <summary>
	/// Keep-alive call; success depends only on whether the request went through, and any reply is
	/// ignored.
	/// </summary>
	public bool SendPing()
	{
		RecordBuilder builder = new RecordBuilder();
		builder.AddString(StringResources.Lookup(50209), StringResources.Lookup(50217));
		builder.AddString(StringResources.Lookup(50235), AppState.DeviceId);
		builder.AddString(StringResources.Lookup(50243), AppState.UserId);
		builder.AddString(StringResources.Lookup(50251), AppState.CompanyId);
		byte[] data = new byte[0];
		if (!Dialogs.SendRequest(builder.Serialize(), ref data))
		{
			return false;
		}

		return true;
	}
}
