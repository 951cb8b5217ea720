/*
 * Binds a list of DetailRow2 records to rows of the row_detail_list layout for an Android list
 * view. The list view reads Count to learn how many rows exist and calls GetView for each visible
 * position. GetView reuses the recycled row it is given, or inflates a new one, then writes the
 * captions, copies the record's fields into text views and shows or hides the optional rows. The
 * activity and the caller's list are kept by reference and read on every call, so the adapter
 * holds no copy of the data.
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

class DetailListAdapter : BaseAdapter<DetailRow2>
{
    #region Variabili

    /// <summary>
    /// This is the caller's own list object, not a copy, so Count and the indexer see additions or
    /// removals made by its owner the next time the list view asks.
    /// </summary>
    List<DetailRow2> items;
    /// <summary>
    /// Supplies the LayoutInflater used when no recycled row view is passed in.
    /// </summary>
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
    /// The id is simply the position, so it is not stable: after the list changes, the same record
    /// can report a different id.
    /// </summary>
    public override long GetItemId(int position)
    {
        return position;
    }

    /// <summary>
    /// A position outside 0 to Count - 1 throws the List indexer's ArgumentOutOfRangeException.
    /// </summary>
    public override DetailRow2 this[int position]
    {
        get { return items[position]; }
    }

    public override int Count
    {
        get { return items.Count; }
    }


    /// <summary>
    /// Every caption, value and row visibility is assigned on every call because convertView may
    /// still hold another record's content, and any skipped assignment would show stale data in a
    /// recycled row.
    /// </summary>
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        View view = convertView;

        DetailRow2 genericoDettaglioAttivita = items[position];


        // A null convertView means no row is available for reuse, so a new one is inflated from
        // row_detail_list.
        if (view == null)
            view = context.LayoutInflater.Inflate(Resource.Layout.row_detail_list, null);

        ViewHelper.SetText(view, Resource.Id.label1, StringResources.Lookup(26956));

        ViewHelper.SetText(view, Resource.Id.label2, StringResources.Lookup(27119));
        ViewHelper.SetText(view, Resource.Id.label3, StringResources.Lookup(27186));

        // This call and the one for label6 pass an extra argument of 4 to ViewHelper.SetText,
        // unlike the other caption calls.
        ViewHelper.SetText(view, Resource.Id.label4, StringResources.Lookup(27079), 4);
        ViewHelper.SetText(view, Resource.Id.label5, StringResources.Lookup(27091));

        ViewHelper.SetText(view, Resource.Id.label6, StringResources.Lookup(27079), 4);
        ViewHelper.SetText(view, Resource.Id.label7, StringResources.Lookup(27110));

        ViewHelper.SetText(view, Resource.Id.label8, StringResources.Lookup(27237));
        ViewHelper.SetText(view, Resource.Id.label9, StringResources.Lookup(27249));

        ViewHelper.SetText(view, Resource.Id.label10, StringResources.Lookup(26980));
        ViewHelper.SetText(view, Resource.Id.label11, StringResources.Lookup(26992));

        ViewHelper.SetText(view, Resource.Id.label12, StringResources.Lookup(27010));
        ViewHelper.SetText(view, Resource.Id.label16, StringResources.Lookup(27026));

        ViewHelper.SetText(view, Resource.Id.label17, StringResources.Lookup(27266));
        view.FindViewById<TextView>(Resource.Id.codeText).Text = genericoDettaglioAttivita.DocumentText;

        view.FindViewById<TextView>(Resource.Id.nameText).Text = genericoDettaglioAttivita.DateText;
        view.FindViewById<TextView>(Resource.Id.startNoteText).Text = genericoDettaglioAttivita.AddressText;

        // Both the opened and closed timestamps are formatted through
        // DataOra.ToShortDateTimeString rather than shown raw.
        view.FindViewById<TextView>(Resource.Id.startDateText).Text = DataOra.ToShortDateTimeString(genericoDettaglioAttivita.OpenedAt);
        view.FindViewById<TextView>(Resource.Id.endNoteText).Text = genericoDettaglioAttivita.SecondAddressText;

        view.FindViewById<TextView>(Resource.Id.endDateText).Text = DataOra.ToShortDateTimeString(genericoDettaglioAttivita.ClosedAt);
        view.FindViewById<TextView>(Resource.Id.piecesText).Text = genericoDettaglioAttivita.Count1;

        view.FindViewById<TextView>(Resource.Id.packagesText).Text = genericoDettaglioAttivita.Count2;
        view.FindViewById<TextView>(Resource.Id.palletsText).Text = genericoDettaglioAttivita.Count3;

        view.FindViewById<TextView>(Resource.Id.addressText).Text = genericoDettaglioAttivita.NameText;
        view.FindViewById<TextView>(Resource.Id.cityText).Text = genericoDettaglioAttivita.ContactText;

        view.FindViewById<TextView>(Resource.Id.provinceText).Text = genericoDettaglioAttivita.PhoneText;
        view.FindViewById<TextView>(Resource.Id.amountText).Text = ViewHelper.FormatNumber(genericoDettaglioAttivita.Amount, StringResources.Lookup(26976));

        view.FindViewById<TextView>(Resource.Id.minutesText).Text = Extensions_Int.ToOreMinuti(genericoDettaglioAttivita.Quantity);
        // The name row depends only on FeatureFlags.IsFirstRun, not on DateText, which fills
        // nameText. The three rows below instead hide themselves when their own field has no text
        // according to TextParser.HasText.
        Dialogs.SetVisible(view, Resource.Id.nameRow, FeatureFlags.IsFirstRun);

        Dialogs.SetVisible(view, Resource.Id.addressRow, TextParser.HasText(genericoDettaglioAttivita.NameText));
        Dialogs.SetVisible(view, Resource.Id.cityRow, TextParser.HasText(genericoDettaglioAttivita.ContactText));

        Dialogs.SetVisible(view, Resource.Id.provinceRow, TextParser.HasText(genericoDettaglioAttivita.PhoneText));

        // The amount row needs both a nonzero Amount and FeatureFlags.IsArchived. For example,
        // Amount 0 with IsArchived true, or Amount 5 with IsArchived false, both give Gone. Both
        // branches assign a visibility so that a row made visible for one record is hidden again
        // when it is recycled for another.
        if (genericoDettaglioAttivita.Amount != 0 && FeatureFlags.IsArchived)
        {
            view.FindViewById<LinearLayout>(Resource.Id.amountRow).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(Resource.Id.amountRow).Visibility = ViewStates.Gone;
        }


        // The minutes row follows the same rule as the amount row, using Quantity instead of
        // Amount.
        if (genericoDettaglioAttivita.Quantity != 0 && FeatureFlags.IsArchived)
        {
            view.FindViewById<LinearLayout>(Resource.Id.minutesRow).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(Resource.Id.minutesRow).Visibility = ViewStates.Gone;
        }

        return view;

    }
    #endregion
}
