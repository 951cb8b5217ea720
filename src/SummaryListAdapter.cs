using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelneRex.Classi;

/// <summary>
/// Binds CustomerSnapshot records to rows, with counts, hours and optional sections gated by
/// settings.
/// </summary>
class SummaryListAdapter : BaseAdapter<CustomerSnapshot>
{
    #region Variabili

    /// <summary>
    /// The list is shared with the caller; changes need NotifyDataSetChanged to reach the screen.
    /// </summary>
    List<CustomerSnapshot> items;
    Activity context;
    #endregion

    #region Costruttori

    public SummaryListAdapter(Activity context, List<CustomerSnapshot> items)
    {
        this.context = context;
        this.items = items;
    }
    #endregion

    #region Metodi


    /// <summary>
    /// Ids are positions, not record keys.
    /// </summary>
    public override long GetItemId(int position)
    {
        return position;
    }

    public override CustomerSnapshot this[int position]
    {
        get { return items[position]; }
    }

    public override int Count
    {
        get { return items.Count; }
    }


    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        // A reused row carries state from another record, so every field and section is written on
        // each call.
        View view = convertView;

        CustomerSnapshot genericoDettaglioAttivita = items[position];


        if (view == null)
            view = context.LayoutInflater.Inflate(2131492963, null);

        ViewHelper.SetText(view, 2131296549, StringResources.Lookup(25758));

        ViewHelper.SetText(view, 2131296656, StringResources.Lookup(26014));
        ViewHelper.SetText(view, 2131296654, StringResources.Lookup(26043));

        // Two fields share one label lookup with the extra argument 4.
        ViewHelper.SetText(view, 2131296655, StringResources.Lookup(25965), 4);
        ViewHelper.SetText(view, 2131296701, StringResources.Lookup(25995));

        ViewHelper.SetText(view, 2131296702, StringResources.Lookup(25965), 4);
        ViewHelper.SetText(view, 2131296681, StringResources.Lookup(25977));

        ViewHelper.SetText(view, 2131296542, StringResources.Lookup(25848));
        ViewHelper.SetText(view, 2131296676, StringResources.Lookup(25860));

        ViewHelper.SetText(view, 2131296588, StringResources.Lookup(25939));
        ViewHelper.SetText(view, 2131296668, StringResources.Lookup(25951));

        ViewHelper.SetText(view, 2131296664, StringResources.Lookup(25826));
        ViewHelper.SetText(view, 2131296584, StringResources.Lookup(25842));

        ViewHelper.SetText(view, 2131296704, StringResources.Lookup(25777));
        ViewHelper.SetText(view, 2131296555, StringResources.Lookup(25810));

        ViewHelper.SetText(view, 2131296582, StringResources.Lookup(25873));
        ViewHelper.SetText(view, 2131296685, StringResources.Lookup(25880));

        view.FindViewById<TextView>(2131296603).Text = genericoDettaglioAttivita.REFNO;
        view.FindViewById<TextView>(2131296626).Text = genericoDettaglioAttivita.REMARKS;

        view.FindViewById<TextView>(2131296624).Text = genericoDettaglioAttivita.Summary;
        view.FindViewById<TextView>(2131296625).Text = DataOra.ToShortDateTimeString(genericoDettaglioAttivita.CREATEDATETIME);

        view.FindViewById<TextView>(2131296649).Text = genericoDettaglioAttivita.CREATEUSER;
        view.FindViewById<TextView>(2131296650).Text = DataOra.ToShortDateTimeString(genericoDettaglioAttivita.MODIFYDATETIME);

        // Counts are shown as plain integers, including zero.
        view.FindViewById<TextView>(2131296640).Text = genericoDettaglioAttivita.ItemCount.ToString();
        view.FindViewById<TextView>(2131296598).Text = genericoDettaglioAttivita.LineCount.ToString();

        view.FindViewById<TextView>(2131296639).Text = genericoDettaglioAttivita.PackageCount.ToString();
        view.FindViewById<TextView>(2131296620).Text = genericoDettaglioAttivita.AREAADDRESS;

        view.FindViewById<TextView>(2131296636).Text = genericoDettaglioAttivita.SecondAddress;
        view.FindViewById<TextView>(2131296632).Text = genericoDettaglioAttivita.Location;

        view.FindViewById<TextView>(2131296619).Text = genericoDettaglioAttivita.Label;
        view.FindViewById<TextView>(2131296652).Text = genericoDettaglioAttivita.Area;

        view.FindViewById<TextView>(2131296604).Text = genericoDettaglioAttivita.Notes;
        // The format for planned hours comes from the string lookup rather than a literal.
        view.FindViewById<TextView>(2131296617).Text = ViewHelper.FormatNumber(genericoDettaglioAttivita.AMOUNT, StringResources.Lookup(25961));

        view.FindViewById<TextView>(2131296644).Text = Extensions_Int.ToOreMinuti(genericoDettaglioAttivita.Progress);

        // Description shows only when the setting allows it and there is text; the else resets a
        // recycled row.
        if (FeatureFlags.IsFirstRun)
        {
            Dialogs.SetVisible(view, 2131296527, TextParser.HasText(genericoDettaglioAttivita.REMARKS));
        }
        else
        {
            Dialogs.SetVisible(view, 2131296527, false);
        }

        // Each text section shows only when its value has text.
        Dialogs.SetVisible(view, 2131296521, TextParser.HasText(genericoDettaglioAttivita.AREAADDRESS));
        Dialogs.SetVisible(view, 2131296534, TextParser.HasText(genericoDettaglioAttivita.SecondAddress));
        Dialogs.SetVisible(view, 2131296530, TextParser.HasText(genericoDettaglioAttivita.Location));
        Dialogs.SetVisible(view, 2131296520, TextParser.HasText(genericoDettaglioAttivita.Label));
        Dialogs.SetVisible(view, 2131296538, TextParser.HasText(genericoDettaglioAttivita.Area));
        Dialogs.SetVisible(view, 2131296508, TextParser.HasText(genericoDettaglioAttivita.Notes));

        // Hours and minutes sections appear only when the setting allows them and the value is
        // set; otherwise both are hidden so recycled rows are reset.
        if (FeatureFlags.IsArchived)
        {
            Dialogs.SetVisible(view, 2131296517, Extensions_Decimal.IsValorizzato(genericoDettaglioAttivita.AMOUNT));
            Dialogs.SetVisible(view, 2131296535, Extensions_Int.IsValorizzato(genericoDettaglioAttivita.Progress));
        }
        else
        {
            Dialogs.SetVisible(view, 2131296517, false);
            Dialogs.SetVisible(view, 2131296535, false);
        }
        return view;

    }
    #endregion
}
