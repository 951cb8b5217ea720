/// <summary>
/// Sends a request carrying the FeatureFlags modes and reads a single integer result into
/// ResultCode. A failed send returns false. A successful but empty response still returns true and
/// leaves the previous code unchanged. When several blocks come back, the last one's value wins.
/// Before any response has been read, ResultCode is 0, the default value of the int field.
/// </summary>
class SessionLoader
{
    private int resultCode;

    public bool LoadSession()
    {
        RecordBuilder rRWIn = new RecordBuilder();
        rRWIn.AddString(StringResources.Lookup(60182), StringResources.Lookup(60188));
        rRWIn.AddInt32(StringResources.Lookup(60245), (int)FeatureFlags.FallbackMode);
        rRWIn.AddInt32(StringResources.Lookup(60253), (int)FeatureFlags.ActiveMode);
        rRWIn.AddInt32(StringResources.Lookup(60261), (int)FeatureFlags.DefaultMode);
        rRWIn.AddString(StringResources.Lookup(60268), FeatureFlags.PendingMode.ToString());
        rRWIn.AddString(StringResources.Lookup(60276), FeatureFlags.NextMode.ToString());
        rRWIn.AddString(StringResources.Lookup(58614), FeatureFlags.StartMode.ToString());
        rRWIn.AddString(StringResources.Lookup(58625), FeatureFlags.EndMode.ToString());
        byte[] bytes = new byte[0];
        if (!Dialogs.SendRequest(rRWIn.Serialize(), ref bytes))
        {
            return false;
        }
        if (bytes.Length > 0)//scorro tutti i valori restituiti
        {
            RecordReader rRWOut = new RecordReader(bytes);
            while (rRWOut.ReadNextBlock())
            {
                resultCode = rRWOut.GetInt32(StringResources.Lookup(58633));
            }
        }
        return true;
    }

    public int ResultCode
    {
        get { return resultCode; }
    }
}
