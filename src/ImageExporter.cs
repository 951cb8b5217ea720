using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using SelneRex.Classi;
using SelneRex.Structs;

/// <summary>
/// Builds one upload file per call from a set of entries, then removes the source image files once
/// the file is written.
/// </summary>
internal class ImageExporter {
    public struct ExportEntry
    {
        public short Id;

        public string Name;

        public string Code;

        public DateTime Created;

        public string Location;

        public string Note;

        public List<Immagine> Photos;

        public List<Immagine> Documents;

        public List<Immagine> Attachments;

        public List<Immagine> Thumbnails;

        public ExportEntry(short id, string name, string code, DateTime created, string location, string note, List<Immagine> photos, List<Immagine> documents, List<Immagine> attachments, List<Immagine> thumbnails)
        {
            this.Id = id;
            this.Name = name;
            this.Code = code;
            this.Created = created;
            this.Location = location;
            this.Note = note;
            this.Photos = photos;
            this.Documents = documents;
            this.Attachments = attachments;
            this.Thumbnails = thumbnails;
        }
    }

    /// <summary>
    /// Returns false only when writing the package file fails; on false no image files have been
    /// deleted. The three shared images and the origin, destination and reference values are
    /// repeated in every entry's row.
    /// </summary>
    public bool ExportPackage(Activity activity, short kind, short sequence, string reference, bool hasFirstImage, Bitmap firstImage, string firstImageName, bool hasSecondImage, Bitmap secondImage, string secondImageName, bool hasThirdImage, Bitmap thirdImage, string thirdImageName, string origin, string destination, List<ExportEntry> entries)
    {
        RecordBuilder builder = new RecordBuilder();
        // Keys are registered once with fixed value kinds before any row is filled, so each row
        // carries the same columns in the same order.
        builder.RegisterKey(StringResources.Lookup(62015), RecordBuilder.ValueKind.Int16);
        builder.RegisterKey(StringResources.Lookup(61864), RecordBuilder.ValueKind.String);
        builder.RegisterKey(StringResources.Lookup(62115), RecordBuilder.ValueKind.String);
        builder.RegisterKey(StringResources.Lookup(62053), RecordBuilder.ValueKind.DateTime);
        builder.RegisterKey(StringResources.Lookup(61920), RecordBuilder.ValueKind.String);
        builder.RegisterKey(StringResources.Lookup(61980), RecordBuilder.ValueKind.String);
        builder.RegisterKey(StringResources.Lookup(61946), RecordBuilder.ValueKind.String);
        builder.RegisterKey(StringResources.Lookup(61834), RecordBuilder.ValueKind.String);
        builder.RegisterKey(StringResources.Lookup(62042), RecordBuilder.ValueKind.String);
        builder.RegisterKey(StringResources.Lookup(61887), RecordBuilder.ValueKind.String);
        builder.RegisterKey(StringResources.Lookup(61971), RecordBuilder.ValueKind.String);
        builder.RegisterKey(StringResources.Lookup(61869), RecordBuilder.ValueKind.String);
        builder.RegisterKey(StringResources.Lookup(61906), RecordBuilder.ValueKind.String);
        builder.RegisterKey(StringResources.Lookup(61859), RecordBuilder.ValueKind.Bytes);
        foreach (ExportEntry item in entries)
        {
            // Values are cleared per entry so nothing from the previous entry leaks into this row
            // when a field is left unset.
            builder.ClearValues();
            builder.SetInt16(StringResources.Lookup(62015), item.Id);
            builder.SetString(StringResources.Lookup(61864), item.Name);
            builder.SetString(StringResources.Lookup(62115), item.Code);
            builder.SetDateTime(StringResources.Lookup(62053), item.Created);
            // This column always gets the same constant text, not a value taken from the entry.
            builder.SetString(StringResources.Lookup(61920), StringResources.Lookup(62122));
            builder.SetString(StringResources.Lookup(61980), item.Location);
            builder.SetString(StringResources.Lookup(61946), item.Note);
            builder.SetString(StringResources.Lookup(61834), reference);
            builder.SetString(StringResources.Lookup(62042), firstImageName);
            builder.SetString(StringResources.Lookup(61887), secondImageName);
            builder.SetString(StringResources.Lookup(61971), thirdImageName);
            builder.SetString(StringResources.Lookup(61869), origin);
            builder.SetString(StringResources.Lookup(61906), destination);
            // The image bytes are rebuilt for every entry, and each entry's bytes also include the
            // three shared images.
            builder.SetBytes(StringResources.Lookup(61859), Dialogs.BuildImagePackage(hasFirstImage, firstImage, hasSecondImage, secondImage, hasThirdImage, thirdImage, item.Photos, item.Documents, item.Attachments, item.Thumbnails));
            // Commits the current values as one row; a row left unflushed would not appear in the
            // serialized table.
            builder.FlushPayload();
        }
        RecordBuilder envelope = new RecordBuilder();
        envelope.AddString(StringResources.Lookup(52229), StringResources.Lookup(52440));
        envelope.AddString(StringResources.Lookup(52894), AppState.DeviceId);
        envelope.AddString(StringResources.Lookup(52919), AppState.UserId);
        envelope.AddString(StringResources.Lookup(52839), AppState.AppVersion);
        envelope.AddInt16(StringResources.Lookup(52544), kind);
        // The sequence goes under the same key name as the per-row Id column, but here it sits at
        // envelope level.
        envelope.AddInt16(StringResources.Lookup(62015), sequence);
        envelope.AddString(StringResources.Lookup(52746), AppState.CompanyId);
        // Both local and UTC times of export are sent so the receiver does not have to know the
        // device's time zone.
        envelope.AddDateTime(StringResources.Lookup(62140), DateTime.Now);
        envelope.AddDateTime(StringResources.Lookup(52485), DateTime.Now.ToUniversalTime());
        envelope.AddString(StringResources.Lookup(52517), AppState.OperatorCode);
        envelope.AddString(StringResources.Lookup(52502), AppState.TerminalCode);
        envelope.AddBytes(StringResources.Lookup(49352), builder.Serialize());
        // A fresh GUID per export gives each package its own file name, so earlier packages
        // waiting for upload are not overwritten.
        Guid fileId = Guid.NewGuid();
        if (!FileRW.WriteAllBytes(string.Concat(fileId.ToString(), StringResources.Lookup(52704)), envelope.Serialize()))
        {
            return false;
        }
        // Deletion runs only after a successful write, so the photos survive if the package could
        // not be saved. Attachments are not deleted here.
        foreach (ExportEntry entry in entries)
        {
            foreach (Immagine photo in entry.Photos)
            {
                FileRW.Delete(photo.FilePath);
            }

            foreach (Immagine document in entry.Documents)
            {
                FileRW.Delete(document.FilePath);
            }

            foreach (Immagine thumbnail in entry.Thumbnails)
            {
                FileRW.Delete(thumbnail.FilePath);
            }
        }

        return true;
    }
}
