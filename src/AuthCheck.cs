/// <summary>
/// Sends a code with the current device, user and company identifiers through Dialogs.SendRequest
/// and keeps the answer in isValid for IsValid to return. Validate returns true whenever a
/// non-empty reply arrives, even if the code was rejected, and the last block read decides the
/// flag.
/// </summary>
class AuthCheck
{
    private bool isValid = false;
    public bool Validate(int code)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(61730), StringResources.Lookup(61738));
        builder.AddString(StringResources.Lookup(61811), AppState.DeviceIdCode);
        builder.AddString(StringResources.Lookup(61819), AppState.UserId);
        builder.AddString(StringResources.Lookup(61827), AppState.CompanyId);
        builder.AddInt32(StringResources.Lookup(61844), code);

        byte[] response = new byte[0];
        if (!Dialogs.SendRequest(builder.Serialize(), ref response))
            return false;

        if (response.Length == 0)
            return false;

        RecordReader reader = new RecordReader(response);
        while (reader.ReadNextBlock())
            isValid = reader.IsTrue(StringResources.Lookup(52185));
        return true;
    }
    public bool IsValid
    {
        get
        {
            return isValid;
        }
    }
}
