/*
 * Requests the project list for an id and rebuilds it as nested structs. Load sends the id with
 * the AppState device, user and company identifiers and reads the reply as a stream of blocks, one
 * ProjectRecord per block. Some fields of a block are byte arrays holding their own block streams,
 * each read with a new RecordReader: the sections, each with a stream of items, and the notes that
 * become attachments. The stored list is replaced only after a successful send, and Projects hands
 * out that same list instance.
 */
using System;
using System.Collections.Generic;

internal class ProjectSync
{
	/// <summary>
	/// Starts empty and is only cleared and refilled, never reassigned, so Projects never returns
	/// null and callers keep one list instance.
	/// </summary>
	private List<ProjectRecord> projects = new List<ProjectRecord>(0);

	/// <summary>
	/// Returns false only when the send fails, and the previous list is then left untouched. A
	/// successful send with an empty reply clears the list and still returns true.
	/// </summary>
	public bool Load(int id)
	{
		RecordBuilder builder = new RecordBuilder();
		builder.AddString(StringResources.Lookup(5931), StringResources.Lookup(5941));
		builder.AddString(StringResources.Lookup(4108), AppState.DeviceIdCode);
		builder.AddString(StringResources.Lookup(4116), AppState.UserId);
		builder.AddString(StringResources.Lookup(4131), AppState.CompanyId);
		builder.AddInt32(StringResources.Lookup(4137), id);
		byte[] response = new byte[0];
		if (!Dialogs.SendRequest(builder.Serialize(), ref response))
		{
			return false;
		}
		this.projects.Clear();
		if (response.Length != 0)
		{
			RecordReader reader = new RecordReader(response);
			while (reader.ReadNextBlock())
			{
				// Each reply block yields one record. default leaves the numbers zero and the
				// strings and lists null until they are set below.
				ProjectSync.ProjectRecord item = default(ProjectSync.ProjectRecord);
				item.Id = reader.GetInt16(StringResources.Lookup(4148));
				item.Kind = reader.GetString2(StringResources.Lookup(4155));
				item.Code = reader.GetString2(StringResources.Lookup(4166));
				item.Description = reader.GetString2(StringResources.Lookup(4179));
				item.Title = reader.GetString2(StringResources.Lookup(4195));
				item.Subtitle = reader.GetString2(StringResources.Lookup(4201));
				item.Location = reader.GetString2(StringResources.Lookup(60592));
				item.Notes = reader.GetString2(StringResources.Lookup(60601));
				item.Reference = reader.GetString2(StringResources.Lookup(60615));
				item.Quantity = reader.GetDecimal(StringResources.Lookup(60623));
				item.Amount = reader.GetDecimal(StringResources.Lookup(60634));
				item.Status = reader.GetString2(StringResources.Lookup(60646));
				// Owner is read with the same key name that carries the device id in the request.
				item.Owner = reader.GetString2(StringResources.Lookup(4108));
				item.CreatedOn = reader.GetDateTime(StringResources.Lookup(60658));
				item.Category = reader.GetString2(StringResources.Lookup(60673));
				// IsActive and IsLocked come from strings turned into booleans by
				// TextParser.ParseFlag.
				item.IsActive = TextParser.ParseFlag(reader.GetString2(StringResources.Lookup(60683)));
				item.IsLocked = TextParser.ParseFlag(reader.GetString2(StringResources.Lookup(60696)));
				item.Total = reader.GetDecimal(StringResources.Lookup(60718));
				item.ItemCount = reader.GetInt32(StringResources.Lookup(60731));
				item.StartDate = reader.GetDateTime(StringResources.Lookup(60745));
				item.EndDate = reader.GetDateTime(StringResources.Lookup(60782));
				item.Label = reader.GetString2(StringResources.Lookup(64313));
				// IsFlagged compares Kind with the category string, which is read again by the
				// same key as Category. If Kind equals either of two values, the record is flagged
				// unless the category equals a third value. For any other Kind it is flagged only
				// when the category equals the first of those two values. For example, Kind equal
				// to the second value with a category other than the third gives true.
				item.IsFlagged = false;
				if (item.Kind == StringResources.Lookup(64452) || item.Kind == StringResources.Lookup(64458))
				{
					if (reader.GetString2(StringResources.Lookup(60673)) != StringResources.Lookup(64456))
					{
						item.IsFlagged = true;
					}
				}
				else if (reader.GetString2(StringResources.Lookup(60673)) == StringResources.Lookup(64452))
				{
					item.IsFlagged = true;
				}
				// Sections is set before any bytes are read, so a project without section blocks
				// still has an empty, non-null list.
				item.Sections = new List<ProjectSync.ProjectSection>(0);
				byte[] sectionData = reader.GetBytes(StringResources.Lookup(64462));
				if (sectionData.Length != 0)
				{
					// The section bytes form their own block stream, one block per section, read
					// by a separate reader.
					RecordReader sectionReader = new RecordReader(sectionData);
					while (sectionReader.ReadNextBlock())
					{
						ProjectSync.ProjectSection section = default(ProjectSync.ProjectSection);
						section.Id = sectionReader.GetInt16(StringResources.Lookup(64477));
						section.Title = sectionReader.GetString2(StringResources.Lookup(62487));
						section.Code = sectionReader.GetString2(StringResources.Lookup(4166));
						section.Summary = sectionReader.GetString2(StringResources.Lookup(62548));
						section.Remark = sectionReader.GetString2(StringResources.Lookup(64313));
						section.Tag = sectionReader.GetString2(StringResources.Lookup(4108));
						section.Area = sectionReader.GetString2(StringResources.Lookup(62569));
						section.Zone = sectionReader.GetString2(StringResources.Lookup(62612));
						section.Group = sectionReader.GetString2(StringResources.Lookup(62778));
						section.Comment = sectionReader.GetString2(StringResources.Lookup(62062));
						section.Caption = sectionReader.GetString2(StringResources.Lookup(62084));
						section.Owner = sectionReader.GetString2(StringResources.Lookup(62120));
						// Items is created before it is filled, so a section with no item bytes
						// keeps an empty list.
						section.Items = new List<ProjectSync.SectionItem>(0);
						byte[] itemData = sectionReader.GetBytes(StringResources.Lookup(62149));
						if (itemData.Length != 0)
						{
							// Item bytes nest one level deeper, with one block per item inside the
							// current section.
							RecordReader itemReader = new RecordReader(itemData);
							while (itemReader.ReadNextBlock())
							{
								ProjectSync.SectionItem sectionItem = default(ProjectSync.SectionItem);
								sectionItem.Id = itemReader.GetInt16(StringResources.Lookup(62159));
								sectionItem.Material = itemReader.GetString2(StringResources.Lookup(62217));
								sectionItem.Name = itemReader.GetString2(StringResources.Lookup(60646));
								sectionItem.Rank = itemReader.GetInt16(StringResources.Lookup(51493));
								sectionItem.Order = itemReader.GetInt16(StringResources.Lookup(51511));
								sectionItem.Width = itemReader.GetDecimal(StringResources.Lookup(51519));
								sectionItem.Height = itemReader.GetDecimal(StringResources.Lookup(51520));
								sectionItem.Finish = itemReader.GetString2(StringResources.Lookup(51531));
								sectionItem.Finishing = itemReader.GetString2(StringResources.Lookup(51542));
								sectionItem.Weight = itemReader.GetDecimal(StringResources.Lookup(51558));
								sectionItem.Unit = itemReader.GetString2(StringResources.Lookup(51565));
								sectionItem.Color = itemReader.GetString2(StringResources.Lookup(51576));
								sectionItem.Cost = itemReader.GetDecimal(StringResources.Lookup(51592));
								sectionItem.Supplier = itemReader.GetString2(StringResources.Lookup(51759));
								sectionItem.Brand = itemReader.GetString2(StringResources.Lookup(51770));
								sectionItem.Margin = itemReader.GetDecimal(StringResources.Lookup(51786));
								sectionItem.Model = itemReader.GetString2(StringResources.Lookup(51793));
								sectionItem.Serial = itemReader.GetString2(StringResources.Lookup(51804));
								sectionItem.Rate = itemReader.GetDecimal(StringResources.Lookup(51820));
								sectionItem.TaxCode = itemReader.GetString2(StringResources.Lookup(51835));
								sectionItem.Note = itemReader.GetString2(StringResources.Lookup(51846));
								sectionItem.LineTotal = itemReader.GetDecimal(StringResources.Lookup(51862));
								sectionItem.Quantity = itemReader.GetInt16(StringResources.Lookup(51869));
								sectionItem.Factor = itemReader.GetInt16(StringResources.Lookup(51888));
								section.Items.Add(sectionItem);
							}
						}
						// section is a struct copied into the list here, after its items were
						// added, and the copy shares the same Items list.
						item.Sections.Add(section);
					}
				}
				// Attachments are read in two passes over the same bytes. The first keeps notes
				// whose kind equals AppState.currentKey, so they come first. The second adds the
				// other notes for which TextParser.HasText is false on their kind, skipping ids already
				// taken.
				item.Attachments = new List<ProjectSync.ProjectNote>(0);
				byte[] noteData = reader.GetBytes(StringResources.Lookup(51908));
				if (noteData.Length != 0)
				{
					// takenIds holds the ids kept by the first pass. It matters when
					// AppState.currentKey itself fails TextParser.HasText, because such notes
					// match both passes and would otherwise be added twice.
					List<string> takenIds = new List<string>(0);
					RecordReader noteReader = new RecordReader(noteData);
					while (noteReader.ReadNextBlock())
					{
						ProjectSync.ProjectNote note = default(ProjectSync.ProjectNote);
						note.Id = noteReader.GetString2(StringResources.Lookup(51917));
						note.Title = noteReader.GetString2(StringResources.Lookup(51933));
						note.Kind = noteReader.GetString2(StringResources.Lookup(51958));
						note.Caption = noteReader.GetString2(StringResources.Lookup(60646));
						note.Path = noteReader.GetString2(StringResources.Lookup(64313));
						if (note.Kind == AppState.currentKey)
						{
							takenIds.Add(note.Id);
							item.Attachments.Add(note);
						}
					}
					// A new reader over the same bytes starts again from the first block, since
					// the first reader has run past the last one.
					RecordReader otherNoteReader = new RecordReader(noteData);
					while (otherNoteReader.ReadNextBlock())
					{
						ProjectSync.ProjectNote otherNote = default(ProjectSync.ProjectNote);
						otherNote.Id = otherNoteReader.GetString2(StringResources.Lookup(51917));
						otherNote.Title = otherNoteReader.GetString2(StringResources.Lookup(51933));
						otherNote.Kind = otherNoteReader.GetString2(StringResources.Lookup(51958));
						otherNote.Caption = otherNoteReader.GetString2(StringResources.Lookup(60646));
						otherNote.Path = otherNoteReader.GetString2(StringResources.Lookup(64313));
						// Example: for notes with ids 1, 2 and 3, where 2 has kind currentKey and
						// 1 and 3 have kinds failing HasText, the attachments end up in the order
						// 2, 1, 3.
						if (!TextParser.HasText(otherNote.Kind) && !takenIds.Contains(otherNote.Id))
						{
							item.Attachments.Add(otherNote);
						}
					}
				}
				this.projects.Add(item);
			}
		}
		return true;
	}

	/// <summary>
	/// Returns the live list, not a copy, so the next successful Load clears and refills what a
	/// caller already holds.
	/// </summary>
	public List<ProjectRecord> Projects
	{
		get
		{
			return this.projects;
		}
	}

	/// <summary>
	/// One project as read from a reply block. IsFlagged is computed in Load rather than read.
	/// </summary>
	public struct ProjectRecord
	{
		public short Id;

		public string Kind;

		public string Code;

		public string Description;

		public string Title;

		public string Subtitle;

		public string Location;

		public string Notes;

		public string Reference;

		public decimal Quantity;

		public decimal Amount;

		public string Status;

		public string Owner;

		public DateTime CreatedOn;

		public bool IsActive;

		public bool IsLocked;

		public bool IsFlagged;

		public string Category;

		public decimal Total;

		public int ItemCount;

		public DateTime StartDate;

		public DateTime EndDate;

		public string Label;

		public List<ProjectSync.ProjectSection> Sections;

		public List<ProjectSync.ProjectNote> Attachments;
	}

	/// <summary>
	/// One section read from a project's section bytes. Items holds its nested item blocks.
	/// </summary>
	public struct ProjectSection
	{
		public short Id;

		public string Title;

		public string Code;

		public string Summary;

		public string Remark;

		public string Tag;

		public string Area;

		public string Zone;

		public string Group;

		public string Comment;

		public string Caption;

		public string Owner;

		public List<ProjectSync.SectionItem> Items;
	}

	/// <summary>
	/// Rank, Order, Quantity and Factor are read as Int16, and the measure and money fields as
	/// decimal.
	/// </summary>
	public struct SectionItem
	{
		public short Id;

		public string Material;

		public string Name;

		public decimal Width;

		public decimal Height;

		public short Rank;

		public short Order;

		public string Finish;

		public string Finishing;

		public decimal Weight;

		public string Unit;

		public string Color;

		public decimal Cost;

		public string Supplier;

		public string Brand;

		public decimal Margin;

		public string Model;

		public string Serial;

		public decimal Rate;

		public string TaxCode;

		public string Note;

		public decimal LineTotal;

		public short Quantity;

		public short Factor;
	}

	/// <summary>
	/// One note from the attachment bytes. Kind decides in which of Load's two passes it is kept,
	/// and Id keeps it from being added twice.
	/// </summary>
	public struct ProjectNote
	{
		public string Id;

		public string Title;

		public string Kind;

		public string Caption;

		public string Path;
	}
}
