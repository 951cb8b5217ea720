using System;
using SelneRex.Classi;

/// <summary>
/// Holds counters returned by the server. The fields keep their defaults, a blank timestamp and
/// zeros, until ReadHeader succeeds with a non-empty reply.
/// </summary>
internal class RecordHeader {
    private DateTime timestamp = DataOra.Blank;

    private int sequence;

    private int rank;

    private int quantity;

    private int total;

    private int offset;

    private int limit;

    private int width;

    private int height;

    private int depth;

    private int scale;

    private int ratio;

    private int margin;

    private int version;

    public DateTime Timestamp => timestamp;

    public int Sequence => sequence;

    public int Rank => rank;

    public int Quantity => quantity;

    public int Total => total;

    public int Offset => offset;

    public int Limit => limit;

    public int Width => width;

    public int Height => height;

    public int Depth => depth;

    public int Scale => scale;

    public int Ratio => ratio;

    public int Margin => margin;

    public int Version => version;

    /// <summary>
    /// Returns false on a failed or empty reply, leaving all fields unchanged.
    /// </summary>
    public bool ReadHeader()
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(56609), StringResources.Lookup(56617));
        builder.AddString(StringResources.Lookup(56655), AppState.DeviceId);
        builder.AddString(StringResources.Lookup(56663), AppState.UserId);
        builder.AddString(StringResources.Lookup(56687), AppState.CompanyId);
        byte[] data = new byte[0];
        if (!Dialogs.SendRequest(builder.Serialize(), ref data))
        {
            return false;
        }

        if (data.Length == 0)
        {
            return false;
        }

        RecordReader reader = new RecordReader(data);
        // Every block overwrites every field, so after several blocks only the last one's values
        // are kept.
        while (reader.ReadNextBlock())
        {
            timestamp = reader.GetDateTime(StringResources.Lookup(56706));
            sequence = reader.GetInt32(StringResources.Lookup(55226));
            rank = reader.GetInt32(StringResources.Lookup(55063));
            quantity = reader.GetInt32(StringResources.Lookup(55347));
            total = reader.GetInt32(StringResources.Lookup(55200));
            offset = reader.GetInt32(StringResources.Lookup(55259));
            limit = reader.GetInt32(StringResources.Lookup(55172));
            width = reader.GetInt32(StringResources.Lookup(55367));
            height = reader.GetInt32(StringResources.Lookup(55401));
            depth = reader.GetInt32(StringResources.Lookup(55141));
            scale = reader.GetInt32(StringResources.Lookup(55381));
            ratio = reader.GetInt32(StringResources.Lookup(55163));
            margin = reader.GetInt32(StringResources.Lookup(55236));
            version = reader.GetInt32(StringResources.Lookup(55287));
        }

        return true;
    }
}
