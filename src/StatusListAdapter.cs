/*
 * Shows text blocks as status rows with a kind label, a summary, an icon and a background colour
 * chosen from the block's Footer.
 */
using System.Collections.ObjectModel;
using System.Linq;

using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

class StatusListAdapter : BaseAdapter<TextBlock>
{
    /// <summary>
    /// Items are read by index on every call, so Count and the rows follow the collection as it
    /// stands when the ListView asks.
    /// </summary>
    ObservableCollection<TextBlock> items;
    Activity context;
    public StatusListAdapter(Activity context, ObservableCollection<TextBlock> items)
    {
        this.context = context;
        this.items = items;
    }

    public override long GetItemId(int position)
    {
        return position;
    }
    public override TextBlock this[int position]
    {
        get { return items[position]; }
    }
    public override int Count
    {
        get { return items.Count; }
    }
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var item = items[position];
        View view = convertView;

        if (view == null)
        {
            view = context.LayoutInflater.Inflate(Resource.Layout.row_status_list, null);
        }

        // A Section matching the looked-up value gives one translated caption; any other Section
        // gives the second.
        if (item.Section == StringResources.Lookup(28392))
            view.FindViewById<TextView>(Resource.Id.statusKindText).Text = ViewHelper.Translate(StringResources.Lookup(28415));
        else
            view.FindViewById<TextView>(Resource.Id.statusKindText).Text = ViewHelper.Translate(StringResources.Lookup(28460));

        view.FindViewById<TextView>(Resource.Id.secondLineText).Text = item.Summary;

        string icon = item.Footer;
        // Footer picks the icon and background together: two looked-up values map to statusIcon2
        // and statusIcon1, and any other value falls to statusIcon3. Each branch sets both, so a
        // recycled row never keeps the previous icon or colour.
        if (icon == StringResources.Lookup(28478))
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(Resource.Drawable.statusIcon2);
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(28485)));
        }
        else if (icon == StringResources.Lookup(28480))
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(Resource.Drawable.statusIcon1);
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(28493)));
        }
        else
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(Resource.Drawable.statusIcon3);
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(28519)));
        }

        return view;
    }
}
