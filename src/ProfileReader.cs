/*
 * Fetches one record of a number, a date, a title and a text from the server and keeps them for
 * the read-only properties. Until a successful Read they hold 0, DataOra.Blank and empty strings.
 */
using System;

using SelneRex.Classi;

class ProfileReader
{
    int numero;
    string titolo = "";
    string testo = "";
    /// <summary>
    /// Starts as DataOra.Blank rather than the default DateTime, so callers can compare against
    /// that value before any data arrives.
    /// </summary>
    DateTime data_ora = DataOra.Blank;

    public bool Read()
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(155), StringResources.Lookup(163));
        rich.AddString(StringResources.Lookup(197), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(205), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(213), AppState.CompanyId);

        byte[] risp = new byte[0];
        if (!Dialogs.SendRequest(rich.Serialize(), ref risp))
            return false;

        // The fields are not reset. An empty reply or a failed send keeps the values from an
        // earlier call.
        if (risp.Length != 0)
        {
            RecordReader rispXml = new RecordReader(risp);
            // Every block overwrites all four fields, so with several blocks only the last block's
            // values remain.
            while (rispXml.ReadNextBlock())
            {
                numero = rispXml.GetInt32(StringResources.Lookup(220));
                data_ora = rispXml.GetDateTime(StringResources.Lookup(241));
                titolo = rispXml.GetString2(StringResources.Lookup(239));
                testo = rispXml.GetString2(StringResources.Lookup(260));
            }
        }

        return true;
    }

    public int Number
    {
        get { return numero; }
    }
    public DateTime Date
    {
        get { return data_ora; }
    }
    public string Text
    {
        get { return testo; }
    }
    public string Title
    {
        get { return titolo; }
    }
}
