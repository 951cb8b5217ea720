/// <summary>
/// Fetches one record for a given operation id and holds five of its values for the getters. Load
/// must run first; until a reply block is read, the strings stay empty and the numbers zero.
/// </summary>
class DetailReader
{
	private string title = "";
	private short kind;
	private string description = "";
	private int number;
	private int count;

	public bool Load(int operationId)	{

		RecordBuilder wreq = new RecordBuilder();
		wreq.AddString(StringResources.Lookup(56449), StringResources.Lookup(56464));
		wreq.AddString(StringResources.Lookup(56577), AppState.DeviceIdCode);
		wreq.AddString(StringResources.Lookup(56737), AppState.UserId);
		wreq.AddString(StringResources.Lookup(56782), AppState.CompanyId);
		wreq.AddInt32(StringResources.Lookup(54681), operationId);

		byte[] res = new byte[0];
		if (!Dialogs.SendRequest(wreq.Serialize(), ref res)) {
			return false;
		}
		// A successful send with an empty reply also yields false, and the fields keep their
		// earlier values.
		if (res.Length == 0) {
			return false;
		}

		RecordReader xml = new RecordReader(res);

		// ciclo SE ci sono righe nella tabella dell'xml
		while (xml.ReadNextBlock()) {
			// Every block overwrites all five fields, so with several blocks only the last block's
			// values remain.
			kind = xml.GetInt16(StringResources.Lookup(54723));
			description = xml.GetString2(StringResources.Lookup(55027));
			number = xml.GetInt32(StringResources.Lookup(55016));
			title = xml.GetString2(StringResources.Lookup(54906));
			count = xml.GetInt32(StringResources.Lookup(55035));
		}

		return true;
	}

	public string Title {
		get { return title; }
	}

	public short Kind {
		get { return kind; }
	}

	public string Description {
		get { return description; }
	}

	public int Number {
		get { return number; }
	}

	public int Count {
		get { return count; }
	}
}
