/*
 * Shows label pairs as rows, with the first value on one line and the second below, inflating the
 * row layout only when no recycled view is given.
 */
using Android.App;
using Android.Views;
using Android.Widget;

using System.Collections.Generic;

class TwoLineListAdapter : BaseAdapter<LabelPair>
{
    List<LabelPair> items;
    Activity context;
    public TwoLineListAdapter(Activity context, List<LabelPair> items)
    {
        this.context = context;
        this.items = items;
    }

    public override long GetItemId(int position)
    {
        return position;
    }
    public override LabelPair this[int position]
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
            view = context.LayoutInflater.Inflate(Resource.Layout.row_two_line_list, null);
        }

        // Both texts are set on every bind, so a reused row shows only this pair.
        view.FindViewById<TextView>(Resource.Id.firstText).Text = item.First;
        view.FindViewById<TextView>(Resource.Id.secondText).Text = item.Second;
        return view;
    }
}
