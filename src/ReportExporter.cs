/*
 * Uploads a filled checklist and its images in one request, then removes the images once the send
 * succeeds. The request carries the identifiers and three more AppState values, local and UTC
 * timestamps, the user name, the serialized checklist bytes and the packed image list.
 */
using System;
using System.Collections.Generic;
using SelneRex.Classi;
using SelneRex.Structs;

class ReportExporter {
	// metodo ASMX SAVECHECKLIST
	public bool Export(List<ElementoCheckListValorizzato> pCheckList,
		List<Immagine> listaImmagini,
		string aUsername)
	{
		RecordBuilder wreq = new RecordBuilder();
		wreq.AddString(StringResources.Lookup(55110), StringResources.Lookup(55118));
		wreq.AddString(StringResources.Lookup(53265), AppState.DeviceIdCode);
		wreq.AddString(StringResources.Lookup(53273), AppState.UserId);
		wreq.AddString(StringResources.Lookup(53281), AppState.CompanyId);
		wreq.AddString(StringResources.Lookup(53288), AppState.du);
		wreq.AddDateTime(StringResources.Lookup(53303), DateTime.Now);
		wreq.AddDateTime(StringResources.Lookup(53308), DateTime.Now.ToUniversalTime());
		wreq.AddString(StringResources.Lookup(53338), AppState.cy);
		wreq.AddString(StringResources.Lookup(53755), AppState.cz);
		wreq.AddString(StringResources.Lookup(53767), aUsername);
		wreq.AddBytes(StringResources.Lookup(53783), ChecklistSerializer.BuildChecklistBytes(pCheckList));
		wreq.AddString(StringResources.Lookup(53803), Dialogs.PackImageList(listaImmagini));
		byte[] res = new byte[0];
		if (Dialogs.SendRequest(wreq.Serialize(), ref res))
		{
			// Images are deleted only after a successful send. On failure Delete is not called and
			// false is returned, and the reply bytes are never examined.
			FileRW.Delete(listaImmagini);
			return true;
		}

		return false;
	}
}
