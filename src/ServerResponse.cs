/// <summary>
/// The login call: sends the credentials through AuthClient and reads who the server says the
/// user is. UserId 0 means the server refused the credentials.
/// </summary>
internal class ServerResponse
{
    public int UserId;
    public int CompanyId;
    public string UserName = "";
    public string Role = "";
    public string MinimumVersion = "";

    /// <summary>
    /// False when the server could not be reached. The version is checked by the caller against
    /// MinimumVersion.
    /// </summary>
    public bool Query(string user, string password, string warehouse, string version)
    {
        AuthClient client = new AuthClient();
        if (!client.SendLoginRequest(user, password, warehouse))
        {
            return false;
        }

        RecordReader reader = new RecordReader(client.Reply);
        if (reader.ReadNextBlock())
        {
            this.UserId = reader.GetInt32("USERID");
            this.CompanyId = reader.GetInt32("COMPANYID");
            this.UserName = reader.GetString2("USERNAME");
            this.Role = reader.GetString2("ROLE");
            this.MinimumVersion = reader.GetString2("MINVERSION");
        }
        return true;
    }
}
