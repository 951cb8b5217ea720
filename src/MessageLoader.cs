/*
 * Loads a list of entries from the server into AuditEntry objects exposed through Messages. Each
 * block gives codes, an id, two dates, a flag, a comment and a text, and the text is stored both
 * whole and shortened. The Kind value is taken from the reply only when FeatureFlags.IsStarted is
 * set; otherwise a fixed looked-up string is used.
 */
using System.Collections.Generic;

class MessageLoader
{
    List<AuditEntry> lista_messaggi = new List<AuditEntry>();

    public bool Load()
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(2972), StringResources.Lookup(2980));
        rich.AddString(StringResources.Lookup(3028), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(3036), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(3044), AppState.CompanyId);

        byte[] risp = new byte[0];
        if (!Dialogs.SendRequest(rich.Serialize(), ref risp))
            return false;

        // The list is cleared only after the send succeeds, so a failed request keeps the earlier
        // messages. An empty reply leaves the list empty.
        lista_messaggi.Clear();
        if (risp.Length != 0)
        {
            RecordReader rispXml = new RecordReader(risp);
            while (rispXml.ReadNextBlock())
            {
                string testo = rispXml.GetString2(StringResources.Lookup(3055));
                string testoCorto;
                // A text over 100 characters is cut to its first 100 plus a looked-up suffix, so
                // 101 characters become 100 plus the suffix. Shorter texts are kept as they are.
                if (testo.Length > 100)
                    testoCorto = testo.Substring(0, 100) + StringResources.Lookup(3057);
                else
                    testoCorto = testo;

                // This default is used for every entry unless the flag is set, in which case each
                // block supplies its own value.
                string operatore = StringResources.Lookup(3061);
                if (FeatureFlags.IsStarted)
                    operatore = rispXml.GetString2(StringResources.Lookup(3067));

                AuditEntry messaggio = new AuditEntry();
                messaggio.MovCode = rispXml.GetString2(StringResources.Lookup(1112));
                messaggio.Id = rispXml.GetInt32(StringResources.Lookup(1105));
                messaggio.CreatedAt = rispXml.GetDateTime(StringResources.Lookup(1043));
                messaggio.IsKeyRow = rispXml.IsTrue(StringResources.Lookup(1103));
                messaggio.DateTo = rispXml.GetDateTime(StringResources.Lookup(1024));
                messaggio.Comment = rispXml.GetString2(StringResources.Lookup(1090));
                messaggio.Kind = operatore;
                // Detail keeps the full text and Origin the shortened one, so callers can show
                // either form.
                messaggio.Detail = testo;
                messaggio.Origin = testoCorto;
                lista_messaggi.Add(messaggio);
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the live list, which the next Load clears and refills.
    /// </summary>
    public List<AuditEntry> Messages
    {
        get { return lista_messaggi; }
    }
}
