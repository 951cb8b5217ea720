/// <summary>
/// Sends a link to the server; the reply is ignored, and only exchange failure returns false.
/// </summary>
class LinkNotifier
{
    public bool Notify(string collegamento)
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(7534), StringResources.Lookup(7573));
        rich.AddString(StringResources.Lookup(7610), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(7618), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(7626), AppState.CompanyId);
        rich.AddInt32(StringResources.Lookup(7629), AppState.du);
        rich.AddString(StringResources.Lookup(7640), collegamento);

        byte[] risp = new byte[0];
        if (!Dialogs.SendRequest(rich.Serialize(), ref risp))
            return false;
        return true;
    }
}
