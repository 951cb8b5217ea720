/// <summary>
/// Queries the server with a process type, a subject and an id. It stores a status code, a message
/// and a retry count from the reply for the Status, Message and Retries properties.
/// </summary>
class StatusFetcher
{
    int stato;
    int tentativi;
    string messaggio = "";

    public bool Fetch(short tipo_processo, string oggetto, int id)
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(7976), StringResources.Lookup(7992));
        rich.AddString(StringResources.Lookup(8056), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(8064), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(8100), AppState.CompanyId);
        rich.AddInt16(StringResources.Lookup(8116), tipo_processo);
        rich.AddString(StringResources.Lookup(8138), oggetto);
        rich.AddInt32(StringResources.Lookup(8144), id);

        byte[] risp = new byte[0];
        if (!Dialogs.SendRequest(rich.Serialize(), ref risp))
            return false;

        // The stored values are not reset. An empty reply keeps the results of an earlier call,
        // which are 0, 0 and an empty string before any call.
        if (risp.Length != 0)
        {
            RecordReader rispXml = new RecordReader(risp);
            // All three values are read from the same block, and the last block overwrites any
            // earlier ones.
            while (rispXml.ReadNextBlock())
            {
                stato = rispXml.GetInt32(StringResources.Lookup(8155));
                messaggio = rispXml.GetString2(StringResources.Lookup(8158));
                tentativi = rispXml.GetInt32(StringResources.Lookup(8160));
            }
        }

        return true;
    }

    public int Status
    {
        get { return stato; }
    }

    public int Retries
    {
        get { return tentativi; }
    }

    public string Message
    {
        get { return messaggio; }
    }
}
