/// <summary>
/// Fetches a width and height pair from the server, sending the identity fields plus AppState.cs,
/// cu, cv and cw, and stores the pair for the Width and Height properties. Both values are read
/// inside the same loop pass, so they come from the same block.
/// </summary>
class DimensionsFetcher
{
    int larghezza;
    int altezza;

    public bool Fetch()
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(602), StringResources.Lookup(610));
        rich.AddString(StringResources.Lookup(652), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(660), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(668), AppState.CompanyId);
        rich.AddInt32(StringResources.Lookup(679), AppState.cs);
        rich.AddInt32(StringResources.Lookup(687), AppState.cu);
        rich.AddInt32(StringResources.Lookup(696), AppState.cv);
        rich.AddInt32(StringResources.Lookup(715), AppState.cw);

        byte[] risp = new byte[0];
        if (!Dialogs.SendRequest(rich.Serialize(), ref risp))
            return false;

        // Neither field is reset. An empty reply keeps the earlier values, which are 0 and 0
        // before any successful fetch.
        if (risp.Length != 0)
        {
            RecordReader rispXml = new RecordReader(risp);
            // When several blocks arrive, the pair from the last block is kept.
            while (rispXml.ReadNextBlock())
            {
                larghezza = rispXml.GetInt32(StringResources.Lookup(723));
                altezza = rispXml.GetInt32(StringResources.Lookup(728));
            }
        }
        return true;
    }

    public int Width
    {
        get { return larghezza; }
    }

    public int Height
    {
        get { return altezza; }
    }
}
