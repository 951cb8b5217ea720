/*
 * Sends a string value with the device, user and company identifiers through Dialogs.SendRequest,
 * then stores the token read from the reply for Token to return.
 */
using Android.Content;
using SelneRex.Classi;

class TokenFetcher
{
    string token = "";
    public bool Fetch(string value)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(61563), StringResources.Lookup(61615));
        builder.AddString(StringResources.Lookup(61682), AppState.DeviceIdCode);
        builder.AddString(StringResources.Lookup(61690), AppState.UserId);
        builder.AddString(StringResources.Lookup(61698), AppState.CompanyId);
        builder.AddString(StringResources.Lookup(61701), value);

        byte[] response = new byte[0];
        if (!Dialogs.SendRequest(builder.Serialize(), ref response))
            return false;

        // An empty reply returns false and keeps the previous token.
        if (response.Length == 0)
            return false;

        RecordReader reader = new RecordReader(response);
        while (reader.ReadNextBlock())
            token = reader.GetString2(StringResources.Lookup(61715));
        return true;
    }
    public string Token
    {
        get
        {
            return token;
        }
    }
}
