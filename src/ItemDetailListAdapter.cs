/*
 * Shows item detail rows in two layouts chosen per row: a detail layout for rows whose Kind
 * matches one looked-up value, and a summary layout for all others. GetItemViewType makes the
 * choice, ViewTypeCount tells the ListView there are two kinds, and GetView inflates and binds the
 * matching layout. Each layout sets its label captions, fills its text fields, then shows or hides
 * each block. The quantity and minutes blocks can appear only while FeatureFlags.IsArchived is
 * true.
 */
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

class ItemDetailListAdapter : BaseAdapter<ItemDetailRow>
{
    List<ItemDetailRow> items;
    Activity context;

    /// <summary>
    /// View type codes must stay within 0 to ViewTypeCount - 1, since the ListView uses them to
    /// index its recycling pools.
    /// </summary>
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

    public override int GetItemViewType(int position)
    {
        // Any other Kind yields the summary layout.
        if (this.items[position].Kind == StringResources.Lookup(28586))
        {
            return TypeDetail;
        }
        return TypeSummary;
    }

    /// <summary>
    /// Must match the number of distinct codes GetItemViewType can return. The ListView then hands
    /// GetView a convertView only from the same type, so a reused view has the layout the branches
    /// below expect.
    /// </summary>
    public override int ViewTypeCount
    {
        get { return 2; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        int tipoView = GetItemViewType(position);
        var item = items[position];
        View view = convertView;

        if (view == null)
        {
            if (tipoView == TypeDetail)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.row_item_detail_list, null);
            }
            else
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.row_item_detail_list2, null);
            }
        }

        // The detail branch returns early, so the code after this block runs only for summary
        // rows.
        if (tipoView == TypeDetail)
        {
            ViewHelper.SetText(view, Resource.Id.label10, StringResources.Lookup(28600));
            ViewHelper.SetText(view, Resource.Id.label11, StringResources.Lookup(28642));
            ViewHelper.SetText(view, Resource.Id.secondLineText, StringResources.Lookup(27272));
            ViewHelper.SetText(view, Resource.Id.label18, StringResources.Lookup(28612));
            ViewHelper.SetText(view, Resource.Id.label16, StringResources.Lookup(28621));
            ViewHelper.SetText(view, Resource.Id.label17, StringResources.Lookup(28628));

            view.FindViewById<TextView>(Resource.Id.addressText).Text = item.Description;
            view.FindViewById<TextView>(Resource.Id.cityText).Text = item.Reference;
            view.FindViewById<TextView>(Resource.Id.articleText).Text = item.Article;
            // The suffix is added only when Note is longer than 50 characters. For example, a
            // 70-character note gets the suffix and a 40-character one gets none; both end with a
            // new line and a translated caption.
            view.FindViewById<TextView>(Resource.Id.noteText).Text = string.Concat(
                TextParser.Truncate(item.Note, 50),
                item.Note.Length > 50 ? StringResources.Lookup(27288) : "",
                System.Environment.NewLine,
                ViewHelper.Translate(StringResources.Lookup(27292)));

            view.FindViewById<TextView>(Resource.Id.amountText).Text = ViewHelper.FormatNumber(item.Quantity, StringResources.Lookup(27321));
            view.FindViewById<TextView>(Resource.Id.minutesText).Text = Extensions_Int.ToOreMinuti(item.Minutes);

            // Each block is shown only when its field passes TextParser.HasText. Visibility is set
            // on every bind because a recycled view keeps the previous row's state.
            Dialogs.SetVisible(view, Resource.Id.articleRow, TextParser.HasText(item.Article));
            Dialogs.SetVisible(view, Resource.Id.addressRow, TextParser.HasText(item.Description));
            Dialogs.SetVisible(view, Resource.Id.cityRow, TextParser.HasText(item.Reference));
            Dialogs.SetVisible(view, Resource.Id.noteRow, TextParser.HasText(item.Note));

            // Quantity and minutes show only in archived mode, and then only when the value passes
            // its IsValorizzato check; otherwise both blocks are forced hidden.
            if (FeatureFlags.IsArchived)
            {
                Dialogs.SetVisible(view, Resource.Id.amountRow, Extensions_Decimal.IsValorizzato(item.Quantity));
                Dialogs.SetVisible(view, Resource.Id.minutesRow, Extensions_Int.IsValorizzato(item.Minutes));
            }
            else
            {
                Dialogs.SetVisible(view, Resource.Id.amountRow, false);
                Dialogs.SetVisible(view, Resource.Id.minutesRow, false);
            }
            return view;
        }

        // Summary rows reuse label16 and label17 with the same captions as detail rows, so the
        // quantity and minutes headings read alike in both layouts.
        ViewHelper.SetText(view, Resource.Id.label19, StringResources.Lookup(27325));
        ViewHelper.SetText(view, Resource.Id.label20, StringResources.Lookup(25661));
        ViewHelper.SetText(view, Resource.Id.label21, StringResources.Lookup(25729));
        ViewHelper.SetText(view, Resource.Id.label22, StringResources.Lookup(25680));
        ViewHelper.SetText(view, Resource.Id.label2, StringResources.Lookup(27340));
        ViewHelper.SetText(view, Resource.Id.label23, StringResources.Lookup(25698));
        ViewHelper.SetText(view, Resource.Id.label16, StringResources.Lookup(28621));
        ViewHelper.SetText(view, Resource.Id.label17, StringResources.Lookup(28628));

        view.FindViewById<TextView>(Resource.Id.documentText).Text = item.Document;
        view.FindViewById<TextView>(Resource.Id.batchText).Text = item.Batch;
        view.FindViewById<TextView>(Resource.Id.machineText).Text = item.Machine;
        view.FindViewById<TextView>(Resource.Id.operatorText).Text = item.Operator;
        view.FindViewById<TextView>(Resource.Id.nameText).Text = item.Remark;
        view.FindViewById<TextView>(Resource.Id.dateText).Text = DataOra.ToShortDateTimeString(item.Date);
        view.FindViewById<TextView>(Resource.Id.amountText).Text = ViewHelper.FormatNumber(item.TotalQuantity, StringResources.Lookup(27321));
        view.FindViewById<TextView>(Resource.Id.minutesText).Text = Extensions_Int.ToOreMinuti(item.TotalMinutes);

        // The remark block appears only under FeatureFlags.IsFirstRun and with text present; in
        // every other case it is hidden.
        if (FeatureFlags.IsFirstRun)
            Dialogs.SetVisible(view, Resource.Id.nameRow, TextParser.HasText(item.Remark));
        else
            Dialogs.SetVisible(view, Resource.Id.nameRow, false);

        Dialogs.SetVisible(view, Resource.Id.operatorRow, TextParser.HasText(item.Operator));
        Dialogs.SetVisible(view, Resource.Id.batchRow, TextParser.HasText(item.Batch));
        // Date visibility depends on DataOra.IsValorizzata rather than on a text check.
        Dialogs.SetVisible(view, Resource.Id.dateRow, DataOra.IsValorizzata(item.Date));

        if (FeatureFlags.IsArchived)
        {
            Dialogs.SetVisible(view, Resource.Id.amountRow, Extensions_Decimal.IsValorizzato(item.TotalQuantity));
            Dialogs.SetVisible(view, Resource.Id.minutesRow, Extensions_Int.IsValorizzato(item.TotalMinutes));
        }
        else
        {
            Dialogs.SetVisible(view, Resource.Id.amountRow, false);
            Dialogs.SetVisible(view, Resource.Id.minutesRow, false);
        }
        return view;
    }
}
