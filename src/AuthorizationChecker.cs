/// <summary>
/// Sends an id with the AppState device, user and company identifiers to ask whether it is
/// authorized. Authorize returns false on a failed send or an empty reply, and the flag is then
/// left unchanged. Otherwise each reply block overwrites the flag that IsAuthorized exposes, so the
/// last block decides.
/// </summary>
internal class AuthorizationChecker
{
	private bool isAuthorized = false;

	public bool Authorize(int id)
	{
		RecordBuilder builder = new RecordBuilder();
		builder.AddString(StringResources.Lookup(60372), StringResources.Lookup(58475));
		builder.AddString(StringResources.Lookup(58543), AppState.DeviceIdCode);
		builder.AddString(StringResources.Lookup(58841), AppState.UserId);
		builder.AddString(StringResources.Lookup(58133), AppState.CompanyId);
		builder.AddInt32(StringResources.Lookup(58155), id);
		byte[] response = new byte[0];
		if (!Dialogs.SendRequest(builder.Serialize(), ref response))
		{
			return false;
		}
		if (response.Length == 0)
		{
			return false;
		}
		RecordReader reader = new RecordReader(response);
		while (reader.ReadNextBlock())
		{
			this.isAuthorized = reader.IsTrue(StringResources.Lookup(58166));
		}
		return true;
	}

	public bool IsAuthorized
	{
		get
		{
			return this.isAuthorized;
		}
	}
}
