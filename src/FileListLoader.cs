/*
 * Loads the file list for a given id into ItemInfo objects exposed through Files. It follows the
 * same steps as DocumentLoader.Load, but adds the id to the request and reads a separate set of
 * looked-up keys.
 */
using System.Collections.Generic;
using System.IO;

class FileListLoader
{
    List<ItemInfo> lista_file = new List<ItemInfo>();

    public bool Load(int id)
    {
        RecordBuilder rich = new RecordBuilder();
        rich.AddString(StringResources.Lookup(4312), StringResources.Lookup(4396));
        rich.AddString(StringResources.Lookup(60877), AppState.DeviceIdCode);
        rich.AddInt32(StringResources.Lookup(60908), AppState.UserId);
        rich.AddInt32(StringResources.Lookup(60964), AppState.CompanyId);
        rich.AddInt32(StringResources.Lookup(61002), id);

        byte[] risp = new byte[0];
        if (!Dialogs.SendRequest(rich.Serialize(), ref risp))
            return false;

        // The list is cleared only after the send succeeds, so a failed request keeps the previous
        // entries. An empty reply leaves the list empty.
        lista_file.Clear();
        if (risp.Length != 0)
        {
            RecordReader rispXml = new RecordReader(risp);
            while (rispXml.ReadNextBlock())
            {
                ItemInfo file = new ItemInfo();
                file.Number = rispXml.GetInt32(StringResources.Lookup(61066));
                file.ArticoloValido = rispXml.GetString2(StringResources.Lookup(61100));
                file.Notes = rispXml.GetString2(StringResources.Lookup(61123));
                // The upper-cased extension includes its dot, so "scan.abc" compares as ".ABC".
                // Files with any other extension, or none, get the second Reference string.
                if (Path.GetExtension(file.Notes).ToUpper() == StringResources.Lookup(61144))
                    file.Reference = StringResources.Lookup(60190);
                else
                    file.Reference = StringResources.Lookup(60247);
                lista_file.Add(file);
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the live list rather than a copy, so its contents change on the next Load.
    /// </summary>
    public List<ItemInfo> Files
    {
        get { return lista_file; }
    }
}
