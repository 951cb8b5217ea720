/// <summary>
/// Asks the service for one status value and exposes it through two flags.
/// </summary>
class StatusChecker
{
	private bool isActive;
	private bool isPending;

	/// <summary>
	/// Returns false on a failed call or an empty reply. With several blocks, the last one decides
	/// the flags.
	/// </summary>
	public bool Check()
	{
		RecordBuilder wreq = new RecordBuilder();
		wreq.AddString(StringResources.Lookup(65027), StringResources.Lookup(65050));
		wreq.AddString(StringResources.Lookup(65083), AppState.DeviceIdCode);
		wreq.AddString(StringResources.Lookup(65091), AppState.UserId);
		wreq.AddString(StringResources.Lookup(65099), AppState.CompanyId);
		wreq.AddString(StringResources.Lookup(65206), AppState.du);

		byte[] res = new byte[0];
		if (!Dialogs.SendRequest(wreq.Serialize(), ref res)) {
			return false;
		}
		if (res.Length == 0) {
			return false;
		}

		RecordReader xml = new RecordReader(res);

		// ciclo SE ci sono righe nella tabella dell'xml
		while (xml.ReadNextBlock()) {

			string value = xml.GetString2(StringResources.Lookup(65213));
			// When the value is missing, the state is pending and not active. Otherwise it is
			// parsed by TextParser.ParseFlag.
			if (TextParser.HasText(value)) {
				isActive = TextParser.ParseFlag(value);
				isPending = false;
			} else {
				isActive = false;
				isPending = true;
			}
		}

		return true;
	}

	public bool IsActive {
		get { return isActive; }
	}

	public bool IsPending {
		get { return isPending; }
	}
}
