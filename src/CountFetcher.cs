/// <summary>
/// Asks the server for a single integer, keyed by the shared identity fields and AppState.cs, and
/// exposes it through Count after a successful Fetch.
/// </summary>
class CountFetcher
{
    int conteggio;

    public bool Fetch()
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(774), StringResources.Lookup(782));
        rich.AddString(StringResources.Lookup(864), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(872), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(880), AppState.CompanyId);
        rich.AddInt32(StringResources.Lookup(891), AppState.cs);

        byte[] risp = new byte[0];
        if (!Dialogs.SendRequest(rich.Serialize(), ref risp))
            return false;

        // conteggio is not reset here. An empty reply or a failed send keeps the value from an
        // earlier call, which is 0 before any call.
        if (risp.Length != 0)
        {
            RecordReader rispXml = new RecordReader(risp);
            // If several blocks arrive, the value from the last block wins.
            while (rispXml.ReadNextBlock())
                conteggio = rispXml.GetInt32(StringResources.Lookup(899));
        }
        return true;
    }

    public int Count
    {
        get { return conteggio; }
    }
}
