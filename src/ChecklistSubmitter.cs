/*
 * Sends a checklist and its images to the server in one record, together with the FeatureFlags
 * modes, the permission flag, timestamps and the device token. There is no connectivity check and
 * no file fallback: a failed send returns false and leaves everything as it was, and only a
 * successful send passes the images on to FileRW.Delete.
 */
using System;
using System.Collections.Generic;
using SelneRex.Structs;
using SelneRex.Classi;

class ChecklistSubmitter
{
    public bool SubmitChecklist(List<ElementoCheckListValorizzato> checklistItems, List<Immagine> images, string deviceToken)
    {
        RecordBuilder _rRWIn = new RecordBuilder();
        _rRWIn.AddString(StringResources.Lookup(58654), StringResources.Lookup(58669));

        _rRWIn.AddInt32(StringResources.Lookup(58702), (int)FeatureFlags.FallbackMode);
        _rRWIn.AddInt32(StringResources.Lookup(58710), (int)FeatureFlags.ActiveMode);
        _rRWIn.AddInt32(StringResources.Lookup(58718), (int)FeatureFlags.DefaultMode);
        _rRWIn.AddBoolean(StringResources.Lookup(58721), FeatureFlags.HasPermission);

        _rRWIn.AddDateTime(StringResources.Lookup(58732), DateTime.Now);
        _rRWIn.AddDateTime(StringResources.Lookup(58741), DateTime.Now.ToUniversalTime());
        _rRWIn.AddString(StringResources.Lookup(58758), FeatureFlags.SelectedMode.ToString());
        _rRWIn.AddString(StringResources.Lookup(58765), FeatureFlags.HighlightMode.ToString());
        _rRWIn.AddString(StringResources.Lookup(58777), deviceToken);

        // The checklist and the images travel as nested byte blobs. ChecklistSerializer and
        // Dialogs.SerializeImages produce them, and each is stored under its own key.
        _rRWIn.AddBytes(StringResources.Lookup(58793), ChecklistSerializer.BuildChecklistBytes(checklistItems));
        _rRWIn.AddBytes(StringResources.Lookup(58813), Dialogs.SerializeImages(images));

        byte[] bytes = new byte[0];
        // On failure the method returns before the delete, so the images stay available for
        // another attempt.
        if (!Dialogs.SendRequest(_rRWIn.Serialize(), ref bytes))
        {
            return false;
        }

        // This runs only after the server has accepted the request.
        SelneRex.Classi.FileRW.Delete(images);
        return true;
    }
}
