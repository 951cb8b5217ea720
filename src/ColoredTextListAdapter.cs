/*
 * Shows address blocks as three-line rows: street, locality, and a status line whose text and
 * colour depend on the region.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using System.Collections.Generic;
using System.Linq;

class ColoredTextListAdapter : BaseAdapter<AddressBlock>
{
    List<AddressBlock> items;
    Activity context;
    public ColoredTextListAdapter(Activity context, List<AddressBlock> items)
    {
        this.context = context;
        this.items = items;
    }

    public override long GetItemId(int position)
    {
        return position;
    }
    public override AddressBlock this[int position]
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
            view = context.LayoutInflater.Inflate(Resource.Layout.row_colored_text_list, null);
        }

        view.FindViewById<TextView>(Resource.Id.entryHeadingText).Text = item.Street;
        view.FindViewById<TextView>(Resource.Id.messageText).Text = item.Locality;

        // When Region equals this looked-up value, the status line shows a translated label in
        // red; any other region takes the else branch.
        if (item.Region == StringResources.Lookup(28487))
        {
            view.FindViewById<TextView>(Resource.Id.closedText).Text = ViewHelper.Translate(StringResources.Lookup(28501));
            view.FindViewById<TextView>(Resource.Id.closedText).SetTextColor(Color.Red);
        }
        else
        {
            // Joins a translated label, a looked-up separator and the zip code into one string.
            // Both branches set text and colour because a recycled row keeps whatever the previous
            // entry left.
            view.FindViewById<TextView>(Resource.Id.closedText).Text = ViewHelper.Translate(StringResources.Lookup(28527)) + StringResources.Lookup(28536) + item.ZipCode;
            view.FindViewById<TextView>(Resource.Id.closedText).SetTextColor(Color.ParseColor(StringResources.Lookup(28542)));
        }
        return view;
    }
}
