/// <summary>
/// Requests one byte blob by id from the server and keeps it for the Data property. Until a Fetch
/// succeeds, Data is an empty array.
/// </summary>
class ConfigFetcher
{
    byte[] dati = new byte[0];

    public bool Fetch(int id)
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(5433), StringResources.Lookup(5450));
        rich.AddString(StringResources.Lookup(4205), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(4213), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(4221), AppState.CompanyId);
        rich.AddInt32(StringResources.Lookup(4228), id);

        byte[] risp = new byte[0];
        if (!Dialogs.SendRequest(rich.Serialize(), ref risp))
            return false;

        // Reset before parsing, so an empty reply leaves Data empty instead of holding an earlier
        // fetch's bytes. If the send fails, this line is not reached and the old bytes stay.
        dati = new byte[0];
        if (risp.Length != 0)
        {
            RecordReader rispXml = new RecordReader(risp);
            // Each block overwrites dati, so when several blocks arrive only the last one's bytes
            // remain.
            while (rispXml.ReadNextBlock())
                dati = rispXml.GetBytes(StringResources.Lookup(4239));
        }
        return true;
    }

    public byte[] Data
    {
        get { return dati; }
    }
}
