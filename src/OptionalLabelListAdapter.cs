/*
 * Shows transaction headers as rows of code, description and reference, plus a status line that
 * reports either the close time or an open state.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using SelneRex.Classi;

using System.Collections.Generic;
using System.Linq;

class OptionalLabelListAdapter : BaseAdapter<TransactionHeader>
{
    List<TransactionHeader> items;
    Activity context;
    public OptionalLabelListAdapter(Activity context, List<TransactionHeader> items)
    {
        this.context = context;
        this.items = items;
    }

    public override long GetItemId(int position)
    {
        return position;
    }
    public override TransactionHeader this[int position]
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
            // Rows are inflated only when no recycled view is given, and one layout serves every
            // header.
            view = context.LayoutInflater.Inflate(Resource.Layout.row_optional_label_list, null);
        }

        // All three texts are set on every bind, since a recycled row still holds the previous
        // header's values.
        view.FindViewById<TextView>(Resource.Id.entryHeadingText).Text = item.Code;
        view.FindViewById<TextView>(Resource.Id.kindText).Text = item.Description;
        view.FindViewById<TextView>(Resource.Id.messageText).Text = item.Reference;

        // A closed header shows a translated label, a looked-up separator and CloseTime formatted
        // by DataOra.ToShortDateTimeString, coloured from a looked-up colour string. An open
        // header shows a translated label in red.
        if (item.IsClosed)
        {
            view.FindViewById<TextView>(Resource.Id.closedText).Text = string.Concat(ViewHelper.Translate(StringResources.Lookup(28571)), StringResources.Lookup(28584), DataOra.ToShortDateTimeString(item.CloseTime));
            view.FindViewById<TextView>(Resource.Id.closedText).SetTextColor(Color.ParseColor(StringResources.Lookup(28550)));
        }
        else
        {
            // Text and colour are set in both branches, so a recycled row that changes state loses
            // its old look.
            view.FindViewById<TextView>(Resource.Id.closedText).Text = ViewHelper.Translate(StringResources.Lookup(28590));
            view.FindViewById<TextView>(Resource.Id.closedText).SetTextColor(Color.Red);
        }

        // The description line uses Gone, not Invisible, so it takes no space when TextParser.HasText
        // rejects it. Visibility is set both ways because rows are recycled.
        if (TextParser.HasText(item.Description))
            view.FindViewById<TextView>(Resource.Id.kindText).Visibility = ViewStates.Visible;
        else
            view.FindViewById<TextView>(Resource.Id.kindText).Visibility = ViewStates.Gone;

        return view;
    }
}
