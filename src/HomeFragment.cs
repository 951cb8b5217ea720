using Android.OS;
using Android.Views;
using Android.Widget;

/// <summary>
/// The operator's page after login. It is the fixed home that FragmentNavigator pushes screens
/// over and pops back to, and it holds the entries to the app's parts.
/// </summary>
partial class HomeFragment : Android.App.Fragment
{
    protected MainActivity activity;
    protected View view;

    protected virtual int LayoutId
    {
        get { return Resource.Layout.fragment_home; }
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        this.activity = (MainActivity)this.Activity;
        FragmentNavigator.Initialize(this.FragmentManager, this);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        this.view = inflater.Inflate(this.LayoutId, container, false);
        this.view.FindViewById<TextView>(Resource.Id.homeTitle).Text = AppState.UserName;
        this.AddJobEntries();
        this.AddScreenEntries();
        this.AddWizardEntries();
        this.AddListEntries();
        this.AddServiceEntries();
        return this.view;
    }

    partial void AddJobEntries();
    partial void AddScreenEntries();
    partial void AddWizardEntries();
    partial void AddListEntries();
    partial void AddServiceEntries();
}
