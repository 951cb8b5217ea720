/*
 * Binds CustomerSnapshot records to rows of the row_summary_list layout, using the same
 * reuse-or-inflate flow as the other adapters. Count values are shown with ToString and dates go
 * through DataOra.ToShortDateTimeString. AMOUNT goes through ViewHelper.FormatNumber with a second
 * argument taken from StringResources.Lookup, and Progress goes through
 * Extensions_Int.ToOreMinuti. Row visibility goes through Dialogs.SetVisible. Each optional text
 * row is hidden when its field has no text, and the amount and minutes rows are additionally gated
 * by FeatureFlags.IsArchived.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelneRex.Classi;

class SummaryListAdapter : BaseAdapter<CustomerSnapshot>
{
    #region Variabili

    /// <summary>
    /// This is the caller's list held by reference, and Count and the indexer read it live.
    /// </summary>
    List<CustomerSnapshot> items;
    /// <summary>
    /// Used only for its LayoutInflater when no recycled row is supplied.
    /// </summary>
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
    /// The id equals the position, so it changes when earlier items are inserted or removed.
    /// </summary>
    public override long GetItemId(int position)
    {
        return position;
    }

    /// <summary>
    /// An out-of-range position throws the List indexer's exception.
    /// </summary>
    public override CustomerSnapshot this[int position]
    {
        get { return items[position]; }
    }

    public override int Count
    {
        get { return items.Count; }
    }


    /// <summary>
    /// Because convertView can be a row previously filled for another snapshot, every caption,
    /// value and visibility is reassigned here on every call.
    /// </summary>
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        View view = convertView;

        CustomerSnapshot snapshot = items[position];


        // When no recycled row is passed, a new one is inflated from row_summary_list.
        if (view == null)
            view = context.LayoutInflater.Inflate(Resource.Layout.row_summary_list, null);

        ViewHelper.SetText(view, Resource.Id.label1, StringResources.Lookup(25758));

        ViewHelper.SetText(view, Resource.Id.label2, StringResources.Lookup(26014));
        ViewHelper.SetText(view, Resource.Id.label3, StringResources.Lookup(26043));

        // This call and the one for label6 pass an extra argument of 4 to ViewHelper.SetText,
        // unlike the other caption calls.
        ViewHelper.SetText(view, Resource.Id.label4, StringResources.Lookup(25965), 4);
        ViewHelper.SetText(view, Resource.Id.label5, StringResources.Lookup(25995));

        ViewHelper.SetText(view, Resource.Id.label6, StringResources.Lookup(25965), 4);
        ViewHelper.SetText(view, Resource.Id.label7, StringResources.Lookup(25977));

        ViewHelper.SetText(view, Resource.Id.label8, StringResources.Lookup(25848));
        ViewHelper.SetText(view, Resource.Id.label9, StringResources.Lookup(25860));

        ViewHelper.SetText(view, Resource.Id.label10, StringResources.Lookup(25939));
        ViewHelper.SetText(view, Resource.Id.label11, StringResources.Lookup(25951));

        ViewHelper.SetText(view, Resource.Id.label12, StringResources.Lookup(25826));
        ViewHelper.SetText(view, Resource.Id.label13, StringResources.Lookup(25842));

        ViewHelper.SetText(view, Resource.Id.label14, StringResources.Lookup(25777));
        ViewHelper.SetText(view, Resource.Id.label15, StringResources.Lookup(25810));

        ViewHelper.SetText(view, Resource.Id.label16, StringResources.Lookup(25873));
        ViewHelper.SetText(view, Resource.Id.label17, StringResources.Lookup(25880));

        view.FindViewById<TextView>(Resource.Id.codeText).Text = snapshot.REFNO;
        view.FindViewById<TextView>(Resource.Id.nameText).Text = snapshot.REMARKS;

        view.FindViewById<TextView>(Resource.Id.startNoteText).Text = snapshot.Summary;
        view.FindViewById<TextView>(Resource.Id.startDateText).Text = DataOra.ToShortDateTimeString(snapshot.CREATEDATETIME);

        view.FindViewById<TextView>(Resource.Id.endNoteText).Text = snapshot.CREATEUSER;
        view.FindViewById<TextView>(Resource.Id.endDateText).Text = DataOra.ToShortDateTimeString(snapshot.MODIFYDATETIME);

        // The three counts are numbers turned into text with ToString, so a zero count still shows
        // as "0".
        view.FindViewById<TextView>(Resource.Id.piecesText).Text = snapshot.ItemCount.ToString();
        view.FindViewById<TextView>(Resource.Id.packagesText).Text = snapshot.LineCount.ToString();

        view.FindViewById<TextView>(Resource.Id.palletsText).Text = snapshot.PackageCount.ToString();
        view.FindViewById<TextView>(Resource.Id.addressText).Text = snapshot.AREAADDRESS;

        view.FindViewById<TextView>(Resource.Id.cityText).Text = snapshot.SecondAddress;
        view.FindViewById<TextView>(Resource.Id.provinceText).Text = snapshot.Location;

        view.FindViewById<TextView>(Resource.Id.phoneText).Text = snapshot.Label;
        view.FindViewById<TextView>(Resource.Id.emailText).Text = snapshot.Area;

        view.FindViewById<TextView>(Resource.Id.referenceText).Text = snapshot.Notes;
        view.FindViewById<TextView>(Resource.Id.amountText).Text = ViewHelper.FormatNumber(snapshot.AMOUNT, StringResources.Lookup(25961));

        view.FindViewById<TextView>(Resource.Id.minutesText).Text = Extensions_Int.ToOreMinuti(snapshot.Progress);

        // The name row is visible only when FeatureFlags.IsFirstRun is set and REMARKS has text.
        // When IsFirstRun is false, it is hidden even if REMARKS is filled. The explicit false
        // keeps a recycled row from staying visible.
        if (FeatureFlags.IsFirstRun)
        {
            Dialogs.SetVisible(view, Resource.Id.nameRow, TextParser.HasText(snapshot.REMARKS));
        }
        else
        {
            Dialogs.SetVisible(view, Resource.Id.nameRow, false);
        }

        // Each of these rows is shown only when TextParser.HasText is true for the field written
        // into it above.
        Dialogs.SetVisible(view, Resource.Id.addressRow, TextParser.HasText(snapshot.AREAADDRESS));
        Dialogs.SetVisible(view, Resource.Id.cityRow, TextParser.HasText(snapshot.SecondAddress));
        Dialogs.SetVisible(view, Resource.Id.provinceRow, TextParser.HasText(snapshot.Location));
        Dialogs.SetVisible(view, Resource.Id.phoneRow, TextParser.HasText(snapshot.Label));
        Dialogs.SetVisible(view, Resource.Id.emailRow, TextParser.HasText(snapshot.Area));
        Dialogs.SetVisible(view, Resource.Id.referenceRow, TextParser.HasText(snapshot.Notes));

        // Only when IsArchived is set are the amount and minutes rows judged by
        // Extensions_Decimal.IsValorizzato and Extensions_Int.IsValorizzato. Otherwise both rows
        // are forced hidden whatever their values.
        if (FeatureFlags.IsArchived)
        {
            Dialogs.SetVisible(view, Resource.Id.amountRow, Extensions_Decimal.IsValorizzato(snapshot.AMOUNT));
            Dialogs.SetVisible(view, Resource.Id.minutesRow, Extensions_Int.IsValorizzato(snapshot.Progress));
        }
        else
        {
            Dialogs.SetVisible(view, Resource.Id.amountRow, false);
            Dialogs.SetVisible(view, Resource.Id.minutesRow, false);
        }
        return view;

    }
    #endregion
}
