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
/// Binds a list of DetailRow2 records to one row layout each, filling fixed labels, the record's
/// values and showing optional sections.
/// </summary>
class DetailListAdapter : BaseAdapter<DetailRow2>
{
    #region Variabili

    /// <summary>
    /// The list is held by reference, so the caller must call NotifyDataSetChanged after changing
    /// it or Count and the rows drift apart.
    /// </summary>
    List<DetailRow2> items;
    Activity context;
    #endregion

    #region Costruttori

    public DetailListAdapter(Activity context, List<DetailRow2> items)
    {
        this.context = context;
        this.items = items;
    }
    #endregion

    #region Metodi


    /// <summary>
    /// The id is the position, so ids are not stable across inserts or removals in the list.
    /// </summary>
    public override long GetItemId(int position)
    {
        return position;
    }

    public override DetailRow2 this[int position]
    {
        get { return items[position]; }
    }

    public override int Count
    {
        get { return items.Count; }
    }


    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        // A recycled row keeps the text and visibility of the record it showed before, so every
        // field and section below is set on each call.
        View view = convertView;

        DetailRow2 genericoDettaglioAttivita = items[position];


        if (view == null)
            view = context.LayoutInflater.Inflate(2131492968, null);

        ViewHelper.SetText(view, 2131296549, StringResources.Lookup(26956));

        ViewHelper.SetText(view, 2131296656, StringResources.Lookup(27119));
        ViewHelper.SetText(view, 2131296654, StringResources.Lookup(27186));

        // The same label lookup feeds two fields, each with the extra argument 4.
        ViewHelper.SetText(view, 2131296655, StringResources.Lookup(27079), 4);
        ViewHelper.SetText(view, 2131296701, StringResources.Lookup(27091));

        ViewHelper.SetText(view, 2131296702, StringResources.Lookup(27079), 4);
        ViewHelper.SetText(view, 2131296681, StringResources.Lookup(27110));

        ViewHelper.SetText(view, 2131296542, StringResources.Lookup(27237));
        ViewHelper.SetText(view, 2131296676, StringResources.Lookup(27249));

        ViewHelper.SetText(view, 2131296588, StringResources.Lookup(26980));
        ViewHelper.SetText(view, 2131296668, StringResources.Lookup(26992));

        ViewHelper.SetText(view, 2131296664, StringResources.Lookup(27010));
        ViewHelper.SetText(view, 2131296582, StringResources.Lookup(27026));

        ViewHelper.SetText(view, 2131296685, StringResources.Lookup(27266));
        view.FindViewById<TextView>(2131296603).Text = genericoDettaglioAttivita.DocumentText;

        view.FindViewById<TextView>(2131296626).Text = genericoDettaglioAttivita.DateText;
        view.FindViewById<TextView>(2131296624).Text = genericoDettaglioAttivita.AddressText;

        view.FindViewById<TextView>(2131296625).Text = DataOra.ToShortDateTimeString(genericoDettaglioAttivita.OpenedAt);
        view.FindViewById<TextView>(2131296649).Text = genericoDettaglioAttivita.SecondAddressText;

        view.FindViewById<TextView>(2131296650).Text = DataOra.ToShortDateTimeString(genericoDettaglioAttivita.ClosedAt);
        view.FindViewById<TextView>(2131296640).Text = genericoDettaglioAttivita.Count1;

        view.FindViewById<TextView>(2131296598).Text = genericoDettaglioAttivita.Count2;
        view.FindViewById<TextView>(2131296639).Text = genericoDettaglioAttivita.Count3;

        view.FindViewById<TextView>(2131296620).Text = genericoDettaglioAttivita.NameText;
        view.FindViewById<TextView>(2131296636).Text = genericoDettaglioAttivita.ContactText;

        view.FindViewById<TextView>(2131296632).Text = genericoDettaglioAttivita.PhoneText;
        // The format string also comes from the string lookup, so the shape of the hours text
        // depends on that entry.
        view.FindViewById<TextView>(2131296617).Text = ViewHelper.FormatNumber(genericoDettaglioAttivita.Amount, StringResources.Lookup(26976));

        view.FindViewById<TextView>(2131296644).Text = Extensions_Int.ToOreMinuti(genericoDettaglioAttivita.Quantity);
        // This section follows only the setting, not whether Description holds text.
        Dialogs.SetVisible(view, 2131296527, FeatureFlags.IsFirstRun);

        Dialogs.SetVisible(view, 2131296521, TextParser.HasText(genericoDettaglioAttivita.NameText));
        Dialogs.SetVisible(view, 2131296534, TextParser.HasText(genericoDettaglioAttivita.ContactText));

        Dialogs.SetVisible(view, 2131296530, TextParser.HasText(genericoDettaglioAttivita.PhoneText));

        // Planned hours show only when they are non-zero and the setting allows it; both branches
        // set visibility so a recycled row is reset.
        if (genericoDettaglioAttivita.Amount != 0 && FeatureFlags.IsArchived)
        {
            view.FindViewById<LinearLayout>(2131296517).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(2131296517).Visibility = ViewStates.Gone;
        }


        // Spent minutes follow the same rule: non-zero and allowed by the setting.
        if (genericoDettaglioAttivita.Quantity != 0 && FeatureFlags.IsArchived)
        {
            view.FindViewById<LinearLayout>(2131296535).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(2131296535).Visibility = ViewStates.Gone;
        }

        return view;

    }
    #endregion
}
