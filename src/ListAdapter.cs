/*
 * Binds in-memory collections to Android list rows, one adapter per row layout. Each adapter keeps
 * the caller's collection and the Activity, reports the position as the item id, and builds rows
 * in GetView. GetView inflates the layout only when no recycled view is passed in, then rewrites
 * every text, icon, colour and visibility from the item at that position. Captions, format strings
 * and colour strings come from StringResources.Lookup keys, and colours are parsed with
 * Color.ParseColor. RemovableItemAdapter is the only adapter that changes its own list: its delete
 * button removes the item, reports its caption through Callback and asks the list to redraw.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using static SelneRex.Classi.Extensions_Int;
using static SelneRex.Classi.Extensions_Decimal;
using static SelneRex.Classi.DataOra;

/// <summary>
/// Fills one detail card per record: fixed captions first, then the record's values, then rows are
/// shown or hidden depending on which values are present and which feature flags are set.
/// </summary>
class OrderDetailAdapter : BaseAdapter<CustomerRecord>
{
    /// <summary>
    /// The adapter holds the caller's list reference, and Count and the indexer read it live, so
    /// after the caller changes the list it must call NotifyDataSetChanged for the view to refresh.
    /// </summary>
    private List<CustomerRecord> risorse;
    private Activity _activity;

    /// <summary>
    /// The activity is needed only for its LayoutInflater when a row must be built from scratch.
    /// </summary>
    public OrderDetailAdapter(Activity activity, List<CustomerRecord> risorse)
    {
        _activity = activity;
        this.risorse = risorse;
    }

    /// <summary>
    /// The id is just the position, so ids shift when items are inserted or removed: an item that
    /// moves from index 3 to index 2 then reports id 2.
    /// </summary>
    public override long GetItemId(int position)
    {
        return position;
    }

    public override CustomerRecord this[int position]
    {
        get { return risorse[position]; }
    }

    public override int Count
    {
        get { return risorse.Count; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var risorsa = risorse[position];
        View view = convertView;

        // convertView is either null or a row inflated earlier from the same layout that still
        // carries another record's values, so every field and visibility below is set again on
        // each call.
        if (view == null)
        {
            view = _activity.LayoutInflater.Inflate(Resource.Layout.row_order_detail, null);
        }

        // Captions are rewritten even on recycled rows; label4 and label6 use the same lookup key
        // and both pass an extra argument of 4 to ViewHelper.SetText.
        ViewHelper.SetText(view, Resource.Id.label1, StringResources.Lookup(28059));
        ViewHelper.SetText(view, Resource.Id.label2, StringResources.Lookup(28398));
        ViewHelper.SetText(view, Resource.Id.label3, StringResources.Lookup(28427));
        ViewHelper.SetText(view, Resource.Id.label4, StringResources.Lookup(28121), 4);
        ViewHelper.SetText(view, Resource.Id.label5, StringResources.Lookup(28373));
        ViewHelper.SetText(view, Resource.Id.label6, StringResources.Lookup(28121), 4);
        ViewHelper.SetText(view, Resource.Id.label7, StringResources.Lookup(28136));
        ViewHelper.SetText(view, Resource.Id.label8, StringResources.Lookup(28450));
        ViewHelper.SetText(view, Resource.Id.label9, StringResources.Lookup(28652));
        ViewHelper.SetText(view, Resource.Id.label10, StringResources.Lookup(26752));
        ViewHelper.SetText(view, Resource.Id.label11, StringResources.Lookup(26222));
        ViewHelper.SetText(view, Resource.Id.label12, StringResources.Lookup(26647));
        ViewHelper.SetText(view, Resource.Id.label13, StringResources.Lookup(26701));
        ViewHelper.SetText(view, Resource.Id.label14, StringResources.Lookup(28343));
        ViewHelper.SetText(view, Resource.Id.label15, StringResources.Lookup(28357));
        ViewHelper.SetText(view, Resource.Id.label16, StringResources.Lookup(28091));
        ViewHelper.SetText(view, Resource.Id.label17, StringResources.Lookup(28115));

        // This is the fixed pairing of view ids to record fields and it does not follow the names,
        // for example cityText shows ContactText and phoneText shows REMARKS, so use this list
        // when editing the layout or the record.
        view.FindViewById<TextView>(Resource.Id.codeText).Text = risorsa.DocumentText;
        view.FindViewById<TextView>(Resource.Id.nameText).Text = risorsa.DateText;
        view.FindViewById<TextView>(Resource.Id.startNoteText).Text = risorsa.AddressText;
        // Both timestamps are turned into text by the ToShortDateTimeString extension from the
        // statically imported helpers.
        view.FindViewById<TextView>(Resource.Id.startDateText).Text = risorsa.OpenedAt.ToShortDateTimeString();
        view.FindViewById<TextView>(Resource.Id.endNoteText).Text = risorsa.SecondAddressText;
        view.FindViewById<TextView>(Resource.Id.endDateText).Text = risorsa.ClosedAt.ToShortDateTimeString();
        view.FindViewById<TextView>(Resource.Id.piecesText).Text = risorsa.Count1;
        view.FindViewById<TextView>(Resource.Id.packagesText).Text = risorsa.Count2;
        view.FindViewById<TextView>(Resource.Id.palletsText).Text = risorsa.Count3;
        view.FindViewById<TextView>(Resource.Id.addressText).Text = risorsa.NameText;
        view.FindViewById<TextView>(Resource.Id.cityText).Text = risorsa.ContactText;
        view.FindViewById<TextView>(Resource.Id.provinceText).Text = risorsa.PhoneText;
        view.FindViewById<TextView>(Resource.Id.phoneText).Text = risorsa.REMARKS;
        view.FindViewById<TextView>(Resource.Id.emailText).Text = risorsa.TotalsText;
        view.FindViewById<TextView>(Resource.Id.referenceText).Text = risorsa.DescriptionText;
        // Amount is formatted with a format string taken from the resource table, and Quantity is
        // turned into text by ToOreMinuti.
        view.FindViewById<TextView>(Resource.Id.amountText).Text = ViewHelper.FormatNumber(risorsa.Amount, StringResources.Lookup(28440));
        view.FindViewById<TextView>(Resource.Id.minutesText).Text = risorsa.Quantity.ToOreMinuti();

        // The name row can appear only while IsFirstRun is set, and even then only when DateText
        // has a value; in every other case it is hidden.
        if (FeatureFlags.IsFirstRun)
        {
            Dialogs.SetVisible(view, Resource.Id.nameRow, TextParser.HasValue(risorsa.DateText));
        }
        else
        {
            Dialogs.SetVisible(view, Resource.Id.nameRow, false);
        }

        // Each optional row is hidden when TextParser.HasValue reports no value for its field and
        // shown otherwise, which also undoes a Gone state left on a recycled row.
        Dialogs.SetVisible(view, Resource.Id.addressRow, TextParser.HasValue(risorsa.NameText));
        Dialogs.SetVisible(view, Resource.Id.cityRow, TextParser.HasValue(risorsa.ContactText));
        Dialogs.SetVisible(view, Resource.Id.provinceRow, TextParser.HasValue(risorsa.PhoneText));
        Dialogs.SetVisible(view, Resource.Id.phoneRow, TextParser.HasValue(risorsa.REMARKS));
        Dialogs.SetVisible(view, Resource.Id.emailRow, TextParser.HasValue(risorsa.TotalsText));
        Dialogs.SetVisible(view, Resource.Id.referenceRow, TextParser.HasValue(risorsa.DescriptionText));

        // With IsArchived set, the amount and minutes rows each appear only when IsValorizzato
        // reports a value; without it both are hidden whatever the values are.
        if (FeatureFlags.IsArchived)
        {
            Dialogs.SetVisible(view, Resource.Id.amountRow, risorsa.Amount.IsValorizzato());
            Dialogs.SetVisible(view, Resource.Id.minutesRow, risorsa.Quantity.IsValorizzato());
        }
        else
        {
            Dialogs.SetVisible(view, Resource.Id.amountRow, false);
            Dialogs.SetVisible(view, Resource.Id.minutesRow, false);
        }

        return view;
    }
}

/// <summary>
/// Two-line row whose check icon and background colour follow the item's RememberMe flag.
/// </summary>
class SelectableAdapter : BaseAdapter<LoginRequest>
{
    private ObservableCollection<LoginRequest> risorse;
    private Activity _activity;

    public SelectableAdapter(Activity activity, ObservableCollection<LoginRequest> risorse)
    {
        _activity = activity;
        this.risorse = risorse;
    }

    public override long GetItemId(int position)
    {
        return position;
    }

    public override LoginRequest this[int position]
    {
        get { return risorse[position]; }
    }

    public override int Count
    {
        get { return risorse.Count; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var risorsa = risorse[position];
        View view = convertView;

        if (view == null)
        {
            view = _activity.LayoutInflater.Inflate(Resource.Layout.row_selectable, null);
        }

        // UserName goes on the first line and Password on the second.
        view.FindViewById<TextView>(Resource.Id.label1).Text = risorsa.UserName;
        view.FindViewById<TextView>(Resource.Id.secondLineText).Text = risorsa.Password;

        // Each branch sets both the icon and the background, so a recycled row that switches from
        // checked to unchecked fully loses its old look.
        if (risorsa.RememberMe)
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(Resource.Drawable.checkedIcon);
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(28051)));
        }
        else
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(Resource.Drawable.uncheckedIcon);
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(28083)));
        }

        return view;
    }
}

/// <summary>
/// Two-line row whose icon and background colour are chosen from the item's Footer text.
/// </summary>
class StatusRowAdapter : BaseAdapter<TextBlock>
{
    private ObservableCollection<TextBlock> risorse;
    private Activity _activity;

    public StatusRowAdapter(Activity activity, ObservableCollection<TextBlock> risorse)
    {
        _activity = activity;
        this.risorse = risorse;
    }

    public override long GetItemId(int position)
    {
        return position;
    }

    public override TextBlock this[int position]
    {
        get { return risorse[position]; }
    }

    public override int Count
    {
        get { return risorse.Count; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var risorsa = risorse[position];
        View view = convertView;

        if (view == null)
        {
            view = _activity.LayoutInflater.Inflate(Resource.Layout.row_status_row, null);
        }

        view.FindViewById<TextView>(Resource.Id.label1).Text = risorsa.Subtitle;
        view.FindViewById<TextView>(Resource.Id.secondLineText).Text = risorsa.Summary;

        // Footer is compared with two looked-up strings using C# string equality, which is ordinal
        // and case-sensitive; any other value, including null, falls through to the third style.
        string stato = risorsa.Footer;

        if (stato == StringResources.Lookup(28133))
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(Resource.Drawable.statusIcon2);
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(28170)));
        }
        else if (stato == StringResources.Lookup(28153))
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(Resource.Drawable.statusIcon1);
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(28227)));
        }
        else
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(Resource.Drawable.statusIcon3);
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(28235)));
        }

        return view;
    }
}

/// <summary>
/// Shows Group and Code, with the checked icon and colour when IsSelected is true and the unchecked
/// pair otherwise.
/// </summary>
class ProductRowAdapter : BaseAdapter<FlagRecord>
{
    private ObservableCollection<FlagRecord> risorse;
    private Activity _activity;

    public ProductRowAdapter(Activity activity, ObservableCollection<FlagRecord> risorse)
    {
        _activity = activity;
        this.risorse = risorse;
    }

    public override long GetItemId(int position)
    {
        return position;
    }

    public override FlagRecord this[int position]
    {
        get { return risorse[position]; }
    }

    public override int Count
    {
        get { return risorse.Count; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var risorsa = risorse[position];
        View view = convertView;

        if (view == null)
        {
            view = _activity.LayoutInflater.Inflate(Resource.Layout.row_product_row, null);
        }

        view.FindViewById<TextView>(Resource.Id.groupText).Text = risorsa.Group;
        view.FindViewById<TextView>(Resource.Id.secondLineText).Text = risorsa.Code;

        // Icon and background are both reassigned in each branch so recycled rows never keep the
        // previous item's state.
        if (risorsa.IsSelected)
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(Resource.Drawable.checkedIcon);
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(28145)));
        }
        else
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(Resource.Drawable.uncheckedIcon);
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(28219)));
        }

        return view;
    }
}

/// <summary>
/// Shows Hint and Name, marking the row with the checked icon and colour when IsRequired is true.
/// </summary>
class CategoryRowAdapter : BaseAdapter<FieldSpec>
{
    private ObservableCollection<FieldSpec> risorse;
    private Activity _activity;

    public CategoryRowAdapter(Activity activity, ObservableCollection<FieldSpec> risorse)
    {
        _activity = activity;
        this.risorse = risorse;
    }

    public override long GetItemId(int position)
    {
        return position;
    }

    public override FieldSpec this[int position]
    {
        get { return risorse[position]; }
    }

    public override int Count
    {
        get { return risorse.Count; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var risorsa = risorse[position];
        View view = convertView;

        if (view == null)
        {
            view = _activity.LayoutInflater.Inflate(Resource.Layout.row_category_row, null);
        }

        view.FindViewById<TextView>(Resource.Id.hintText).Text = risorsa.Hint;
        view.FindViewById<TextView>(Resource.Id.secondLineText).Text = risorsa.Name;

        if (risorsa.IsRequired)
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(Resource.Drawable.checkedIcon);
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(28243)));
        }
        else
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(Resource.Drawable.uncheckedIcon);
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(28251)));
        }

        return view;
    }
}

/// <summary>
/// Plain two-text row: First and Second are copied as they are, with no conditions and no
/// formatting.
/// </summary>
class HeaderTextAdapter : BaseAdapter<LabelPair>
{
    private List<LabelPair> risorse;
    private Activity _activity;

    public HeaderTextAdapter(Activity activity, List<LabelPair> risorse)
    {
        _activity = activity;
        this.risorse = risorse;
    }

    public override long GetItemId(int position)
    {
        return position;
    }

    public override LabelPair this[int position]
    {
        get { return risorse[position]; }
    }

    public override int Count
    {
        get { return risorse.Count; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var risorsa = risorse[position];
        View view = convertView;

        if (view == null)
        {
            view = _activity.LayoutInflater.Inflate(Resource.Layout.row_header_text, null);
        }

        view.FindViewById<TextView>(Resource.Id.firstText).Text = risorsa.First;
        view.FindViewById<TextView>(Resource.Id.secondText).Text = risorsa.Second;

        return view;
    }
}

/// <summary>
/// Builds an entry row whose background, icon, heading, kind line and closed line each depend on
/// MovCode, Kind or IsKeyRow.
/// </summary>
class InvoiceLineAdapter : BaseAdapter<AuditEntry>
{
    private List<AuditEntry> risorse;
    private Activity _activity;

    public InvoiceLineAdapter(Activity activity, List<AuditEntry> risorse)
    {
        _activity = activity;
        this.risorse = risorse;
    }

    public override long GetItemId(int position)
    {
        return position;
    }

    public override AuditEntry this[int position]
    {
        get { return risorse[position]; }
    }

    public override int Count
    {
        get { return risorse.Count; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var risorsa = risorse[position];
        View view = convertView;

        if (view == null)
        {
            view = _activity.LayoutInflater.Inflate(Resource.Layout.row_invoice_line, null);
        }

        // The same MovCode comparison with key 28259 drives both the background here and the icon
        // and heading below, so a change to one check must be made in the other too.
        if (risorsa.MovCode == StringResources.Lookup(28259))
        {
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(28290)));
        }
        else
        {
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(28298)));
        }

        if (risorsa.MovCode == StringResources.Lookup(28259))
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon2).SetImageResource(Resource.Drawable.entryIconMatch);
            // Heading is the translated caption in upper case, then the separator from key 28477,
            // then CreatedAt formatted by Dialogs.Format; only the caption key differs between the
            // branches.
            view.FindViewById<TextView>(Resource.Id.entryHeadingText).Text = ViewHelper.Translate(StringResources.Lookup(28308)).ToUpper() + StringResources.Lookup(28477) + Dialogs.Format(risorsa.CreatedAt);
        }
        else
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon2).SetImageResource(Resource.Drawable.entryIconOther);
            view.FindViewById<TextView>(Resource.Id.entryHeadingText).Text = ViewHelper.Translate(StringResources.Lookup(28558)).ToUpper() + StringResources.Lookup(28477) + Dialogs.Format(risorsa.CreatedAt);
        }

        // The kind line gets text only for the MovCode matching key 28580, built as translated
        // caption, separator and Kind; for any other code it is cleared.
        if (risorsa.MovCode == StringResources.Lookup(28580))
        {
            view.FindViewById<TextView>(Resource.Id.kindText).Text = ViewHelper.Translate(StringResources.Lookup(27132)) + StringResources.Lookup(28477) + risorsa.Kind;
        }
        else
        {
            view.FindViewById<TextView>(Resource.Id.kindText).Text = "";
        }

        view.FindViewById<TextView>(Resource.Id.messageText).Text = risorsa.Origin;

        // Rows with IsKeyRow show the formatted DateTo in a looked-up colour; the others show a
        // translated caption in red, and both branches set the colour so recycled rows do not keep
        // the wrong one.
        if (risorsa.IsKeyRow)
        {
            view.FindViewById<TextView>(Resource.Id.closedText).Text = ViewHelper.Translate(StringResources.Lookup(27357)) + StringResources.Lookup(28477) + Dialogs.Format(risorsa.DateTo);
            view.FindViewById<TextView>(Resource.Id.closedText).SetTextColor(Color.ParseColor(StringResources.Lookup(27371)));
        }
        else
        {
            view.FindViewById<TextView>(Resource.Id.closedText).Text = ViewHelper.Translate(StringResources.Lookup(27379));
            view.FindViewById<TextView>(Resource.Id.closedText).SetTextColor(Color.Red);
        }

        // Visibility of the kind line follows Kind alone, independently of the MovCode branch that
        // set its text above.
        if (TextParser.IsNotEmpty(risorsa.Kind))
        {
            view.FindViewById<TextView>(Resource.Id.kindText).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<TextView>(Resource.Id.kindText).Visibility = ViewStates.Gone;
        }

        return view;
    }
}

/// <summary>
/// Same row logic as SelectableAdapter over the same item type, but with its own layout and its own
/// background colour keys.
/// </summary>
class SelectionRowAdapter : BaseAdapter<LoginRequest>
{
    private ObservableCollection<LoginRequest> risorse;
    private Activity _activity;

    public SelectionRowAdapter(Activity activity, ObservableCollection<LoginRequest> risorse)
    {
        _activity = activity;
        this.risorse = risorse;
    }

    public override long GetItemId(int position)
    {
        return position;
    }

    public override LoginRequest this[int position]
    {
        get { return risorse[position]; }
    }

    public override int Count
    {
        get { return risorse.Count; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var risorsa = risorse[position];
        View view = convertView;

        if (view == null)
        {
            view = _activity.LayoutInflater.Inflate(Resource.Layout.row_selection_row, null);
        }

        view.FindViewById<TextView>(Resource.Id.label1).Text = risorsa.UserName;
        view.FindViewById<TextView>(Resource.Id.secondLineText).Text = risorsa.Password;

        if (risorsa.RememberMe)
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(Resource.Drawable.checkedIcon);
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(25613)));
        }
        else
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(Resource.Drawable.uncheckedIcon);
            view.FindViewById<RelativeLayout>(Resource.Id.rowLayout).SetBackgroundColor(Color.ParseColor(StringResources.Lookup(25647)));
        }

        return view;
    }
}

/// <summary>
/// Shows a photo per entry with a delete button that removes the entry from the adapter's own list.
/// </summary>
class RemovableItemAdapter : BaseAdapter<PhotoEntry>
{
    /// <summary>
    /// Callback is optional; when set, it receives the Caption of the entry being deleted and is
    /// run on the UI thread.
    /// </summary>
    public delegate void StatusCallback(string caption);
    public StatusCallback Callback;

    private List<PhotoEntry> risorse;
    private Activity _activity;

    public RemovableItemAdapter(Activity activity, List<PhotoEntry> risorse)
    {
        _activity = activity;
        this.risorse = risorse;
    }

    public override long GetItemId(int position)
    {
        return position;
    }

    public override PhotoEntry this[int position]
    {
        get { return risorse[position]; }
    }

    public override int Count
    {
        get { return risorse.Count; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var risorsa = risorse[position];
        View view = convertView;

        if (view == null)
        {
            view = _activity.LayoutInflater.Inflate(Resource.Layout.row_removable_item, null);
        }

        // The image and the button are made non-focusable but stay clickable so that, inside a
        // list row, they do not take focus away from the row's own item clicks.
        Button btnElimina = view.FindViewById<Button>(Resource.Id.btnElimina);

        ImageView immagine = view.FindViewById<ImageView>(Resource.Id.immagine);
        // SetImageBitmap shows the entry's Photo as it is.
        immagine.SetImageBitmap(risorsa.Photo);
        immagine.Focusable = false;
        immagine.FocusableInTouchMode = false;
        immagine.Clickable = true;

        btnElimina.Focusable = false;
        btnElimina.FocusableInTouchMode = false;
        btnElimina.Clickable = true;
        // The tag is updated to the current position every time the row is bound, so after
        // recycling the handler always reads the position of the entry now shown.
        btnElimina.Tag = position;
        // Removing the handler before adding it leaves a recycled button with exactly one
        // subscription; without the removal, each reuse would add another handler and one tap
        // would run the delete several times.
        btnElimina.Click -= BtnElimina_Click;
        btnElimina.Click += BtnElimina_Click;

        return view;
    }

    /// <summary>
    /// Finds the entry through the sender's tag, reports its caption, removes it and redraws the
    /// list.
    /// </summary>
    private void BtnElimina_Click(object sender, EventArgs e)
    {
        // The tag holds the boxed int position stored at the last bind; for example, a tap on the
        // third row reads 2 and takes risorse[2].
        var risorsa = risorse[(int)((View)sender).Tag];

        if (Callback != null)
        {
            // The caption is read from the entry before it is removed and captured in the lambda,
            // so the callback still receives it after the removal below.
            _activity.RunOnUiThread(() => Callback(risorsa.Caption));
        }

        // List.Remove takes out the first entry equal to this one; NotifyDataSetChanged then makes
        // the list read Count again and rebind the rows, which refreshes every button's tag to its
        // new position.
        risorse.Remove(risorsa);
        _activity.RunOnUiThread(() => NotifyDataSetChanged());
    }
}

/// <summary>
/// Shows customer and address, plus an order code line that switches to a placeholder when the code
/// converts to zero.
/// </summary>
class TotalRowAdapter : BaseAdapter<OrderHeader>
{
    private List<OrderHeader> risorse;
    private Activity _activity;

    public TotalRowAdapter(Activity activity, List<OrderHeader> risorse)
    {
        _activity = activity;
        this.risorse = risorse;
    }

    public override long GetItemId(int position)
    {
        return position;
    }

    public override OrderHeader this[int position]
    {
        get { return risorse[position]; }
    }

    public override int Count
    {
        get { return risorse.Count; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var risorsa = risorse[position];
        View view = convertView;

        if (view == null)
        {
            view = _activity.LayoutInflater.Inflate(Resource.Layout.row_total_row, null);
        }

        view.FindViewById<TextView>(Resource.Id.customerText).Text = risorsa.Customer;
        view.FindViewById<TextView>(Resource.Id.addressText2).Text = risorsa.Address;

        // OrderCode goes through TextParser.ToInt; when that gives 0 the placeholder from key
        // 28306 is shown, otherwise the prefix from key 28320 is followed by the code's own text,
        // so a code of 15 shows the prefix and then 15.
        if (TextParser.ToInt(risorsa.OrderCode) == 0)
        {
            view.FindViewById<TextView>(Resource.Id.orderCodeText).Text = StringResources.Lookup(28306);
        }
        else
        {
            view.FindViewById<TextView>(Resource.Id.orderCodeText).Text = StringResources.Lookup(28320) + risorsa.OrderCode.ToString();
        }

        return view;
    }
}

/// <summary>
/// Shows Brand and Color with the measured amount formatted by a format string from key 28325.
/// </summary>
class QuantityRowAdapter : BaseAdapter<ProductRecord>
{
    private List<ProductRecord> risorse;
    private Activity _activity;

    public QuantityRowAdapter(Activity activity, List<ProductRecord> risorse)
    {
        _activity = activity;
        this.risorse = risorse;
    }

    public override long GetItemId(int position)
    {
        return position;
    }

    public override ProductRecord this[int position]
    {
        get { return risorse[position]; }
    }

    public override int Count
    {
        get { return risorse.Count; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var risorsa = risorse[position];
        View view = convertView;

        if (view == null)
        {
            view = _activity.LayoutInflater.Inflate(Resource.Layout.row_quantity_row, null);
        }

        // These ids are reused from the detail layout's names, label13 and label14, but here they
        // hold Brand and Color.
        view.FindViewById<TextView>(Resource.Id.label13).Text = risorsa.Brand;
        view.FindViewById<TextView>(Resource.Id.label14).Text = risorsa.Color;
        view.FindViewById<TextView>(Resource.Id.quantityText).Text = ViewHelper.FormatNumber(risorsa.AmountMeasured, StringResources.Lookup(28325));

        return view;
    }
}

/// <summary>
/// Shows carrier, tracking code and dispatch date, with a placeholder when the date has no value.
/// </summary>
class DateRowAdapter : BaseAdapter<DeliveryNote>
{
    private List<DeliveryNote> risorse;
    private Activity _activity;

    public DateRowAdapter(Activity activity, List<DeliveryNote> risorse)
    {
        _activity = activity;
        this.risorse = risorse;
    }

    public override long GetItemId(int position)
    {
        return position;
    }

    public override DeliveryNote this[int position]
    {
        get { return risorse[position]; }
    }

    public override int Count
    {
        get { return risorse.Count; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var risorsa = risorse[position];
        View view = convertView;

        if (view == null)
        {
            view = _activity.LayoutInflater.Inflate(Resource.Layout.row_date_row, null);
        }

        view.FindViewById<TextView>(Resource.Id.carrierText).Text = risorsa.Carrier;
        // The view ids do not follow the data: dateLabel shows TrackingCode, and codeLabel below
        // shows the date.
        view.FindViewById<TextView>(Resource.Id.dateLabel).Text = risorsa.TrackingCode;

        // IsValorizzata decides whether DispatchDate counts as set; if it does, the short date is
        // shown, otherwise the text from key 28339.
        if (risorsa.DispatchDate.IsValorizzata())
        {
            view.FindViewById<TextView>(Resource.Id.codeLabel).Text = risorsa.DispatchDate.ToShortDateString();
        }
        else
        {
            view.FindViewById<TextView>(Resource.Id.codeLabel).Text = StringResources.Lookup(28339);
        }

        return view;
    }
}

/// <summary>
/// Same two-text binding as HeaderTextAdapter, with First and Second copied unchanged, but inflated
/// from the row_subtitle layout.
/// </summary>
class SubtitleAdapter : BaseAdapter<LabelPair>
{
    private List<LabelPair> risorse;
    private Activity _activity;

    public SubtitleAdapter(Activity activity, List<LabelPair> risorse)
    {
        _activity = activity;
        this.risorse = risorse;
    }

    public override long GetItemId(int position)
    {
        return position;
    }

    public override LabelPair this[int position]
    {
        get { return risorse[position]; }
    }

    public override int Count
    {
        get { return risorse.Count; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var risorsa = risorse[position];
        View view = convertView;

        if (view == null)
        {
            view = _activity.LayoutInflater.Inflate(Resource.Layout.row_subtitle, null);
        }

        view.FindViewById<TextView>(Resource.Id.firstText).Text = risorsa.First;
        view.FindViewById<TextView>(Resource.Id.secondText).Text = risorsa.Second;

        return view;
    }
}
