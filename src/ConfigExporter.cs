/// <summary>
/// Sends an id with the AppState device, user and company identifiers and saves the reply bytes
/// under a fixed file name. Export returns false if the send fails, the reply is empty or the write
/// fails.
/// </summary>
internal class ConfigExporter
{
	public bool Export(int id)
	{
		RecordBuilder builder = new RecordBuilder();
		builder.AddString(StringResources.Lookup(60104), StringResources.Lookup(60127));
		builder.AddString(StringResources.Lookup(60158), AppState.DeviceIdCode);
		builder.AddString(StringResources.Lookup(60289), AppState.UserId);
		builder.AddString(StringResources.Lookup(60305), AppState.CompanyId);
		builder.AddInt32(StringResources.Lookup(60312), id);
		byte[] response = new byte[0];
		return Dialogs.SendRequest(builder.Serialize(), ref response) && response.Length != 0 && SelneRex.Classi.FileRW.WriteAllBytes(StringResources.Lookup(60327), response);
	}
}
