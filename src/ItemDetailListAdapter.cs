using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using SelneRex.Classi;

using System;
using System.Collections.Generic;
using System.Linq;

using static Android.Views.ViewGroup;

/// <summary>
/// Uses two row layouts: a detail row when Kind matches the looked-up value, and a summary row for
/// every other item.
/// </summary>
class ItemDetailListAdapter : BaseAdapter<ItemDetailRow>
{
    List<ItemDetailRow> items;
    Activity context;

    public const int TypeDetail = 0;
    public const int TypeSummary = 1;

    public ItemDetailListAdapter(Activity context, List<ItemDetailRow> items)
    {
        this.context = context;
        this.items = items;
    }

    public override long GetItemId(int position)
    {
        return position;
    }
    public override ItemDetailRow this[int position]
    {
        get { return items[position]; }
    }
    public override int Count
    {
        get { return items.Count; }
    }

    /// <summary>
    /// The value must stay within 0..ViewTypeCount-1. ListView recycles views by this value, so a
    /// convertView always has the layout of its type.
    /// </summary>
    public override int GetItemViewType(int position)
    {
        if (this.items[position].Kind == StringResources.Lookup(28586))
        {
            return TypeDetail;
        }
        return TypeSummary;
    }

    /// <summary>
    /// Must equal the number of distinct values GetItemViewType can return.
    /// </summary>
    public override int ViewTypeCount
    {
        get { return 2; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        // The type decides both which layout is inflated and which branch fills it, so both must
        // use this same value.
        int tipoView = GetItemViewType(position);
        var item = items[position];
        View view = convertView;

        if (view == null)
        {
            if (tipoView == TypeDetail)
            {
                view = context.LayoutInflater.Inflate(2131492971, null);
            }
            else
            {
                view = context.LayoutInflater.Inflate(2131492970, null);
            }
        }

        if (tipoView == TypeDetail)
        {
            ViewHelper.SetText(view, 2131296588, StringResources.Lookup(28600));
            ViewHelper.SetText(view, 2131296668, StringResources.Lookup(28642));
            ViewHelper.SetText(view, 2131296560, StringResources.Lookup(27272));
            ViewHelper.SetText(view, 2131296593, StringResources.Lookup(28612));
            ViewHelper.SetText(view, 2131296582, StringResources.Lookup(28621));
            ViewHelper.SetText(view, 2131296685, StringResources.Lookup(28628));

            view.FindViewById<TextView>(2131296620).Text = item.Description;
            view.FindViewById<TextView>(2131296636).Text = item.Reference;
            view.FindViewById<TextView>(2131296609).Text = item.Article;
            // Note is cut to 50 characters, and the marker is added only when it is longer. For
            // example, a 70-character note shows its first 50 characters, then the marker, a new
            // line and a fixed label. Note must not be null here.
            view.FindViewById<TextView>(2131296621).Text = string.Concat(
                TextParser.Truncate(item.Note, 50),
                item.Note.Length > 50 ? StringResources.Lookup(27288) : "",
                System.Environment.NewLine,
                ViewHelper.Translate(StringResources.Lookup(27292)));

            view.FindViewById<TextView>(2131296617).Text = ViewHelper.FormatNumber(item.Quantity, StringResources.Lookup(27321));
            view.FindViewById<TextView>(2131296644).Text = Extensions_Int.ToOreMinuti(item.Minutes);

            Dialogs.SetVisible(view, 2131296511, TextParser.HasText(item.Article));
            Dialogs.SetVisible(view, 2131296521, TextParser.HasText(item.Description));
            Dialogs.SetVisible(view, 2131296534, TextParser.HasText(item.Reference));
            Dialogs.SetVisible(view, 2131296522, TextParser.HasText(item.Note));

            // Quantity and minutes show only when the flag is set and the value is filled.
            // Otherwise they are set hidden explicitly, so a recycled row doesn't keep them
            // visible.
            if (FeatureFlags.IsArchived)
            {
                Dialogs.SetVisible(view, 2131296517, Extensions_Decimal.IsValorizzato(item.Quantity));
                Dialogs.SetVisible(view, 2131296535, Extensions_Int.IsValorizzato(item.Minutes));
            }
            else
            {
                Dialogs.SetVisible(view, 2131296517, false);
                Dialogs.SetVisible(view, 2131296535, false);
            }
            return view;
        }

        ViewHelper.SetText(view, 2131296596, StringResources.Lookup(27325));
        ViewHelper.SetText(view, 2131296658, StringResources.Lookup(25661));
        ViewHelper.SetText(view, 2131296583, StringResources.Lookup(25729));
        ViewHelper.SetText(view, 2131296576, StringResources.Lookup(25680));
        ViewHelper.SetText(view, 2131296656, StringResources.Lookup(27340));
        ViewHelper.SetText(view, 2131296559, StringResources.Lookup(25698));
        ViewHelper.SetText(view, 2131296582, StringResources.Lookup(28621));
        ViewHelper.SetText(view, 2131296685, StringResources.Lookup(28628));

        view.FindViewById<TextView>(2131296622).Text = item.Document;
        view.FindViewById<TextView>(2131296627).Text = item.Batch;
        view.FindViewById<TextView>(2131296616).Text = item.Machine;
        view.FindViewById<TextView>(2131296618).Text = item.Operator;
        view.FindViewById<TextView>(2131296626).Text = item.Remark;
        view.FindViewById<TextView>(2131296606).Text = DataOra.ToShortDateTimeString(item.Date);
        view.FindViewById<TextView>(2131296617).Text = ViewHelper.FormatNumber(item.TotalQuantity, StringResources.Lookup(27321));
        view.FindViewById<TextView>(2131296644).Text = Extensions_Int.ToOreMinuti(item.TotalMinutes);

        // Remark shows only under this flag. It is set false otherwise, because the row may be
        // recycled.
        if (FeatureFlags.IsFirstRun)
            Dialogs.SetVisible(view, 2131296527, TextParser.HasText(item.Remark));
        else
            Dialogs.SetVisible(view, 2131296527, false);

        Dialogs.SetVisible(view, 2131296518, TextParser.HasText(item.Operator));
        Dialogs.SetVisible(view, 2131296529, TextParser.HasText(item.Batch));
        Dialogs.SetVisible(view, 2131296510, DataOra.IsValorizzata(item.Date));

        if (FeatureFlags.IsArchived)
        {
            Dialogs.SetVisible(view, 2131296517, Extensions_Decimal.IsValorizzato(item.TotalQuantity));
            Dialogs.SetVisible(view, 2131296535, Extensions_Int.IsValorizzato(item.TotalMinutes));
        }
        else
        {
            Dialogs.SetVisible(view, 2131296517, false);
            Dialogs.SetVisible(view, 2131296535, false);
        }
        return view;
    }
}
