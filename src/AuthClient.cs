internal class AuthClient {
    /// <summary>
    /// The server's answer to the last login request.
    /// </summary>
    public byte[] Reply = new byte[0];

    /// <summary>
    /// Returns true whenever the request succeeds; the answer is left in Reply.
    /// </summary>
    public bool SendLoginRequest(string userName, string password, string deviceName)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(50993), StringResources.Lookup(51018));
        builder.AddString(StringResources.Lookup(51033), AppState.DeviceId);
        builder.AddString(StringResources.Lookup(51041), userName);
        builder.AddString(StringResources.Lookup(51047), password);
        builder.AddString(StringResources.Lookup(51053), deviceName);
        if (!Dialogs.SendRequest(builder.Serialize(), ref this.Reply))
        {
            return false;
        }

        return true;
    }
}
