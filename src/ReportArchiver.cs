using System;
using System.Collections.Generic;
using Android.App;
using SelneRex.Classi;
using SelneRex.Structs;

internal class ReportArchiver {
    /// <summary>
    /// Saves a checklist report as a local file for later upload and then deletes the images it
    /// packed.
    /// </summary>
    public bool ArchiveReport(Activity activity, string code, string description, List<ElementoCheckListValorizzato> items, List<Immagine> images, string note)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString(StringResources.Lookup(51440), StringResources.Lookup(51460));
        builder.AddString(StringResources.Lookup(51485), AppState.DeviceId);
        builder.AddString(StringResources.Lookup(50585), AppState.UserId);
        builder.AddString(StringResources.Lookup(50464), AppState.CompanyId);
        builder.AddDateTime(StringResources.Lookup(50495), DateTime.Now);
        builder.AddDateTime(StringResources.Lookup(50723), DateTime.Now.ToUniversalTime());
        builder.AddString(StringResources.Lookup(51417), AppState.OperatorCode);
        builder.AddString(StringResources.Lookup(50706), AppState.TerminalCode);
        builder.AddString(StringResources.Lookup(50732), code);
        builder.AddString(StringResources.Lookup(50482), description);
        builder.AddString(StringResources.Lookup(50718), note);
        builder.AddBytes(StringResources.Lookup(50613), ChecklistSerializer.BuildChecklistBytes(items));
        builder.AddBytes(StringResources.Lookup(50663), Dialogs.PackImages(images));
        // A new GUID per report keeps pending report files from replacing one another.
        Guid guid = Guid.NewGuid();
        if (!FileRW.WriteAllBytes(guid.ToString() + StringResources.Lookup(51501), builder.Serialize()))
        {
            return false;
        }

        // Images are removed only after the file write succeeded; on failure they stay for a
        // retry.
        FileRW.Delete(images);
        return true;
    }
}
