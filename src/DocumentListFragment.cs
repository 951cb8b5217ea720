using System.Collections.Generic;
using Android.Widget;

/// <summary>
/// The open documents of the current job; a tapped one opens in DocumentFragment, and its outcome
/// closes the list too.
/// </summary>
class DocumentListFragment : WizardPage
{
    public delegate void CompletionCallback();

    public CompletionCallback Completed;
    private readonly List<AppState2.Detail> documents = new List<AppState2.Detail>();
    private readonly List<short> itemIds = new List<short>();

    public DocumentListFragment() : base(ViewHelper.Translate("documenti"), "", 0, 0)
    {
    }

    protected override void Fill()
    {
        AppState2.Record record = AppState2.GetFirstRecord();
        List<string> rows = new List<string>();
        foreach (AppState2.Item item in record.Items)
        {
            foreach (AppState2.Detail detail in item.Details)
            {
                if (!detail.IsChecked)
                {
                    this.documents.Add(detail);
                    this.itemIds.Add(item.Id);
                    rows.Add(detail.Code + " " + detail.SubCode + " " + detail.Date.ToShortDateString());
                }
            }
        }
        this.ShowList(rows);
        this.view.FindViewById(Resource.Id.continueButton).Visibility = Android.Views.ViewStates.Gone;
        this.view.FindViewById<ListView>(Resource.Id.pageList).ItemClick += (sender, e) =>
        {
            AppState2.Detail detail = this.documents[e.Position];
            FragmentNavigator.Push(new DocumentFragment(record.Id, this.itemIds[e.Position], detail.Code, detail.SubCode, detail.Date, true)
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
