internal class UpdateApplier
{
    /// <summary>
    /// Fetches settings and stores each value through ViewHelper.SaveValue. Returns false if the
    /// request fails or the reply is empty.
    /// </summary>
    public bool ApplyUpdates()
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(52106), StringResources.Lookup(52114));
        builder.AddString(StringResources.Lookup(52140), AppState.DeviceId);
        builder.AddString(StringResources.Lookup(52148), AppState.CompanyId);
        byte[] data = new byte[0];
        if (!Dialogs.SendRequest(builder.Serialize(), ref data))
        {
            return false;
        }

        // An empty reply counts as failure, so nothing is saved and no earlier values are touched.
        if (data.Length == 0)
        {
            return false;
        }

        RecordReader reader = new RecordReader(data);
        // Each block is keyed by the same field, which is passed as the second argument of every
        // save. Each of the listed settings is saved from its own field of the block.
        while (reader.ReadNextBlock())
        {
            ViewHelper.SaveValue(StringResources.Lookup(52159), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(52159)));
            ViewHelper.SaveValue(StringResources.Lookup(51147), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(51147)));
            ViewHelper.SaveValue(StringResources.Lookup(51159), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(51159)));
            ViewHelper.SaveValue(StringResources.Lookup(52165), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(52165)));
            ViewHelper.SaveValue(StringResources.Lookup(51140), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(51140)));
            ViewHelper.SaveValue(StringResources.Lookup(49167), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(49167)));
            ViewHelper.SaveValue(StringResources.Lookup(49398), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(49398)));
            ViewHelper.SaveValue(StringResources.Lookup(49170), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(49170)));
            ViewHelper.SaveValue(StringResources.Lookup(52168), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(52168)));
            ViewHelper.SaveValue(StringResources.Lookup(52166), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(52166)));
            ViewHelper.SaveValue(StringResources.Lookup(51149), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(51149)));
            ViewHelper.SaveValue(StringResources.Lookup(51187), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(51187)));
            ViewHelper.SaveValue(StringResources.Lookup(51150), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(51150)));
            ViewHelper.SaveValue(StringResources.Lookup(51152), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(51152)));
            ViewHelper.SaveValue(StringResources.Lookup(52175), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(52175)));
            ViewHelper.SaveValue(StringResources.Lookup(49169), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(49169)));
            ViewHelper.SaveValue(StringResources.Lookup(49397), reader.GetString2(StringResources.Lookup(52162)), reader.GetString2(StringResources.Lookup(49397)));
        }

        return true;
    }
}
