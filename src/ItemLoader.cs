/*
 * Loads a list of entries from the server into TransactionHeader objects exposed through Items.
 * Each block supplies an id, a timestamp turned into display text, a closed flag and close time,
 * and a text kept both whole and shortened. A further description is filled only when
 * FeatureFlags.IsStarted is set.
 */
using System;
using System.Collections.Generic;

class ItemLoader
{
    List<TransactionHeader> lista_voci = new List<TransactionHeader>();

    public bool Load()
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(1720), StringResources.Lookup(1739));
        rich.AddString(StringResources.Lookup(1810), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(1831), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(1850), AppState.CompanyId);

        byte[] risp = new byte[0];
        if (!Dialogs.SendRequest(rich.Serialize(), ref risp))
            return false;

        // The list is cleared only once the send has succeeded, so a failed request keeps the old
        // entries. An empty reply leaves the list empty.
        lista_voci.Clear();
        if (risp.Length != 0)
        {
            RecordReader rispXml = new RecordReader(risp);
            while (rispXml.ReadNextBlock())
            {
                string testo = rispXml.GetString2(StringResources.Lookup(1853));
                string testoCorto;
                // Texts longer than 100 characters are cut to their first 100 plus a looked-up
                // suffix. For example, 250 characters become 100 plus the suffix, while a text of
                // exactly 100 stays unchanged.
                if (testo.Length > 100)
                    testoCorto = testo.Substring(0, 100) + StringResources.Lookup(1983);
                else
                    testoCorto = testo;

                TransactionHeader voce = new TransactionHeader();
                voce.NMcs_TaskId = rispXml.GetInt32(StringResources.Lookup(2009));
                DateTime dataOra = rispXml.GetDateTime(StringResources.Lookup(2002));
                // Date and time use the current culture's short formats, joined by a looked-up
                // separator.
                voce.Code = dataOra.ToShortDateString() + StringResources.Lookup(2011) + dataOra.ToShortTimeString();
                voce.IsClosed = rispXml.IsTrue(StringResources.Lookup(2024));
                voce.CloseTime = rispXml.GetDateTime(StringResources.Lookup(1987));
                voce.Note = testo;
                voce.Reference = testoCorto;
                // Set to an empty string first, so Description is never null when the flag is off.
                voce.Description = "";
                if (FeatureFlags.IsStarted)
                    voce.Description = ViewHelper.Translate(StringResources.Lookup(19)) + StringResources.Lookup(28) + rispXml.GetString2(StringResources.Lookup(35));
                lista_voci.Add(voce);
            }
        }
        return true;
    }

    public List<TransactionHeader> Items
    {
        get { return lista_voci; }
    }
}
