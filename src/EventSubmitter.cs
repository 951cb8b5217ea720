/*
 * Queues an event on the device instead of sending it. SubmitEvent packs into one record the
 * codes, amounts and texts, the AppState identifiers and values cy and cz, local and UTC
 * timestamps, the signature with photos and attachments, and the tags. It then writes that record
 * to a new file. The photo and attachment files are deleted only after that write succeeds.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using SelneRex.Classi;
using SelneRex.Structs;

internal class EventSubmitter
{
	public bool SubmitEvent(Android.App.Activity activity, short code, short subCode, string description, decimal firstAmount, decimal secondAmount, decimal thirdAmount, string notes, bool hasSignature, Android.Graphics.Bitmap signature, List<Immagine> photos, List<Immagine> attachments, List<string> tags, string comment)
	{
		RecordBuilder builder = new RecordBuilder();
		builder.AddString(StringResources.Lookup(57988), StringResources.Lookup(57996));
		builder.AddString(StringResources.Lookup(58646), AppState.DeviceIdCode);
		builder.AddString(StringResources.Lookup(58080), AppState.UserId);
		builder.AddString(StringResources.Lookup(58140), AppState.du);
		builder.AddInt16(StringResources.Lookup(58254), code);
		builder.AddInt16(StringResources.Lookup(58119), subCode);
		builder.AddString(StringResources.Lookup(64612), AppState.CompanyId);
		builder.AddDateTime(StringResources.Lookup(58177), System.DateTime.Now);
		builder.AddDateTime(StringResources.Lookup(57979), System.DateTime.Now.ToUniversalTime());
		builder.AddDecimal(StringResources.Lookup(58662), AppState.cy);
		builder.AddDecimal(StringResources.Lookup(58097), AppState.cz);
		// thirdAmount is added before secondAmount, and each value is paired with its own key in
		// the call, so keep each key with its argument if this order changes.
		builder.AddDecimal(StringResources.Lookup(57943), firstAmount);
		builder.AddDecimal(StringResources.Lookup(58054), thirdAmount);
		builder.AddDecimal(StringResources.Lookup(58190), secondAmount);
		builder.AddString(StringResources.Lookup(57960), description);
		builder.AddString(StringResources.Lookup(58109), notes);
		builder.AddString(StringResources.Lookup(58128), comment);
		builder.AddBytes(StringResources.Lookup(57934), Dialogs.PackSignatureAndPhotos(hasSignature, signature, photos, attachments));
		builder.AddBytes(StringResources.Lookup(58088), Dialogs.PackTags(tags));
		Guid fileId = Guid.NewGuid();
		// A new Guid names each file, so queued events do not overwrite one another. A failed
		// write returns false with the image files still in place.
		if (!SelneRex.Classi.FileRW.WriteAllBytes(fileId.ToString() + StringResources.Lookup(58175), builder.Serialize()))
		{
			return false;
		}
		SelneRex.Classi.FileRW.Delete(photos);
		SelneRex.Classi.FileRW.Delete(attachments);
		return true;
	}
}
