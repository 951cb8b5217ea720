/// <summary>
/// Loads one detail record for an operation id and caches twenty values, mostly strings, for the
/// read-only properties below. Load sends the device, user and company identifiers plus the id,
/// then copies each field of every reply block into the cache. Strings start empty and numbers and
/// flags start at zero and false, so properties read before a successful Load, or after a reply
/// with no blocks, return those defaults.
/// </summary>
class DetailRecordReader
{
	private string name = "";
	private string title = "";
	private string region = "";
	private string city = "";
	private string postalCode = "";
	private string country = "";
	private string phone = "";
	private string email = "";
	private string website = "";
	private string notes = "";
	private string reference = "";
	private string owner = "";
	private string category = "";
	private string origin = "";
	private int number;
	private string description = "";
	private int level;
	private string comment = "";
	private bool isEnabled;
	private bool isVerified;

	/// <summary>
	/// Returns false only when the send fails. A successful send returns true even when the reply
	/// is empty or holds no block, and then the cached values are left untouched.
	/// </summary>
	public bool Load(int operationId)
	{
		RecordBuilder wreq = new RecordBuilder();
		wreq.AddString(StringResources.Lookup(7841), StringResources.Lookup(7849));
		wreq.AddString(StringResources.Lookup(7908), AppState.DeviceIdCode);
		wreq.AddString(StringResources.Lookup(7984), AppState.UserId);
		wreq.AddString(StringResources.Lookup(8087), AppState.CompanyId);
		wreq.AddInt32(StringResources.Lookup(8094), operationId);

		// The send fills this array through the ref parameter. If it does not replace it, the
		// length check below sees zero and nothing is parsed.
		byte[] res = new byte[0];
		if (Dialogs.SendRequest(wreq.Serialize(), ref res)) {
			if (res.Length > 0) {

				RecordReader xml = new RecordReader(res);

				// ciclo SE ci sono righe nella tabella dell'xml
				while (xml.ReadNextBlock()) {
					// Each block overwrites every cached field, so with several blocks the last
					// one wins. A repeated Load also replaces the values from the previous call.
					name = xml.GetString2(StringResources.Lookup(8093));
					title = xml.GetString2(StringResources.Lookup(60565));
					region = xml.GetString2(StringResources.Lookup(6100));
					city = xml.GetString2(StringResources.Lookup(6461));
					postalCode = xml.GetString2(StringResources.Lookup(6479));
					country = xml.GetString2(StringResources.Lookup(6502));
					phone = xml.GetString2(StringResources.Lookup(6140));
					email = xml.GetString2(StringResources.Lookup(60540));
					website = xml.GetString2(StringResources.Lookup(5744));
					notes = xml.GetString2(StringResources.Lookup(6523));
					reference = xml.GetString2(StringResources.Lookup(60499));
					owner = xml.GetString2(StringResources.Lookup(60520));
					category = xml.GetString2(StringResources.Lookup(6055));
					origin = xml.GetString2(StringResources.Lookup(6120));
					number = xml.GetInt32(StringResources.Lookup(6386));
					description = xml.GetString2(StringResources.Lookup(6394));
					level = xml.GetInt32(StringResources.Lookup(6006));
					comment = xml.GetString2(StringResources.Lookup(6358));
					// The two flags are read with IsTrue rather than as numbers or strings.
					isEnabled = xml.IsTrue(StringResources.Lookup(5673));
					isVerified = xml.IsTrue(StringResources.Lookup(60577));
				}
			}
		} else return false;

		return true;
	}

	public string Name { get { return name; } }
	public string Title { get { return title; } }
	public string Region { get { return region; } }
	public string City { get { return city; } }
	public string PostalCode { get { return postalCode; } }
	public string Country { get { return country; } }
	public string Phone { get { return phone; } }
	public string Email { get { return email; } }
	public string Website { get { return website; } }
	public string Notes { get { return notes; } }
	public string Reference { get { return reference; } }
	public string Owner { get { return owner; } }
	public string Category { get { return category; } }
	public string Origin { get { return origin; } }
	public int Number { get { return number; } }
	public string Description { get { return description; } }
	public int Level { get { return level; } }
	public string Comment { get { return comment; } }
	public bool IsEnabled { get { return isEnabled; } }
	public bool IsVerified { get { return isVerified; } }
}
