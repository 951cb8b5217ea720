using Android.OS;
using Android.Views;
using Android.Widget;

/// <summary>
/// A page the hub opens: a heading, a list and the way back.
/// </summary>
abstract class HubPageFragment : Android.App.Fragment
{
    protected MainActivity activity;
    protected View view;
    private readonly int heading;

    protected HubPageFragment(int heading)
    {
        this.heading = heading;
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        this.activity = (MainActivity)this.Activity;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        this.view = inflater.Inflate(Resource.Layout.fragment_page, container, false);
        ViewHelper.SetText(this.view, Resource.Id.headingText, StringResources.Lookup(this.heading));
        this.view.FindViewById<Button>(Resource.Id.amountButton).Visibility = ViewStates.Gone;
        this.view.FindViewById<Button>(Resource.Id.exitButton).Click += (sender, e) => FragmentNavigator.Pop();
        this.Show();
        return this.view;
    }

    protected abstract void Show();

    protected void ShowRows(DetailsBuilder builder)
    {
        this.view.FindViewById<ListView>(Resource.Id.listView).Adapter = new DetailAdapter(this.activity, builder.Rows, 150, 140);
    }
}
