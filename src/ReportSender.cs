/*
 * Builds a full report and queues it as a local file. SendReport turns each list of headers,
 * entries, details, photos and tasks into its own record stream, built by a RecordBuilder whose
 * keys and value kinds are registered first and which then writes one payload per row. Those
 * serialized streams go as byte fields into one main record, together with the AppState
 * identifiers, values cy and cz, local and UTC timestamps, the comment, the checklist and the
 * loose images. Once that record is written under a new Guid name, the image files behind entries,
 * photos and images are deleted.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using SelneRex.Classi;
using SelneRex.Structs;

internal class ReportSender
{
	public bool SendReport(Android.App.Activity activity, short reportId, List<ReportSender.ReportHeader> headers, List<ReportSender.ReportEntry> entries, List<ReportSender.ReportDetail> details, List<ReportSender.ReportPhoto> photos, List<ReportSender.ReportTask> tasks, List<ElementoCheckListValorizzato> checklist, List<Immagine> images, string comment)
	{
		RecordBuilder headerBuilder = new RecordBuilder();
		// Keys are registered once with their value kind. Each row below starts with ClearValues,
		// sets its values and ends with FlushPayload, so one payload is flushed per header.
		headerBuilder.RegisterKey(StringResources.Lookup(59743), RecordBuilder.ValueKind.Int16);
		headerBuilder.RegisterKey(StringResources.Lookup(59767), RecordBuilder.ValueKind.String);
		foreach (ReportSender.ReportHeader header in headers)
		{
			headerBuilder.ClearValues();
			headerBuilder.SetInt16(StringResources.Lookup(59743), header.Id);
			headerBuilder.SetString(StringResources.Lookup(59767), header.Code);
			headerBuilder.FlushPayload();
		}
		RecordBuilder entryBuilder = new RecordBuilder();
		// The entry, photo and task streams share the key names for the id, the two strings and
		// the date. The streams are told apart by the key each one is stored under in the main
		// record.
		entryBuilder.RegisterKey(StringResources.Lookup(59743), RecordBuilder.ValueKind.Int16);
		entryBuilder.RegisterKey(StringResources.Lookup(59770), RecordBuilder.ValueKind.String);
		entryBuilder.RegisterKey(StringResources.Lookup(59775), RecordBuilder.ValueKind.String);
		entryBuilder.RegisterKey(StringResources.Lookup(59782), RecordBuilder.ValueKind.DateTime);
		entryBuilder.RegisterKey(StringResources.Lookup(59787), RecordBuilder.ValueKind.Int32);
		entryBuilder.RegisterKey(StringResources.Lookup(59800), RecordBuilder.ValueKind.Bytes);
		foreach (ReportSender.ReportEntry entry in entries)
		{
			entryBuilder.ClearValues();
			entryBuilder.SetInt16(StringResources.Lookup(59743), entry.Id);
			entryBuilder.SetString(StringResources.Lookup(59770), entry.Name);
			entryBuilder.SetString(StringResources.Lookup(59775), entry.Label);
			entryBuilder.SetDateTime(StringResources.Lookup(59782), entry.Date);
			entryBuilder.SetInt32(StringResources.Lookup(59787), entry.Count);
			// Each entry's own images are packed into its row, and their files are deleted after
			// the report is written.
			entryBuilder.SetBytes(StringResources.Lookup(59800), Dialogs.PackImageList(entry.Images));
			entryBuilder.FlushPayload();
		}
		RecordBuilder detailBuilder = new RecordBuilder();
		detailBuilder.RegisterKey(StringResources.Lookup(59743), RecordBuilder.ValueKind.Int16);
		detailBuilder.RegisterKey(StringResources.Lookup(59809), RecordBuilder.ValueKind.Int16);
		detailBuilder.RegisterKey(StringResources.Lookup(59826), RecordBuilder.ValueKind.String);
		detailBuilder.RegisterKey(StringResources.Lookup(59839), RecordBuilder.ValueKind.Decimal);
		foreach (ReportSender.ReportDetail detail in details)
		{
			detailBuilder.ClearValues();
			detailBuilder.SetInt16(StringResources.Lookup(59743), detail.Id);
			detailBuilder.SetInt16(StringResources.Lookup(59809), detail.Number);
			detailBuilder.SetString(StringResources.Lookup(59826), detail.Name);
			detailBuilder.SetDecimal(StringResources.Lookup(59839), detail.Amount);
			detailBuilder.FlushPayload();
		}
		RecordBuilder photoBuilder = new RecordBuilder();
		photoBuilder.RegisterKey(StringResources.Lookup(59743), RecordBuilder.ValueKind.Int16);
		photoBuilder.RegisterKey(StringResources.Lookup(59770), RecordBuilder.ValueKind.String);
		photoBuilder.RegisterKey(StringResources.Lookup(59775), RecordBuilder.ValueKind.String);
		photoBuilder.RegisterKey(StringResources.Lookup(59782), RecordBuilder.ValueKind.DateTime);
		photoBuilder.RegisterKey(StringResources.Lookup(59860), RecordBuilder.ValueKind.Bytes);
		foreach (ReportSender.ReportPhoto photo in photos)
		{
			photoBuilder.ClearValues();
			photoBuilder.SetInt16(StringResources.Lookup(59743), photo.Id);
			photoBuilder.SetString(StringResources.Lookup(59770), photo.Title);
			photoBuilder.SetString(StringResources.Lookup(59775), photo.Kind);
			photoBuilder.SetDateTime(StringResources.Lookup(59782), photo.Taken);
			// Label picks the image source. One value loads from the Location URI and another from
			// FilePath, both through BitmapHelpers.LoadAndRotateBitmap, with Dialogs.ToJpegBytes
			// producing the bytes. If Label matches neither value, no image is set for that row.
			if (photo.Label == StringResources.Lookup(59887))
			{
				photoBuilder.SetBytes(StringResources.Lookup(59860), Dialogs.ToJpegBytes(BitmapHelpers.LoadAndRotateBitmap(photo.Location)));
			}
			if (photo.Label == StringResources.Lookup(59905))
			{
				photoBuilder.SetBytes(StringResources.Lookup(59860), Dialogs.ToJpegBytes(BitmapHelpers.LoadAndRotateBitmap(photo.FilePath)));
			}
			photoBuilder.FlushPayload();
		}
		RecordBuilder taskBuilder = new RecordBuilder();
		taskBuilder.RegisterKey(StringResources.Lookup(59743), RecordBuilder.ValueKind.Int16);
		taskBuilder.RegisterKey(StringResources.Lookup(59770), RecordBuilder.ValueKind.String);
		taskBuilder.RegisterKey(StringResources.Lookup(59775), RecordBuilder.ValueKind.String);
		taskBuilder.RegisterKey(StringResources.Lookup(59782), RecordBuilder.ValueKind.DateTime);
		taskBuilder.RegisterKey(StringResources.Lookup(59787), RecordBuilder.ValueKind.Int32);
		foreach (ReportSender.ReportTask task in tasks)
		{
			taskBuilder.ClearValues();
			taskBuilder.SetInt32(StringResources.Lookup(59743), task.Id);
			taskBuilder.SetString(StringResources.Lookup(59770), task.Title);
			taskBuilder.SetString(StringResources.Lookup(59775), task.Kind);
			taskBuilder.SetDateTime(StringResources.Lookup(59782), task.Created);
			taskBuilder.SetInt32(StringResources.Lookup(59787), task.Priority);
			taskBuilder.FlushPayload();
		}
		// The main record is built after all row streams, so their serialized bytes can be added
		// as fields.
		RecordBuilder reportBuilder = new RecordBuilder();
		reportBuilder.AddString(StringResources.Lookup(58393), StringResources.Lookup(58401));
		reportBuilder.AddString(StringResources.Lookup(58378), AppState.DeviceIdCode);
		reportBuilder.AddString(StringResources.Lookup(60297), AppState.UserId);
		reportBuilder.AddString(StringResources.Lookup(60061), AppState.CompanyId);
		reportBuilder.AddString(StringResources.Lookup(58386), AppState.du);
		reportBuilder.AddInt16(StringResources.Lookup(58448), reportId);
		reportBuilder.AddDateTime(StringResources.Lookup(58466), System.DateTime.Now);
		reportBuilder.AddDateTime(StringResources.Lookup(59957), DateTime.Now.ToUniversalTime());
		reportBuilder.AddDecimal(StringResources.Lookup(58551), AppState.cy);
		reportBuilder.AddDecimal(StringResources.Lookup(60038), AppState.cz);
		reportBuilder.AddBytes(StringResources.Lookup(60087), headerBuilder.Serialize());
		reportBuilder.AddBytes(StringResources.Lookup(60356), entryBuilder.Serialize());
		reportBuilder.AddBytes(StringResources.Lookup(58524), detailBuilder.Serialize());
		reportBuilder.AddBytes(StringResources.Lookup(59800), photoBuilder.Serialize());
		reportBuilder.AddBytes(StringResources.Lookup(60412), taskBuilder.Serialize());
		reportBuilder.AddString(StringResources.Lookup(60166), comment);
		reportBuilder.AddBytes(StringResources.Lookup(60389), ChecklistSerializer.BuildChecklistBytes(checklist));
		reportBuilder.AddBytes(StringResources.Lookup(59995), Dialogs.PackImageList(images));
		Guid fileId = Guid.NewGuid();
		// A failed write returns false before any deletion, so every image file stays on disk.
		if (!SelneRex.Classi.FileRW.WriteAllBytes(fileId.ToString() + StringResources.Lookup(60096), reportBuilder.Serialize()))
		{
			return false;
		}
		// The image bytes are now in the queued file, so their source files are removed: entry
		// images first, then photos, then the loose images.
		foreach (ReportSender.ReportEntry entry in entries)
		{
			foreach (Immagine image in entry.Images)
			{
				SelneRex.Classi.FileRW.Delete(image.FilePath);
			}
		}
		// Every photo's FilePath is passed to Delete, including photos whose bytes came from
		// Location.
		foreach (ReportSender.ReportPhoto photo in photos)
		{
			SelneRex.Classi.FileRW.Delete(photo.FilePath);
		}
		foreach (Immagine image in images)
		{
			SelneRex.Classi.FileRW.Delete(image.FilePath);
		}
		return true;
	}

	/// <summary>
	/// One header row: an Int16 id and a code string.
	/// </summary>
	public struct ReportHeader
	{
		public short Id;

		public string Code;
	}

	/// <summary>
	/// One entry row. Images is packed into the row and enumerated again by the deletion loop, so
	/// it must not be null.
	/// </summary>
	public struct ReportEntry
	{
		public short Id;

		public string Name;

		public string Label;

		public DateTime Date;

		public int Count;

		public List<Immagine> Images;
	}

	public struct ReportDetail
	{
		public short Id;

		public short Number;

		public string Name;

		public decimal Amount;
	}

	/// <summary>
	/// Label selects whether the image is read from Location or FilePath. FilePath is deleted after
	/// a successful write in either case.
	/// </summary>
	public struct ReportPhoto
	{
		public short Id;

		public string Title;

		public string Kind;

		public DateTime Taken;

		public Bitmap Thumbnail;

		public string Label;

		public string FilePath;

		public Android.Net.Uri Location;
	}

	/// <summary>
	/// Id is an int here, unlike the Int16 ids of the other row types.
	/// </summary>
	public struct ReportTask
	{
		public int Id;

		public string Title;

		public string Kind;

		public DateTime Created;

		public int Priority;
	}
}
