using System.Threading;
using Android.Widget;

/// <summary>
/// The hub's history page: the visit history of the job's site, as the server keeps it.
/// </summary>
class HistoryPageFragment : HubPageFragment
{
    public HistoryPageFragment() : base(43948)
    {
    }

    protected override void Show()
    {
        ThreadPool.QueueUserWorkItem(state => this.Load());
    }

    private void Load()
    {
        HistoryLoader loader = new HistoryLoader();
        if (!loader.Load())
        {
            this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
            return;
        }
        this.activity.RunOnUiThread(() => this.view.FindViewById<ListView>(Resource.Id.listView).Adapter = new ColoredTextListAdapter(this.activity, loader.Entries));
    }
}
