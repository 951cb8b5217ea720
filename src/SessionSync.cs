/// <summary>
/// Asks the server about a given user id and keeps the answer in Validated. Sync returns true only
/// when the request succeeded and the reply was not empty.
/// </summary>
class SessionSync
{
    private bool validated = false;

    public bool Sync(int id_utente)
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(2652), StringResources.Lookup(2683));
        rich.AddString(StringResources.Lookup(2799), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(2807), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(2815), AppState.CompanyId);
        rich.AddInt32(StringResources.Lookup(2822), id_utente);

        byte[] risp = new byte[0];
        if (!Dialogs.SendRequest(rich.Serialize(), ref risp))
            return false;
        // Here an empty reply counts as failure, unlike the fetchers that accept it. Validated
        // then keeps its previous value, which is false before any sync.
        if (risp.Length == 0)
            return false;
        RecordReader rispXml = new RecordReader(risp);
        // With several blocks, the flag from the last block decides Validated.
        while (rispXml.ReadNextBlock())
            validated = rispXml.IsTrue(StringResources.Lookup(2829));

        return true;
    }

    public bool Validated
    {
        get { return validated; }
    }
}
