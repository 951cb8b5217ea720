/*
 * Queues an item record on the device. SubmitItem packs the codes, description and comment, the
 * AppState identifiers and values cy and cz, local and UTC timestamps, the photos and attachments,
 * and the tags. It writes them to a file named by a new Guid and deletes the source images only
 * once that write succeeds.
 */
using System;
using System.Collections.Generic;
using Android.App;
using SelneRex.Classi;
using SelneRex.Structs;

internal class ItemSubmitter
{
	public bool SubmitItem(Android.App.Activity activity, short code, short subCode, string description, List<Immagine> photos, List<Immagine> attachments, List<string> tags, string comment)
	{
		RecordBuilder builder = new RecordBuilder();
		builder.AddString(StringResources.Lookup(63089), StringResources.Lookup(63097));
		builder.AddString(StringResources.Lookup(65229), AppState.DeviceIdCode);
		builder.AddString(StringResources.Lookup(63028), AppState.UserId);
		builder.AddString(StringResources.Lookup(63082), AppState.du);
		builder.AddInt16(StringResources.Lookup(65309), code);
		builder.AddInt16(StringResources.Lookup(63047), subCode);
		builder.AddString(StringResources.Lookup(63036), AppState.CompanyId);
		builder.AddDateTime(StringResources.Lookup(63023), System.DateTime.Now);
		builder.AddDateTime(StringResources.Lookup(63065), System.DateTime.Now.ToUniversalTime());
		builder.AddDecimal(StringResources.Lookup(63158), AppState.cy);
		builder.AddDecimal(StringResources.Lookup(64322), AppState.cz);
		builder.AddString(StringResources.Lookup(63151), description);
		builder.AddString(StringResources.Lookup(65224), comment);
		// No signature is passed: the flag is false and the bitmap null.
		builder.AddBytes(StringResources.Lookup(65281), Dialogs.PackSignatureAndPhotos(false, null, photos, attachments));
		builder.AddBytes(StringResources.Lookup(63056), Dialogs.PackTags(tags));
		Guid fileId = Guid.NewGuid();
		// On a failed write false is returned and the photo and attachment files are kept.
		if (!SelneRex.Classi.FileRW.WriteAllBytes(fileId.ToString() + StringResources.Lookup(62762), builder.Serialize()))
		{
			return false;
		}
		SelneRex.Classi.FileRW.Delete(photos);
		SelneRex.Classi.FileRW.Delete(attachments);
		return true;
	}
}
