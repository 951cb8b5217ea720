/*
 * Loads a file list from the server into ItemInfo objects held by Files, replacing the list's
 * contents after each successful request. Reference is set to one of two looked-up strings,
 * depending on the extension of the name stored in Notes.
 */
using System.Collections.Generic;
using System.IO;

class DocumentLoader
{
    List<ItemInfo> lista_file = new List<ItemInfo>();

    public bool Load()
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(410), StringResources.Lookup(7542));
        rich.AddString(StringResources.Lookup(7756), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(7764), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(7772), AppState.CompanyId);

        byte[] risp = new byte[0];
        if (!Dialogs.SendRequest(rich.Serialize(), ref risp))
            return false;
        // The list is cleared only after the send succeeds, so a failed request leaves the
        // previous list intact. An empty reply leaves the list empty.
        lista_file.Clear();
        if (risp.Length != 0)
        {
            RecordReader rispXml = new RecordReader(risp);
            while (rispXml.ReadNextBlock())
            {
                ItemInfo file = new ItemInfo();
                file.Number = rispXml.GetInt32(StringResources.Lookup(7825));
                file.ArticoloValido = rispXml.GetString2(StringResources.Lookup(7813));
                file.Notes = rispXml.GetString2(StringResources.Lookup(7807));
                // Path.GetExtension keeps the leading dot, and ToUpper makes the test
                // case-insensitive, so "plan.Abc" gives ".ABC". Any other extension, or no
                // extension, takes the else branch.
                if (Path.GetExtension(file.Notes).ToUpper() == StringResources.Lookup(7832))
                    file.Reference = StringResources.Lookup(7837);
                else
                    file.Reference = StringResources.Lookup(7843);
                lista_file.Add(file);
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the live list, so a caller's reference changes when Load runs again.
    /// </summary>
    public List<ItemInfo> Files
    {
        get { return lista_file; }
    }
}
