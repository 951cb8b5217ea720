using System.Collections.Generic;
using Android.Widget;
using SelneRex.Structs;

/// <summary>
/// The open documents of the current job, as the hub counts them; a tapped one opens in
/// DocumentFragment, and its outcome closes the list too.
/// </summary>
class DocumentListFragment : WizardPage
{
    public delegate void CompletionCallback();

    public CompletionCallback Completed;
    private readonly List<ElementoDaEsitare> documents = ChecklistFragment2.OpenDocuments();

    public DocumentListFragment() : base(ViewHelper.Translate("documenti"), "", 0, 0)
    {
    }

    protected override void Fill()
    {
        List<string> rows = new List<string>();
        foreach (ElementoDaEsitare document in this.documents)
        {
            rows.Add(document.DocumentoTipo + " " + document.DocumentoNumero + " " + document.DocumentoData.ToShortDateString());
        }
        this.ShowList(rows);
        this.view.FindViewById(Resource.Id.continueButton).Visibility = Android.Views.ViewStates.Gone;
        this.view.FindViewById<ListView>(Resource.Id.pageList).ItemClick += (sender, e) =>
        {
            ElementoDaEsitare document = this.documents[e.Position];
            FragmentNavigator.Push(new DocumentFragment(document.IdOperazione, document.IdDettaglio, document.DocumentoTipo, document.DocumentoNumero, document.DocumentoData, true)
            {
                Completed = () =>
                {
                    FragmentNavigator.Pop();
                    this.Report(false);
                }
            });
        };
    }

    protected override void Report(bool goBack)
    {
        if (this.Completed != null)
        {
            this.Completed();
        }
    }
}
