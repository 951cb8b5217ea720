using System;
using System.Collections.Generic;
using Android.Graphics;
using SelneRex.Structs;
using PointF = System.Drawing.PointF;

/// <summary>
/// The outcome of one or more documents, as collected by WizardController or FieldEditor. Saving
/// queues it with the exporter of the wizard's mode.
/// </summary>
class DetailsFragment : ReviewPage
{
    public delegate void DetailsListener(bool goBack);

    public DetailsListener Listener;
    private readonly List<ElementoDaEsitare> items;
    private readonly WizardController.LoadMode mode;
    private readonly string footer;
    private readonly decimal first;
    private readonly decimal second;
    private readonly decimal third;
    private readonly string signer;
    private readonly Bitmap signature;
    private readonly List<Immagine> backImages;
    private readonly List<Immagine> frontImages;
    private readonly string overview;
    private readonly string header;
    private readonly List<string> values;

    public DetailsFragment(string title, string message, int step, int count, List<ElementoDaEsitare> items, WizardController.LoadMode mode,
        string footer, decimal first, decimal second, decimal third, string signer, PointF[] points, Bitmap signature,
        List<Immagine> backImages, List<Immagine> frontImages, string overview, string header, List<string> values) : base(title, message, step, count)
    {
        this.items = items;
        this.mode = mode;
        this.footer = footer;
        this.first = first;
        this.second = second;
        this.third = third;
        this.signer = signer;
        this.signature = signature;
        this.backImages = backImages;
        this.frontImages = frontImages;
        this.overview = overview;
        this.header = header;
        this.values = values;
    }

    protected override void AddRows(DetailsBuilder builder)
    {
        foreach (ElementoDaEsitare item in this.items)
        {
            builder.AddRow(item.DocumentoTipo, item.DocumentoNumero + " " + item.DocumentoData.ToShortDateString(), true);
        }
        builder.AddSeparator();
        builder.AddRow(ViewHelper.Translate("intestazione"), this.header + " " + this.overview, false);
        builder.AddRow(ViewHelper.Translate("importi"), AmountFragment.Format(this.first) + " " + AmountFragment.Format(this.second) + " " + AmountFragment.Format(this.third), false);
        builder.AddRow(ViewHelper.Translate("firmatario"), this.signer, false);
        AddImages(builder, this.frontImages);
        AddImages(builder, this.backImages);
        builder.AddRow(ViewHelper.Translate("valori"), string.Join(" ", this.values), false);
        builder.AddRow(ViewHelper.Translate("note"), this.footer, false);
    }

    protected override bool Save()
    {
        foreach (ElementoDaEsitare item in this.items)
        {
            bool saved;
            if (this.mode == WizardController.LoadMode.First)
            {
                saved = new ImageReportExporter().Export(this.activity, item.IdOperazione, item.IdDettaglio, item.DocumentoTipo, item.DocumentoNumero, item.DocumentoData,
                    this.first, this.second, this.third, this.footer, this.signature != null, this.signature, this.frontImages, this.backImages, this.values, this.signer);
            }
            else if (this.mode == WizardController.LoadMode.Third)
            {
                saved = new BitmapReportExporter().Export(this.activity, item.IdOperazione, item.IdDettaglio, item.DocumentoTipo, item.DocumentoNumero, item.DocumentoData, this.overview,
                    this.first, this.second, this.third, this.footer, this.signature != null, this.signature, this.frontImages, this.backImages, this.values, this.signer);
            }
            else
            {
                saved = new ImageListExporter().Export(this.activity, item.IdOperazione, item.IdDettaglio, item.DocumentoTipo, item.DocumentoNumero, item.DocumentoData,
                    this.footer, this.frontImages, this.backImages, this.values, this.header);
            }
            if (!saved)
            {
                return false;
            }
        }
        return true;
    }

    protected override void Report(bool goBack)
    {
        this.Listener(goBack);
    }
}

/// <summary>
/// WizardFlow's last page: the item's status form, its pictures and note, written by ReportWriter.
/// </summary>
class ImageFragment : ReviewPage
{
    public delegate void ImageHandler(bool goBack);

    public ImageHandler OnFinished;
    private readonly short itemId;
    private readonly bool hasOptions;
    private readonly bool hasDate;
    private readonly string dateText;
    private readonly DateTime date;
    private readonly string[] texts;
    private readonly short[] ids;
    private readonly List<Immagine> optionImages;
    private readonly List<Immagine> titleImages;
    private readonly string note;

    public ImageFragment(string title, string message, int step, int count, short itemId, bool hasOptions, bool hasDate, string dateText, DateTime date,
        string text1, string detail1, short id1, short subId1, string text2, string detail2, short id2, short subId2,
        string text3, string detail3, short id3, short subId3, string text4, string detail4, short id4, short subId4,
        List<Immagine> optionImages, List<Immagine> titleImages, string note) : base(title, message, step, count)
    {
        this.itemId = itemId;
        this.hasOptions = hasOptions;
        this.hasDate = hasDate;
        this.dateText = dateText;
        this.date = date;
        this.texts = new[] { text1, detail1, text2, detail2, text3, detail3, text4, detail4 };
        this.ids = new[] { id1, subId1, id2, subId2, id3, subId3, id4, subId4 };
        this.optionImages = optionImages;
        this.titleImages = titleImages;
        this.note = note;
    }

    protected override void AddRows(DetailsBuilder builder)
    {
        builder.AddRow(ViewHelper.Translate("data"), this.dateText + " " + this.date.ToShortDateString(), true);
        for (int index = 0; index < 8; index += 2)
        {
            builder.AddRow(this.texts[index], this.texts[index + 1] + " " + this.ids[index] + " " + this.ids[index + 1], false);
        }
        AddImages(builder, this.optionImages);
        AddImages(builder, this.titleImages);
        builder.AddRow(ViewHelper.Translate("note"), this.note, false);
    }

    protected override bool Save()
    {
        return new ReportWriter().Write(this.activity, (short)AppState.RecordId, this.itemId, this.hasOptions, this.hasDate, this.dateText, this.date,
            this.texts[0], this.texts[1], this.ids[0], this.ids[1], this.texts[2], this.texts[3], this.ids[2], this.ids[3],
            this.texts[4], this.texts[5], this.ids[4], this.ids[5], this.texts[6], this.texts[7], this.ids[6], this.ids[7],
            this.optionImages, this.titleImages, this.note);
    }

    protected override void Report(bool goBack)
    {
        this.OnFinished(goBack);
    }
}

/// <summary>
/// SelectionPanel's last page: the scanned entry, three signatures with their notes and the
/// pictures, packed by ImageExporter.
/// </summary>
class GalleryFragment : ReviewPage
{
    public delegate void GalleryHandler(bool goBack);

    public GalleryHandler Listener;
    private readonly short recordId;
    private readonly short itemId;
    private readonly string session;
    private readonly string code;
    private readonly DateTime date;
    private readonly ItemRecord.ItemState state;
    private readonly string reference;
    private readonly string[] names;
    private readonly Bitmap[] signatures;
    private readonly string[] notes;
    private readonly List<Immagine>[] images;

    public GalleryFragment(string title, string message, int step, int count, short recordId, short itemId, string session, string code, DateTime date,
        ItemRecord.ItemState state, string reference, string name1, PointF[] points1, Bitmap signature1, string name2, PointF[] points2, Bitmap signature2,
        string name3, PointF[] points3, Bitmap signature3, string note1, string note2, string note3,
        List<Immagine> photos, List<Immagine> documents, List<Immagine> attachments, List<Immagine> thumbnails, FeatureFlags.ViewMode mode) : base(title, message, step, count)
    {
        this.recordId = recordId;
        this.itemId = itemId;
        this.session = session;
        this.code = code;
        this.date = date;
        this.state = state;
        this.reference = reference;
        this.names = new[] { name1, name2, name3 };
        this.signatures = new[] { signature1, signature2, signature3 };
        this.notes = new[] { note1, note2, note3 };
        this.images = new[] { photos, documents, attachments, thumbnails };
    }

    protected override void AddRows(DetailsBuilder builder)
    {
        builder.AddRow(this.code, this.date.ToShortDateString() + " " + this.reference, true);
        for (int index = 0; index < 3; index++)
        {
            builder.AddRow(this.names[index], this.notes[index], false);
        }
        foreach (List<Immagine> list in this.images)
        {
            AddImages(builder, list);
        }
    }

    protected override bool Save()
    {
        List<ImageExporter.ExportEntry> entries = new List<ImageExporter.ExportEntry>
        {
            new ImageExporter.ExportEntry(this.itemId, this.notes[1], this.code, this.date, this.notes[2], this.notes[0], this.images[0], this.images[1], this.images[2], this.images[3])
        };
        return new ImageExporter().ExportPackage(this.activity, this.recordId, this.itemId, this.reference,
            this.signatures[0] != null, this.signatures[0], this.names[0], this.signatures[1] != null, this.signatures[1], this.names[1],
            this.signatures[2] != null, this.signatures[2], this.names[2], this.session, this.state.ToString(), entries);
    }

    protected override void Report(bool goBack)
    {
        this.Listener(goBack);
    }
}

/// <summary>
/// AttachmentPicker's last page: code, tag, checklist, pictures and note, archived by ReportArchiver.
/// </summary>
class ChecklistReviewFragment : ReviewPage
{
    public delegate void ReviewListener(bool goBack);

    public ReviewListener Listener;
    private readonly string code;
    private readonly string value;
    private readonly List<ElementoCheckListValorizzato> checklist;
    private readonly List<Immagine> images;
    private readonly string notes;

    public ChecklistReviewFragment(string title, string message, int step, int count, string code, string value, List<ElementoCheckListValorizzato> checklist, List<Immagine> images, string notes) : base(title, message, step, count)
    {
        this.code = code;
        this.value = value;
        this.checklist = checklist;
        this.images = images;
        this.notes = notes;
    }

    protected override void AddRows(DetailsBuilder builder)
    {
        builder.AddRow(this.code, this.value, true);
        foreach (ElementoCheckListValorizzato item in this.checklist)
        {
            builder.AddRow(item.Codice, item.Stato, false);
        }
        AddImages(builder, this.images);
        builder.AddRow(ViewHelper.Translate("note"), this.notes, false);
    }

    protected override bool Save()
    {
        return new ReportArchiver().ArchiveReport(this.activity, this.code, this.value, this.checklist, this.images, this.notes);
    }

    protected override void Report(bool goBack)
    {
        this.Listener(goBack);
    }
}

/// <summary>
/// ItemPicker's last page: the object, its process, pictures and note, sent by AttachmentSender.
/// </summary>
class ItemReviewFragment : ReviewPage
{
    public delegate void ReviewListener(bool goBack);

    public ReviewListener Listener;
    private readonly string value;
    private readonly int selectedId;
    private readonly List<Immagine> images;
    private readonly string notes;

    public ItemReviewFragment(string title, string message, int step, int count, string value, int selectedId, List<Immagine> images, string notes) : base(title, message, step, count)
    {
        this.value = value;
        this.selectedId = selectedId;
        this.images = images;
        this.notes = notes;
    }

    protected override void AddRows(DetailsBuilder builder)
    {
        builder.AddRow(this.value, this.selectedId, true);
        AddImages(builder, this.images);
        builder.AddRow(ViewHelper.Translate("note"), this.notes, false);
    }

    protected override bool Save()
    {
        return new AttachmentSender().Send(this.activity, this.value, this.selectedId, this.images, this.notes);
    }

    protected override void Report(bool goBack)
    {
        this.Listener(goBack);
    }
}

/// <summary>
/// TextPicker's last page: the chosen code, pictures and note, sent by ImageReportSender.
/// </summary>
class CodeReviewFragment : ReviewPage
{
    public delegate void ReviewListener(bool goBack);

    public ReviewListener Listener;
    private readonly string selection;
    private readonly List<Immagine> images;
    private readonly string notes;

    public CodeReviewFragment(string title, string message, int step, int count, string selection, List<Immagine> images, string notes) : base(title, message, step, count)
    {
        this.selection = selection;
        this.images = images;
        this.notes = notes;
    }

    protected override void AddRows(DetailsBuilder builder)
    {
        builder.AddRow(ViewHelper.Translate("codice"), this.selection, true);
        AddImages(builder, this.images);
        builder.AddRow(ViewHelper.Translate("note"), this.notes, false);
    }

    protected override bool Save()
    {
        return new ImageReportSender().Send(this.activity, this.notes, this.images, this.selection);
    }

    protected override void Report(bool goBack)
    {
        this.Listener(goBack);
    }
}

/// <summary>
/// Two pages under one name: ChoiceEditor's last page (choice, detail, amount, pictures and note,
/// sent by ExtendedReportSender), and, with no arguments, the page of a job left pending, which
/// shows the job.
/// </summary>
class SummaryFragment : ReviewPage
{
    public delegate void SummaryListener(bool goBack);

    public SummaryListener Listener;
    private readonly bool pending;
    private readonly string choice;
    private readonly string detail;
    private readonly decimal amount;
    private readonly List<Immagine> images;
    private readonly string notes;

    public SummaryFragment() : base("", "", 0, 0)
    {
        this.pending = true;
    }

    public SummaryFragment(string title, string message, int step, int count, string choice, string detail, decimal amount, List<Immagine> images, string notes) : base(title, message, step, count)
    {
        this.choice = choice;
        this.detail = detail;
        this.amount = amount;
        this.images = images;
        this.notes = notes;
    }

    protected override void AddRows(DetailsBuilder builder)
    {
        if (this.pending)
        {
            AppState2.Record record = AppState2.GetFirstRecord();
            builder.AddRow(record.Code, record.Title, true);
            builder.AddRow(ViewHelper.Translate("indirizzo"), record.AddressLine1 + " " + record.AddressLine2, false);
            builder.AddRow(ViewHelper.Translate("note"), record.Comment, false);
            this.view.FindViewById(Resource.Id.continueButton).Visibility = Android.Views.ViewStates.Gone;
            return;
        }
        builder.AddRow(this.choice, this.detail, true);
        builder.AddRow(ViewHelper.Translate("importo"), this.amount, 2, false);
        AddImages(builder, this.images);
        builder.AddRow(ViewHelper.Translate("note"), this.notes, false);
    }

    protected override bool Save()
    {
        return new ExtendedReportSender().Send(this.activity, this.choice, this.detail, this.amount, this.images, this.notes);
    }

    protected override void Report(bool goBack)
    {
        this.Listener(goBack);
    }
}
