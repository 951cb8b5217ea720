using System;
using Android.OS;
using Android.Views;
using Android.Widget;

/// <summary>
/// The entry picked on the scan page: the typed or scanned reference, the tag's key or group and
/// its label.
/// </summary>
[Obsolete]
internal class DetailFragment : Android.App.Fragment
{
    private readonly string[] texts;

    public DetailFragment(string reference, string key, string label)
    {
        this.texts = new[] { reference, key, label };
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        View view = inflater.Inflate(Resource.Layout.fragment_detail, container, false);
        view.FindViewById<TextView>(Resource.Id.detailText1).Text = this.texts[0];
        view.FindViewById<TextView>(Resource.Id.detailText2).Text = this.texts[1];
        view.FindViewById<TextView>(Resource.Id.detailText3).Text = this.texts[2];
        view.FindViewById<Button>(Resource.Id.detailBackButton).Click += (sender, e) => FragmentNavigator.Pop();
        return view;
    }
}
