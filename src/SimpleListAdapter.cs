/*
 * Shows flag records as two-line rows, with the group on top and the code below, using one layout
 * and no per-row logic.
 */
using Android.App;
using Android.Views;
using Android.Widget;

using System.Collections.Generic;

class SimpleListAdapter : BaseAdapter<FlagRecord>
{
    List<FlagRecord> items;
    Activity context;
    public SimpleListAdapter(Activity context, List<FlagRecord> items)
    {
        this.context = context;
        this.items = items;
    }

    /// <summary>
    /// Ids are list positions, so they shift when the list changes.
    /// </summary>
    public override long GetItemId(int position)
    {
        return position;
    }
    public override FlagRecord this[int position]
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
            view = context.LayoutInflater.Inflate(Resource.Layout.row_simple_list, null);
        }

        // Both lines are overwritten on each bind, so a recycled row shows only the current
        // record's values.
        view.FindViewById<TextView>(Resource.Id.groupText).Text = item.Group;
        view.FindViewById<TextView>(Resource.Id.secondLineText).Text = item.Code;
        return view;
    }
}
