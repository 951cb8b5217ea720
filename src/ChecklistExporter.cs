using System;
using System.Collections.Generic;
using Android.App;
using SelneRex.Classi;
using SelneRex.Structs;

internal class ChecklistExporter
{
	/// <summary>
	/// Packs the checklist with its pictures and sends it at once when Dialogs.IsConnected reports the
	/// activity can reach the server. If not, or if the send fails, it queues it as a local file.
	/// Returns false only when that file cannot be written.
	/// </summary>
	public bool SaveChecklist(Android.App.Activity activity, short reportId, List<SelneRex.Structs.ElementoCheckListValorizzato> checklist, List<Immagine> images, string comment)
	{
		// The section starts at the default label. Once any element matches the 5397 value it
		// switches to that value and stays there for the rest of the loop.
		string section = StringResources.Lookup(7042);
		foreach (SelneRex.Structs.ElementoCheckListValorizzato element in checklist)
		{
			if (element.MotriceRimorchio == StringResources.Lookup(5397))
			{
				section = StringResources.Lookup(5397);
			}
		}
		RecordBuilder builder = new RecordBuilder();
		builder.AddString(StringResources.Lookup(5577), StringResources.Lookup(5585));
		builder.AddString(StringResources.Lookup(5569), AppState.DeviceIdCode);
		builder.AddString(StringResources.Lookup(5698), AppState.UserId);
		builder.AddString(StringResources.Lookup(5478), AppState.CompanyId);
		builder.AddString(StringResources.Lookup(5633), AppState.du);
		builder.AddInt16(StringResources.Lookup(5706), reportId);
		builder.AddDateTime(StringResources.Lookup(5716), System.DateTime.Now);
		builder.AddDateTime(StringResources.Lookup(5501), DateTime.Now.ToUniversalTime());
		builder.AddDecimal(StringResources.Lookup(5666), AppState.cy);
		builder.AddDecimal(StringResources.Lookup(5538), AppState.cz);
		builder.AddString(StringResources.Lookup(5417), comment);
		builder.AddBytes(StringResources.Lookup(5481), ChecklistSerializer.BuildChecklistBytes(checklist));
		builder.AddBytes(StringResources.Lookup(5518), Dialogs.PackSection(images, section));
		// A failed send falls through to the queue path, so the checklist is never lost. The
		// response bytes are ignored.
		if (Dialogs.IsConnected(activity))
		{
			byte[] response = new byte[0];
			if (Dialogs.SendRequest(builder.Serialize(), ref response))
			{
				// Pictures are deleted only after the data has been sent or written. On failure
				// they are kept so the user can retry.
				SelneRex.Classi.FileRW.Delete(images);
				return true;
			}
		}
		// A fresh GUID per file keeps queued files from overwriting one another.
		Guid fileId = Guid.NewGuid();
		if (!SelneRex.Classi.FileRW.WriteAllBytes(fileId.ToString() + StringResources.Lookup(5725), builder.Serialize()))
		{
			return false;
		}
		SelneRex.Classi.FileRW.Delete(images);
		return true;
	}
}
