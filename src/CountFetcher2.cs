/// <summary>
/// Sends a request carrying the device, user and company identifiers and keeps one integer from the
/// reply. Each reply block overwrites it, so the last block wins, and an empty reply still returns
/// true with the previous value.
/// </summary>
class CountFetcher2
{
	private int count;

	public bool Load() {

		RecordBuilder wreq = new RecordBuilder();
		wreq.AddString(StringResources.Lookup(65301), StringResources.Lookup(64366));
		wreq.AddString(StringResources.Lookup(62764), AppState.DeviceIdCode);
		wreq.AddString(StringResources.Lookup(63002), AppState.UserId);
		wreq.AddString(StringResources.Lookup(63327), AppState.CompanyId);

		byte[] res = new byte[0];
		if (Dialogs.SendRequest(wreq.Serialize(), ref res)) {
			if (res.Length > 0) {

				RecordReader xml = new RecordReader(res);

				// ciclo SE ci sono righe nella tabella dell'xml
				while (xml.ReadNextBlock()) {
					count = xml.GetInt32(StringResources.Lookup(63363));
				}
			}
		} else return false;

		return true;
	}

	public int Count {
		get { return count; }
	}
}
