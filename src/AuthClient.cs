internal class AuthClient {
    /// <summary>
    /// Returns true whenever the request succeeds; the response body is not inspected.
    /// </summary>
    public bool SendLoginRequest(string userName, string password, string deviceName)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(50993), StringResources.Lookup(51018));
        builder.AddString(StringResources.Lookup(51033), AppState.DeviceId);
        builder.AddString(StringResources.Lookup(51041), userName);
        // The password is added under the same key as the request-type entry above.
        builder.AddString(StringResources.Lookup(50993), password);
        builder.AddString(StringResources.Lookup(51053), deviceName);
        byte[] data = new byte[0];
        if (!Dialogs.SendRequest(builder.Serialize(), ref data))
        {
            return false;
        }

        return true;
    }
}
