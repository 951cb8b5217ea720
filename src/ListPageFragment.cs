using System.Threading;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

/// <summary>
/// A plain page with one list. The load runs in the background and gives the adapter that shows
/// its rows, or null when the server could not be reached.
/// </summary>
class ListPageFragment : Fragment
{
    public delegate BaseAdapter LoadHandler(Activity activity);
    public delegate void RowHandler(Activity activity, int position);
    public RowHandler RowClicked;

    private readonly string title;
    private readonly LoadHandler load;

    public ListPageFragment(string title, LoadHandler load)
    {
        this.title = title;
        this.load = load;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        View view = inflater.Inflate(Resource.Layout.fragment_list_page, container, false);
        view.FindViewById<TextView>(Resource.Id.listPageTitle).Text = this.title;
        ListView list = view.FindViewById<ListView>(Resource.Id.listPage);
        list.ItemClick += (sender, e) => this.RowClicked?.Invoke(this.Activity, e.Position);
        view.FindViewById<Button>(Resource.Id.exitButton).Click += (sender, e) => FragmentNavigator.Pop();
        ViewHelper.SetButtonText(view, Resource.Id.exitButton, "pagina_precedente");
        Activity activity = this.Activity;
        ThreadPool.QueueUserWorkItem(state =>
        {
            BaseAdapter adapter = this.load(activity);
            activity.RunOnUiThread(() =>
            {
                if (adapter == null)
                    Dialogs.ShowConnectionError(activity);
                else
                    list.Adapter = adapter;
            });
        });
        return view;
    }
}
