using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

using SelneRex.Classi;

using static Android.Views.ViewGroup;

/// <summary>
/// Uses three row layouts over invoice details: a header when Kind matches the looked-up value,
/// otherwise standard for paid items and alternate for unpaid ones.
/// </summary>
class MultiViewListAdapter : BaseAdapter<InvoiceDetails>
{
    List<InvoiceDetails> items;
    Activity context;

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
    /// <summary>
    /// The header check comes first, so a header item stays a header even when IsPaid is true.
    /// </summary>
    public override int GetItemViewType(int position)
    {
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

    public override int ViewTypeCount
    {
        // Must match the three type constants, since ListView keeps a separate recycle pool for
        // each type.
        get { return 3; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var item = items[position];
        View view = convertView;
        int tipoView = GetItemViewType(position);

        // Exactly one branch inflates, because the types exclude each other. Standard and
        // alternate rows share the filling code below but use different layouts.
        if (view == null)
        {
            if (tipoView == TypeHeader)
            {
                view = context.LayoutInflater.Inflate(2131492982, null);
            }

            if (tipoView == TypeStandard)
            {
                view = context.LayoutInflater.Inflate(2131492980, null);
            }

            if (tipoView == TypeAlternate)
            {
                view = context.LayoutInflater.Inflate(2131492981, null);
            }
        }

        if (tipoView == TypeHeader)
        {
            ViewHelper.SetText(view, 2131296560, StringResources.Lookup(26894));
            ViewHelper.SetText(view, 2131296593, StringResources.Lookup(26971));
            ViewHelper.SetText(view, 2131296588, StringResources.Lookup(26944));
            ViewHelper.SetText(view, 2131296668, StringResources.Lookup(27434));
            ViewHelper.SetText(view, 2131296546, StringResources.Lookup(27401));
            ViewHelper.SetText(view, 2131296547, StringResources.Lookup(27389));
            ViewHelper.SetText(view, 2131296582, StringResources.Lookup(27413));
            ViewHelper.SetText(view, 2131296685, StringResources.Lookup(27420));

            view.FindViewById<TextView>(2131296609).Text = item.Street;
            // City is cut at 50 characters, with the marker added only when it is longer, then a
            // new line and a fixed label. For example, a 60-character city shows 50 characters
            // plus the marker. City must not be null here.
            view.FindViewById<TextView>(2131296621).Text = string.Concat(
                TextParser.Truncate(item.City, 50),
                item.City.Length > 50 ? StringResources.Lookup(27444) : "",
                System.Environment.NewLine,
                ViewHelper.Translate(StringResources.Lookup(27448)));

            view.FindViewById<TextView>(2131296620).Text = item.Description;
            view.FindViewById<TextView>(2131296636).Text = item.Customer;
            view.FindViewById<TextView>(2131296600).Text = item.Province;
            view.FindViewById<TextView>(2131296601).Text = item.PostalCode;
            view.FindViewById<TextView>(2131296617).Text = ViewHelper.FormatNumber(item.Qta, StringResources.Lookup(27477));
            view.FindViewById<TextView>(2131296644).Text = Extensions_Int.ToOreMinuti(item.Minutes);

            Dialogs.SetVisible(view, 2131296511, TextParser.HasText(item.Street));
            Dialogs.SetVisible(view, 2131296521, TextParser.HasText(item.Description));
            Dialogs.SetVisible(view, 2131296534, TextParser.HasText(item.Customer));
            Dialogs.SetVisible(view, 2131296504, TextParser.HasText(item.Province));
            Dialogs.SetVisible(view, 2131296505, TextParser.HasText(item.PostalCode));
            Dialogs.SetVisible(view, 2131296522, TextParser.HasText(item.City));

            // Quantity and minutes show only under this flag and only when filled.
            if (FeatureFlags.IsArchived)
            {
                Dialogs.SetVisible(view, 2131296517, Extensions_Decimal.IsValorizzato(item.Qta));
                Dialogs.SetVisible(view, 2131296535, Extensions_Int.IsValorizzato(item.Minutes));
            }
            else
            {
                Dialogs.SetVisible(view, 2131296517, false);
                Dialogs.SetVisible(view, 2131296535, false);
            }
        }

        // Paid and unpaid rows get the same fields; only the inflated layout differs.
        if (tipoView == TypeStandard || tipoView == TypeAlternate)
        {
            ViewHelper.SetText(view, 2131296596, StringResources.Lookup(27481));
            ViewHelper.SetText(view, 2131296583, StringResources.Lookup(27513));
            ViewHelper.SetText(view, 2131296658, StringResources.Lookup(27530));
            ViewHelper.SetText(view, 2131296656, StringResources.Lookup(27496));
            ViewHelper.SetText(view, 2131296559, StringResources.Lookup(27580));
            ViewHelper.SetText(view, 2131296582, StringResources.Lookup(27413));
            ViewHelper.SetText(view, 2131296685, StringResources.Lookup(27420));
            ViewHelper.SetText(view, 2131296558, StringResources.Lookup(27545));

            view.FindViewById<TextView>(2131296622).Text = item.VatNumber;
            view.FindViewById<TextView>(2131296618).Text = item.FiscalCode;
            view.FindViewById<TextView>(2131296627).Text = item.PaymentTerms;
            view.FindViewById<TextView>(2131296626).Text = item.Memo;
            view.FindViewById<TextView>(2131296606).Text = DataOra.ToShortDateTimeString(item.Data);
            view.FindViewById<TextView>(2131296617).Text = ViewHelper.FormatNumber(item.TotalQuantity, StringResources.Lookup(27477));
            view.FindViewById<TextView>(2131296644).Text = Extensions_Int.ToOreMinuti(item.TotalMinutes);
            view.FindViewById<TextView>(2131296605).Text = DataOra.ToShortDateTimeString(item.DueDate);

            if (FeatureFlags.IsFirstRun)
                Dialogs.SetVisible(view, 2131296527, TextParser.HasText(item.Memo));
            else
                Dialogs.SetVisible(view, 2131296527, false);

            Dialogs.SetVisible(view, 2131296510, DataOra.IsValorizzata(item.Data));
            Dialogs.SetVisible(view, 2131296529, TextParser.HasText(item.PaymentTerms));
            Dialogs.SetVisible(view, 2131296518, TextParser.HasText(item.FiscalCode));

            // Due date goes under the same flag as quantity and minutes. Each field is set false
            // otherwise, so a recycled row doesn't keep the visibility it had for the previous
            // item.
            if (FeatureFlags.IsArchived)
            {
                Dialogs.SetVisible(view, 2131296517, Extensions_Decimal.IsValorizzato(item.TotalQuantity));
                Dialogs.SetVisible(view, 2131296535, Extensions_Int.IsValorizzato(item.TotalMinutes));
                Dialogs.SetVisible(view, 2131296509, DataOra.IsValorizzata(item.DueDate));
            }
            else
            {
                Dialogs.SetVisible(view, 2131296517, false);
                Dialogs.SetVisible(view, 2131296535, false);
                Dialogs.SetVisible(view, 2131296509, false);
            }
        }

        return view;
    }
}
