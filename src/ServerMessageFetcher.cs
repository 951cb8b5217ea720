/// <summary>
/// Asks the server for a message and stores it in Message. FetchMessage returns false when the send
/// fails or the response is empty, and in both cases the previous message is kept. When several
/// blocks come back, each one overwrites the field, so only the last block's text remains. The
/// message starts as an empty string.
/// </summary>
class ServerMessageFetcher
{
    public bool FetchMessage()
    {
        RecordBuilder _rRWIn = new RecordBuilder();
        _rRWIn.AddString(StringResources.Lookup(58833), StringResources.Lookup(58849));
        _rRWIn.AddInt32(StringResources.Lookup(58877), (int)FeatureFlags.FallbackMode);
        _rRWIn.AddInt32(StringResources.Lookup(58885), (int)FeatureFlags.ActiveMode);
        _rRWIn.AddInt32(StringResources.Lookup(58893), (int)FeatureFlags.DefaultMode);
        _rRWIn.AddBoolean(StringResources.Lookup(58900), FeatureFlags.HasPermission);

        byte[] bytes = new byte[0];
        if (!Dialogs.SendRequest(_rRWIn.Serialize(), ref bytes))
        {
            return false;
        }
        if (bytes.Length == 0)
        {
            return false;
        }
        RecordReader rRWOut = new RecordReader(bytes);
        while (rRWOut.ReadNextBlock())
        {
            this.message = rRWOut.GetString2(StringResources.Lookup(58915));
        }
        return true;
    }

    public string Message
    {
        get { return message; }
    }

    private string message = "";
}
