using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Widget;
using SelneRex.Structs;
using SignaturePad;

/// <summary>
/// The single-screen outcome of a document, DocumentFragment's alternative to WizardController's
/// pages: what the matching wizard mode collects, on one page, queued on Continue.
/// </summary>
abstract class OutcomeDialog : WizardPage
{
    protected readonly List<ElementoDaEsitare> items;
    protected Action done;
    protected decimal amount;
    /// <summary>
    /// The page's second field: the header text in the third mode, the signer in the others.
    /// </summary>
    protected string text = "";
    protected string note = "";
    protected Bitmap signature;
    private readonly bool withAmount;

    protected OutcomeDialog(List<ElementoDaEsitare> items, bool withAmount) : base(ViewHelper.Translate("esito"), items[0].DocumentoTipo + " " + items[0].DocumentoNumero, 0, 0)
    {
        this.items = items;
        this.withAmount = withAmount;
    }

    protected AppState2.Detail Detail(ElementoDaEsitare item)
    {
        return AppState2.FindDetail(item.IdOperazione, item.IdDettaglio, item.DocumentoTipo, item.DocumentoNumero, item.DocumentoData);
    }

    protected override void Fill()
    {
        this.Show<EditText>(Resource.Id.pageField2);
        this.Show<EditText>(Resource.Id.pageField3);
        if (this.withAmount)
        {
            AppState2.Detail detail = this.Detail(this.items[0]);
            this.Show<EditText>(Resource.Id.pageField1);
            this.Show<SignaturePadView>(Resource.Id.signaturePad);
            this.Show<TextView>(Resource.Id.pageInfo).Text = detail.Amount + " - " + detail.Total;
        }
    }

    protected override bool Check()
    {
        SignaturePadView pad = this.view.FindViewById<SignaturePadView>(Resource.Id.signaturePad);
        this.amount = TextParser.ParseDecimal(this.Text(Resource.Id.pageField1));
        this.text = this.Text(Resource.Id.pageField2);
        this.note = this.Text(Resource.Id.pageField3);
        this.signature = pad.IsBlank ? null : pad.GetImage(Color.Black, Color.White, false, true);
        AppState2.Detail detail = this.Detail(this.items[0]);
        if (this.withAmount && !AmountFragment.InRange(this.amount, detail.Amount, detail.Total))
        {
            return this.Refuse("valore_fuori_intervallo");
        }
        foreach (ElementoDaEsitare item in this.items)
        {
            if (!this.Save(item))
            {
                return this.Refuse("errore_salvataggio");
            }
        }
        return true;
    }

    protected abstract bool Save(ElementoDaEsitare item);

    protected override void Report(bool goBack)
    {
        this.done();
    }
}

/// <summary>
/// The third mode on one page: a header text and a note, queued by ItemSubmitter.
/// </summary>
class ResultDialogFragment : OutcomeDialog
{
    public ResultDialogFragment(List<ElementoDaEsitare> items) : base(items, false)
    {
    }

    public Action OnRetry
    {
        set { this.done = value; }
    }

    protected override bool Save(ElementoDaEsitare item)
    {
        return new ItemSubmitter().SubmitItem(this.activity, item.IdOperazione, item.IdDettaglio, this.text, new List<Immagine>(), new List<Immagine>(), new List<string>(), this.note);
    }
}

/// <summary>
/// The second mode on one page: amount, signer and signature, note, queued by EventSubmitter.
/// </summary>
class ConfirmationDialogFragment : OutcomeDialog
{
    public ConfirmationDialogFragment(List<ElementoDaEsitare> items) : base(items, true)
    {
    }

    public Action OnCancel
    {
        set { this.done = value; }
    }

    protected override bool Save(ElementoDaEsitare item)
    {
        return new EventSubmitter().SubmitEvent(this.activity, item.IdOperazione, item.IdDettaglio, item.DocumentoNumero, this.amount, 0m, 0m, this.note,
            this.signature != null, this.signature, new List<Immagine>(), new List<Immagine>(), new List<string>(), this.text);
    }
}

/// <summary>
/// The first mode on one page: amount, signer and signature, note, queued by ReportExporter2.
/// </summary>
class ValidationDialogFragment : OutcomeDialog
{
    public ValidationDialogFragment(List<ElementoDaEsitare> items) : base(items, true)
    {
    }

    public Action OnDone
    {
        set { this.done = value; }
    }

    protected override bool Save(ElementoDaEsitare item)
    {
        return new ReportExporter2().Export(this.activity, item.IdOperazione, item.IdDettaglio, this.amount, 0m, 0m, this.note,
            this.signature != null, this.signature, new List<Immagine>(), new List<Immagine>(), new List<string>(), this.text);
    }
}
