using System;

using Android.App;

using SelneRex.Classi;

/// <summary>
/// Sends a log text with identity and position. When offline, or if the send fails, it queues the
/// text as a local file.
/// </summary>
internal class LogSubmitter
{
    public bool SubmitLog(Activity activity, string text)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(2493), StringResources.Lookup(2507));
        builder.AddString(StringResources.Lookup(2524), AppState.companyCode);
        builder.AddString(StringResources.Lookup(2585), AppState.userCode);
        builder.AddString(StringResources.Lookup(2563), AppState.deviceCode);
        builder.AddDateTime(StringResources.Lookup(2554), DateTime.Now);
        builder.AddDateTime(StringResources.Lookup(2482), DateTime.Now.ToUniversalTime());
        // The position is sent with no age check and without accuracy.
        builder.AddDecimal(StringResources.Lookup(2574), AppState.latitude);
        builder.AddDecimal(StringResources.Lookup(2542), AppState.longitude);
        builder.AddString(StringResources.Lookup(2532), text);

        if (Dialogs.IsConnected(activity))
        {
            byte[] response = new byte[0];

            if (Dialogs.SendRequest(builder.Serialize(), ref response))
            {
                return true;
            }
        }

        // Only the file-write outcome decides the result on this path.
        Guid fileId = Guid.NewGuid();

        return FileRW.WriteAllBytes(fileId.ToString() + StringResources.Lookup(2621), builder.Serialize());
    }
}
