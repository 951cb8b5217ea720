/// <summary>
/// Loads a single detail record with no caller-supplied key: the request carries only the device,
/// user and company identifiers. The twenty values of each reply block are copied into the fields
/// and exposed through the read-only properties. Until a Load reads a block, strings stay empty and
/// numbers and flags stay zero and false.
/// </summary>
class ExtendedDetailRecordReader
{
	private int id;
	private string name = "";
	private string address = "";
	private string rank = "";
	private string province = "";
	private string zip = "";
	private string mobile = "";
	private string fax = "";
	private string web = "";
	private string tag = "";
	private string kind = "";
	private string group = "";
	private string subject = "";
	private string detail = "";
	private string memo = "";
	private int level;
	private string summary = "";
	private int position;
	private bool isEnabled;
	private bool isVerified;

	/// <summary>
	/// Returns false only if the send fails. An empty reply, or one with no blocks, still returns
	/// true and leaves every field as it was, including values from an earlier call.
	/// </summary>
	public bool Load()  {

		RecordBuilder wreq = new RecordBuilder();
		wreq.AddString(StringResources.Lookup(60774), StringResources.Lookup(60834));
		wreq.AddString(StringResources.Lookup(60986), AppState.DeviceIdCode);
		wreq.AddString(StringResources.Lookup(60994), AppState.UserId);
		wreq.AddString(StringResources.Lookup(61009), AppState.CompanyId);

		// The reply lands in this array through the ref parameter. A zero length skips parsing but
		// is not treated as an error.
		byte[] res = new byte[0];
		if (Dialogs.SendRequest(wreq.Serialize(), ref res)) {
			if (res.Length > 0) {

				RecordReader xml = new RecordReader(res);

				// ciclo SE ci sono righe nella tabella dell'xml
				while (xml.ReadNextBlock()) {
					// Every block overwrites all twenty fields, so when the reply holds several
					// blocks only the last is kept. Id, level and position are read as 32-bit
					// integers, the two flags go through IsTrue, and every other value is a
					// string.
					id = xml.GetInt32(StringResources.Lookup(61016));
					name = xml.GetString2(StringResources.Lookup(59392));
					address = xml.GetString2(StringResources.Lookup(61322));
					rank = xml.GetString2(StringResources.Lookup(61069));
					province = xml.GetString2(StringResources.Lookup(61430));
					zip = xml.GetString2(StringResources.Lookup(60015));
					mobile = xml.GetString2(StringResources.Lookup(59418));
					fax = xml.GetString2(StringResources.Lookup(59844));
					web = xml.GetString2(StringResources.Lookup(59481));
					tag = xml.GetString2(StringResources.Lookup(59869));
					kind = xml.GetString2(StringResources.Lookup(61023));
					group = xml.GetString2(StringResources.Lookup(59911));
					subject = xml.GetString2(StringResources.Lookup(61046));
					detail = xml.GetString2(StringResources.Lookup(59932));
					memo = xml.GetString2(StringResources.Lookup(59885));
					level = xml.GetInt32(StringResources.Lookup(61088));
					summary = xml.GetString2(StringResources.Lookup(61381));
					position = xml.GetInt32(StringResources.Lookup(59403));
					isEnabled = xml.IsTrue(StringResources.Lookup(59974));
					isVerified = xml.IsTrue(StringResources.Lookup(60050));
				}
			}
		} else return false;

		return true;
	}

	public int Id { get { return id; } }
	public string Name { get { return name; } }
	public string Address { get { return address; } }
	public string Rank { get { return rank; } }
	public string Province { get { return province; } }
	public string Zip { get { return zip; } }
	public string Mobile { get { return mobile; } }
	public string Fax { get { return fax; } }
	public string Web { get { return web; } }
	public string Tag { get { return tag; } }
	public string Kind { get { return kind; } }
	public string Group { get { return group; } }
	public string Subject { get { return subject; } }
	public string Detail { get { return detail; } }
	public string Memo { get { return memo; } }
	public int Level { get { return level; } }
	public string Summary { get { return summary; } }
	public int Position { get { return position; } }
	public bool IsEnabled { get { return isEnabled; } }
	public bool IsVerified { get { return isVerified; } }
}
