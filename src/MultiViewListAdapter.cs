/*
 * Shows invoice detail entries in three layouts: a header layout for entries whose Kind matches a
 * looked-up value, and two row layouts that split the rest by IsPaid. GetItemViewType picks the
 * type, ViewTypeCount declares three, and GetView inflates the layout for that type and binds it.
 * Paid and unpaid rows share one binding block and differ only in the layout inflated. Quantity,
 * minutes and due-date blocks can appear only while FeatureFlags.IsArchived is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

using SelneRex.Classi;

using static Android.Views.ViewGroup;

class MultiViewListAdapter : BaseAdapter<InvoiceDetails>
{
    List<InvoiceDetails> items;
    Activity context;

    /// <summary>
    /// Codes run from 0 to 2 to match ViewTypeCount, because the ListView indexes its recycling
    /// pools by them.
    /// </summary>
    public const int TypeStandard = 0;
    public const int TypeAlternate = 1;
    public const int TypeHeader = 2;

    public MultiViewListAdapter(Activity context, List<InvoiceDetails> items)
    {
        this.context = context;
        this.items = items;
    }

    public override long GetItemId(int position)
    {
        return position;
    }
    public override InvoiceDetails this[int position]
    {
        get { return items[position]; }
    }
    public override int Count
    {
        get { return items.Count; }
    }
    public override int GetItemViewType(int position)
    {
        // The header test comes first, so a header entry gets TypeHeader whatever its IsPaid
        // value. For example, a matching Kind with IsPaid true still yields 2.
        if (this.items[position].Kind == StringResources.Lookup(26804))
        {
            return TypeHeader;
        }

        if (this.items[position].IsPaid)
        {
            return TypeStandard;
        }

        return TypeAlternate;
    }

    /// <summary>
    /// Three pools mean a reused convertView arrives with the layout of its own type, so GetView
    /// can bind it without checking which layout it holds.
    /// </summary>
    public override int ViewTypeCount
    {
        get { return 3; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var item = items[position];
        View view = convertView;
        int tipoView = GetItemViewType(position);

        // The three checks are exclusive because each type has one code. Every code
        // GetItemViewType returns has a layout, so view is never left null here.
        if (view == null)
        {
            if (tipoView == TypeHeader)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.row_multi_view_list, null);
            }

            if (tipoView == TypeStandard)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.row_multi_view_list2, null);
            }

            if (tipoView == TypeAlternate)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.row_multi_view_list3, null);
            }
        }

        if (tipoView == TypeHeader)
        {
            ViewHelper.SetText(view, Resource.Id.secondLineText, StringResources.Lookup(26894));
            ViewHelper.SetText(view, Resource.Id.label18, StringResources.Lookup(26971));
            ViewHelper.SetText(view, Resource.Id.label10, StringResources.Lookup(26944));
            ViewHelper.SetText(view, Resource.Id.label11, StringResources.Lookup(27434));
            ViewHelper.SetText(view, Resource.Id.label38, StringResources.Lookup(27401));
            ViewHelper.SetText(view, Resource.Id.label39, StringResources.Lookup(27389));
            ViewHelper.SetText(view, Resource.Id.label16, StringResources.Lookup(27413));
            ViewHelper.SetText(view, Resource.Id.label17, StringResources.Lookup(27420));

            // Fields bind to views whose ids do not share their names: Street goes to articleText,
            // City to noteText and Customer to cityText. A layout change must keep these pairs.
            view.FindViewById<TextView>(Resource.Id.articleText).Text = item.Street;
            // City is shown through the note view: the suffix is added only past 50 characters,
            // then a new line and a translated caption follow.
            view.FindViewById<TextView>(Resource.Id.noteText).Text = string.Concat(
                TextParser.Truncate(item.City, 50),
                item.City.Length > 50 ? StringResources.Lookup(27444) : "",
                System.Environment.NewLine,
                ViewHelper.Translate(StringResources.Lookup(27448)));

            view.FindViewById<TextView>(Resource.Id.addressText).Text = item.Description;
            view.FindViewById<TextView>(Resource.Id.cityText).Text = item.Customer;
            view.FindViewById<TextView>(Resource.Id.provinceText2).Text = item.Province;
            view.FindViewById<TextView>(Resource.Id.postalCodeText).Text = item.PostalCode;
            view.FindViewById<TextView>(Resource.Id.amountText).Text = ViewHelper.FormatNumber(item.Qta, StringResources.Lookup(27477));
            view.FindViewById<TextView>(Resource.Id.minutesText).Text = Extensions_Int.ToOreMinuti(item.Minutes);

            // Each block shows only when its field passes TextParser.HasText, and the note block
            // follows City. Visibility is reset on every bind because views are recycled.
            Dialogs.SetVisible(view, Resource.Id.articleRow, TextParser.HasText(item.Street));
            Dialogs.SetVisible(view, Resource.Id.addressRow, TextParser.HasText(item.Description));
            Dialogs.SetVisible(view, Resource.Id.cityRow, TextParser.HasText(item.Customer));
            Dialogs.SetVisible(view, Resource.Id.provinceRow2, TextParser.HasText(item.Province));
            Dialogs.SetVisible(view, Resource.Id.postalCodeRow, TextParser.HasText(item.PostalCode));
            Dialogs.SetVisible(view, Resource.Id.noteRow, TextParser.HasText(item.City));

            // In archived mode, quantity and minutes show only when their IsValorizzato check
            // passes; otherwise both are hidden.
            if (FeatureFlags.IsArchived)
            {
                Dialogs.SetVisible(view, Resource.Id.amountRow, Extensions_Decimal.IsValorizzato(item.Qta));
                Dialogs.SetVisible(view, Resource.Id.minutesRow, Extensions_Int.IsValorizzato(item.Minutes));
            }
            else
            {
                Dialogs.SetVisible(view, Resource.Id.amountRow, false);
                Dialogs.SetVisible(view, Resource.Id.minutesRow, false);
            }
        }

        // Paid and unpaid rows bind the same ids, so both row layouts must contain every view used
        // here, or FindViewById returns null.
        if (tipoView == TypeStandard || tipoView == TypeAlternate)
        {
            ViewHelper.SetText(view, Resource.Id.label19, StringResources.Lookup(27481));
            ViewHelper.SetText(view, Resource.Id.label21, StringResources.Lookup(27513));
            ViewHelper.SetText(view, Resource.Id.label20, StringResources.Lookup(27530));
            ViewHelper.SetText(view, Resource.Id.label2, StringResources.Lookup(27496));
            ViewHelper.SetText(view, Resource.Id.label23, StringResources.Lookup(27580));
            ViewHelper.SetText(view, Resource.Id.label16, StringResources.Lookup(27413));
            ViewHelper.SetText(view, Resource.Id.label17, StringResources.Lookup(27420));
            ViewHelper.SetText(view, Resource.Id.label40, StringResources.Lookup(27545));

            // Here too the ids differ from the data: VatNumber fills documentText, FiscalCode
            // fills operatorText, PaymentTerms fills batchText and Memo fills nameText.
            view.FindViewById<TextView>(Resource.Id.documentText).Text = item.VatNumber;
            view.FindViewById<TextView>(Resource.Id.operatorText).Text = item.FiscalCode;
            view.FindViewById<TextView>(Resource.Id.batchText).Text = item.PaymentTerms;
            view.FindViewById<TextView>(Resource.Id.nameText).Text = item.Memo;
            view.FindViewById<TextView>(Resource.Id.dateText).Text = DataOra.ToShortDateTimeString(item.Data);
            view.FindViewById<TextView>(Resource.Id.amountText).Text = ViewHelper.FormatNumber(item.TotalQuantity, StringResources.Lookup(27477));
            view.FindViewById<TextView>(Resource.Id.minutesText).Text = Extensions_Int.ToOreMinuti(item.TotalMinutes);
            view.FindViewById<TextView>(Resource.Id.dateText2).Text = DataOra.ToShortDateTimeString(item.DueDate);

            // The memo block appears only under FeatureFlags.IsFirstRun and with text present.
            if (FeatureFlags.IsFirstRun)
                Dialogs.SetVisible(view, Resource.Id.nameRow, TextParser.HasText(item.Memo));
            else
                Dialogs.SetVisible(view, Resource.Id.nameRow, false);

            Dialogs.SetVisible(view, Resource.Id.dateRow, DataOra.IsValorizzata(item.Data));
            Dialogs.SetVisible(view, Resource.Id.batchRow, TextParser.HasText(item.PaymentTerms));
            Dialogs.SetVisible(view, Resource.Id.operatorRow, TextParser.HasText(item.FiscalCode));

            // The due-date block joins quantity and minutes: it shows only in archived mode and
            // only when its date passes DataOra.IsValorizzata.
            if (FeatureFlags.IsArchived)
            {
                Dialogs.SetVisible(view, Resource.Id.amountRow, Extensions_Decimal.IsValorizzato(item.TotalQuantity));
                Dialogs.SetVisible(view, Resource.Id.minutesRow, Extensions_Int.IsValorizzato(item.TotalMinutes));
                Dialogs.SetVisible(view, Resource.Id.dueDateRow, DataOra.IsValorizzata(item.DueDate));
            }
            else
            {
                Dialogs.SetVisible(view, Resource.Id.amountRow, false);
                Dialogs.SetVisible(view, Resource.Id.minutesRow, false);
                Dialogs.SetVisible(view, Resource.Id.dueDateRow, false);
            }
        }

        // A header row has only the first block applied, and a paid or unpaid row only the second.
        return view;
    }
}
