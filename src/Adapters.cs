/*
 * Binds several kinds of record lists to Android list views, with one BaseAdapter subclass per
 * record type. Each adapter holds the caller's list and the Activity whose LayoutInflater builds
 * the rows. The list view reads Count and then calls GetView for each visible position. Most
 * adapters reuse the convertView the list hands back and inflate a layout only when it is null,
 * but DetailCardAdapter and ImageItemAdapter inflate a fresh view every time. DetailAdapter,
 * MixedRowAdapter and SectionAdapter report several view types so that a recycled row is only
 * reused for a row with the same layout. Captions come from StringResources.Lookup by number, and
 * optional field rows are shown or hidden according to IsValorizzata.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using SelneRex;
using SelneRex.Classi;
using SelneRex.TableItems;
using Orientation = Android.Widget.Orientation;

/// <summary>
/// Shows detail rows with one of four layouts chosen by each row's RowType. The text column width
/// comes from the dp values passed to the constructor.
/// </summary>
class DetailAdapter : BaseAdapter<DetailRow>
{
    /// <summary>
    /// The caller's list itself is kept, not a copy, so rows the caller adds or removes appear once
    /// the list view is refreshed, and positions index straight into it.
    /// </summary>
    List<DetailRow> items;
    Activity context;
    /// <summary>
    /// Width in dp used for the detail text column on SDK level 9 and above, whatever its name
    /// says; see GetView.
    /// </summary>
    int TextHeigth;
    /// <summary>
    /// Width in dp used for the detail text column below SDK level 9.
    /// </summary>
    int TextWidth;

    /// <summary>
    /// View-type indexes returned by GetItemViewType; together they must cover 0 to ViewTypeCount -
    /// 1, here 0 to 3.
    /// </summary>
    public const int ViewTypeNormal = 0;
    public const int ViewTypeHighlighted = 1;
    public const int ViewTypeSeparator = 2;
    public const int ViewTypeEmpty = 3;

    /// <summary>
    /// Both sizes are stored as given and converted to pixels separately for each row in GetView.
    /// </summary>
    public DetailAdapter(Activity context, List<DetailRow> items, int textHeigth, int textWidth) : base()
    {
        this.context = context;
        this.items = items;
        this.TextHeigth = textHeigth;
        this.TextWidth = textWidth;
    }

    /// <summary>
    /// The id is the position itself, so it names a slot rather than a particular row and shifts
    /// when rows are inserted before it.
    /// </summary>
    public override long GetItemId(int position) { return position; }
    public override DetailRow this[int position] { get { return items[position]; } }
    public override int Count { get { return items.Count; } }

    /// <summary>
    /// Maps each row kind to a view-type index between 0 and ViewTypeCount - 1, so that recycled
    /// views are only handed to rows of the same kind. Any unlisted RowType falls back to the normal
    /// layout.
    /// </summary>
    public override int GetItemViewType(int position)
    {
        TipoRigaDettaglio tipo = items[position].RowType;
        switch (tipo)
        {
            case TipoRigaDettaglio.Normale:
                return ViewTypeNormal;
            case TipoRigaDettaglio.Separazione:
                return ViewTypeSeparator;
            case TipoRigaDettaglio.Evidenziata:
                return ViewTypeHighlighted;
            case TipoRigaDettaglio.Vuota:
                return ViewTypeEmpty;
            default:
                return ViewTypeNormal;
        }
    }

    /// <summary>
    /// Must match the number of distinct values GetItemViewType can return; with 4, the list view
    /// keeps a separate recycle pool for each index from 0 to 3.
    /// </summary>
    public override int ViewTypeCount { get { return 4; } }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        DetailRow item = items[position];
        View view = convertView;
        // The type chooses the layout to inflate. Because the list view only passes back a
        // convertView of the same type, a non-null view already has the right layout and is simply
        // refilled.
        int type = GetItemViewType(position);

        if (view == null)
        {
            switch (type)
            {
                case ViewTypeNormal:
                    view = context.LayoutInflater.Inflate(Resource.Layout.MyTaskRowNormal, null);
                    break;
                case ViewTypeHighlighted:
                    view = context.LayoutInflater.Inflate(Resource.Layout.MyTaskRowHighLighted, null);
                    break;
                case ViewTypeEmpty:
                    view = context.LayoutInflater.Inflate(Resource.Layout.MyTaskBlank, null);
                    break;
                case ViewTypeSeparator:
                    view = context.LayoutInflater.Inflate(Resource.Layout.MyTaskRowSeparator, null);
                    break;
                // If a new type index is added to GetItemViewType without a case here, view stays
                // null and the FindViewById calls below throw.
                default:
                    break;
            };
        }

        // All four kinds set the text column width, including blank and separator rows, so each of
        // the four layouts must contain a textViewDettaglio TextView. Example: on SDK 10, with 120
        // passed as textHeigth, the width becomes ButtonLayoutHelper.DpToPixels(120).
        switch (item.RowType)
        {
            case TipoRigaDettaglio.Vuota:
            case TipoRigaDettaglio.Normale:
            case TipoRigaDettaglio.Separazione:
            case TipoRigaDettaglio.Evidenziata:
                // Levels 9 and above take the width from TextHeigth, and older levels take it from
                // TextWidth. AppState.AndroidSDKNumber supplies the level compared here.
                if (AppState.AndroidSDKNumber >= 9)
                    view.FindViewById<TextView>(Resource.Id.textViewDettaglio).LayoutParameters.Width = ButtonLayoutHelper.DpToPixels(this.TextHeigth);
                else
                    view.FindViewById<TextView>(Resource.Id.textViewDettaglio).LayoutParameters.Width = ButtonLayoutHelper.DpToPixels(TextWidth);
                break;
            default:
                break;
        }

        // Only normal and highlighted rows carry text. Blank and separator views are recycled only
        // among their own type, so they never show description text left by another row.
        switch (item.RowType)
        {
            case TipoRigaDettaglio.Normale:
            case TipoRigaDettaglio.Evidenziata:
                view.FindViewById<TextView>(Resource.Id.textViewDettaglio).Text = item.Description;
                view.FindViewById<TextView>(Resource.Id.textViewValore2).Text = item.Remarks;
                // Lets the user select the remark text on normal and highlighted rows.
                view.FindViewById<TextView>(Resource.Id.textViewValore2).SetTextIsSelectable(true);
                break;
            default:
                break;

        }

        return view;
    }
}

class LabelAdapter : BaseAdapter<ContactInfo>
{
    List<ContactInfo> items;
    Activity context;
    public LabelAdapter(Activity context, List<ContactInfo> items) : base()
    {
        this.context = context;
        this.items = items;
    }
    public override long GetItemId(int position) { return position; }
    public override ContactInfo this[int position] { get { return items[position]; } }
    public override int Count { get { return items.Count; } }
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        ContactInfo item = items[position];
        View view = convertView;
        if (view == null) // no view to re-use, create new
            view = context.LayoutInflater.Inflate(Resource.Layout.cusLViewTextName, null);
        // Only Email is placed in the row; the other ContactInfo fields are not shown.
        view.FindViewById<TextView>(Resource.Id.textViewValore1).Text = item.Email;
        return view;
    }
}

class CaptionAdapter : BaseAdapter<LabelPair>
{
    List<LabelPair> items;
    Activity context;
    public CaptionAdapter(Activity context, List<LabelPair> items) : base()
    {
        this.context = context;
        this.items = items;
    }
    public override long GetItemId(int position) { return position; }
    public override LabelPair this[int position] { get { return items[position]; } }
    public override int Count { get { return items.Count; } }
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        LabelPair item = items[position];
        View view = convertView;
        if (view == null) // no view to re-use, create new
            view = context.LayoutInflater.Inflate(Resource.Layout.cusLViewTextNameAndDesc, null);
        // Only Second is shown, in the same textViewValore1 slot that the other single-field
        // adapters use.
        view.FindViewById<TextView>(Resource.Id.textViewValore1).Text = item.Second;
        return view;
    }
}

class TwoLineAdapter : BaseAdapter<TwoLineItem>
{
    List<TwoLineItem> items;
    Activity context;
    public TwoLineAdapter(Activity context, List<TwoLineItem> items) : base()
    {
        this.context = context;
        this.items = items;
    }
    public override long GetItemId(int position) { return position; }
    public override TwoLineItem this[int position] { get { return items[position]; } }
    public override int Count { get { return items.Count; } }
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        TwoLineItem item = items[position];
        View view = convertView;
        if (view == null) // no view to re-use, create new
            view = context.LayoutInflater.Inflate(Resource.Layout.cusLViewIconText, null);
        view.FindViewById<TextView>(Resource.Id.textViewValore1).Text = item.Text;
        // Text fills textViewValore1 and Detail fills textView1. Both are overwritten on every
        // call, so a recycled row shows only the current item.
        view.FindViewById<TextView>(Resource.Id.textView1).Text = item.Detail;
        return view;
    }
}

class IconTextAdapter : BaseAdapter<ItemInfo>
{
    List<ItemInfo> items;
    Activity context;
    public IconTextAdapter(Activity context, List<ItemInfo> items) : base()
    {
        this.context = context;
        this.items = items;
    }
    public override long GetItemId(int position) { return position; }
    public override ItemInfo this[int position] { get { return items[position]; } }
    public override int Count { get { return items.Count; } }
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        ItemInfo item = items[position];
        View view = convertView;
        if (view == null) // no view to re-use, create new
            view = context.LayoutInflater.Inflate(Resource.Layout.lviewItemInfo, null);
        // The icon is img_ko only when Reference equals the text returned for key 27759, using
        // C#'s ordinal, case-sensitive string equality. Any other value, including null, gets
        // img_ok. One of the two is set on every call, so a recycled icon is always replaced.
        if (item.Reference == StringResources.Lookup(27759))
            view.FindViewById<ImageView>(Resource.Id.imageView3).SetImageResource(Resource.Drawable.img_ko);
        else
            view.FindViewById<ImageView>(Resource.Id.imageView3).SetImageResource(Resource.Drawable.img_ok);
        // ArticoloValido, not Reference, is the text shown next to the icon.
        view.FindViewById<TextView>(Resource.Id.textViewValore1).Text = item.ArticoloValido;
        view.FindViewById<TextView>(Resource.Id.textViewNote).Text = item.Notes;
        return view;
    }
}

class RecordAdapter : BaseAdapter<ScheduleRecord>
{
    /// <summary>
    /// Held by reference. This class subscribes to none of the collection's change events, so the
    /// list view still redraws only when it is refreshed, for example through NotifyDataSetChanged.
    /// </summary>
    ObservableCollection<ScheduleRecord> items;
    Activity context;
    public RecordAdapter(Activity context, ObservableCollection<ScheduleRecord> items) : base()
    {
        this.context = context;
        this.items = items;
    }
    public override long GetItemId(int position) { return position; }
    public override ScheduleRecord this[int position] { get { return items[position]; } }
    public override int Count { get { return items.Count; } }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        ScheduleRecord item = items[position];
        View view = convertView;
        if (view == null) // no view to re-use, create new
            view = context.LayoutInflater.Inflate(Resource.Layout.cusLViewFields, null);
        // The five captions are looked up by number and written on every call, recycled views
        // included.
        view.SetViewText(Resource.Id.textViewLabel1, StringResources.Lookup(27757));
        view.SetViewText(Resource.Id.textViewLabel2, StringResources.Lookup(27827));
        view.SetViewText(Resource.Id.textViewLabel3, StringResources.Lookup(27804));
        view.SetViewText(Resource.Id.textViewLabel4, StringResources.Lookup(27858));
        view.SetViewText(Resource.Id.textViewLabel5, StringResources.Lookup(27787));
        view.FindViewById<TextView>(Resource.Id.textViewField1).Text = item.Code;
        view.FindViewById<TextView>(Resource.Id.textViewField2).Text = item.Label;
        view.FindViewById<TextView>(Resource.Id.textViewField3).Text = item.Region;
        view.FindViewById<TextView>(Resource.Id.textViewField4).Text = item.Owner;
        // UltimaVendita is shown through ToShortDateTimeString, and its row linDataora is hidden
        // further down when IsValorizzata is false for it.
        view.FindViewById<TextView>(Resource.Id.textViewField5).Text = item.UltimaVendita.ToShortDateTimeString();

        // The owner row appears only when FeatureFlags.IsFirstRun is true and Owner is non-empty;
        // when the flag is false, the row is hidden whatever Owner holds, and IsNotEmpty is not
        // called.
        if (FeatureFlags.IsFirstRun)
            view.SetViewVisibility(Resource.Id.linField4, item.Owner.IsNotEmpty());
        else
            view.SetViewVisibility(Resource.Id.linField4, false);
        // Visibility is decided again for each row because a recycled view still carries the
        // sections of the row it last showed.
        view.SetViewVisibility(Resource.Id.linDataora, item.UltimaVendita.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linField3, item.Region.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linField2, item.Label.IsValorizzata());

        // Inactive records get the grey image and active ones get the qrmini image, set on every
        // call so a recycled image is replaced.
        if (!item.Attivo)
            view.FindViewById<ImageView>(Resource.Id.imageView1).SetImageResource(Resource.Drawable.qrcodegrey);
        else
            view.FindViewById<ImageView>(Resource.Id.imageView1).SetImageResource(Resource.Drawable.qrmini);

        // Gives the image a black background on every row.
        view.FindViewById<ImageView>(Resource.Id.imageView1).SetBackgroundColor(Android.Graphics.Color.ParseColor("#000000"));
        return view;
    }
}

class DetailCardAdapter : BaseAdapter<BatchRecord>
{
    List<BatchRecord> items;
    Activity context;

    public const int ViewTypeNormal = 0;
    public const int ViewTypeHighlighted = 1;
    public const int ViewTypeSeparator = 2;

    public DetailCardAdapter(Activity context, List<BatchRecord> items) : base()
    {
        this.context = context;
        this.items = items;
    }
    public override long GetItemId(int position) { return position; }
    public override BatchRecord this[int position] { get { return items[position]; } }
    public override int Count { get { return items.Count; } }
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        BatchRecord item = items[position];
        // convertView is ignored and a new layout is inflated for each position, so nothing
        // carries over between rows, but every row that scrolls in pays for an inflation.
        View view = context.LayoutInflater.Inflate(Resource.Layout.lviewFieldsSetupTestata, null);
        view.SetViewText(Resource.Id.textViewHeader, StringResources.Lookup(27772));
        view.SetViewText(Resource.Id.textViewCaption1, StringResources.Lookup(24776));
        view.SetViewText(Resource.Id.textViewCaption2, StringResources.Lookup(24788));
        view.SetViewText(Resource.Id.textViewCaption3, StringResources.Lookup(24815));
        view.SetViewText(Resource.Id.textViewCaption4, StringResources.Lookup(24838));
        view.SetViewText(Resource.Id.textViewCaption5, StringResources.Lookup(24899));
        view.SetViewText(Resource.Id.textViewCaption6, StringResources.Lookup(24979));
        // Isbn and Language are always visible; the five fields after them are hidden below when
        // IsValorizzata reports no value.
        view.FindViewById<TextView>(Resource.Id.textViewValue1).Text = item.Isbn;
        view.FindViewById<TextView>(Resource.Id.textViewValue2).Text = item.Language;
        view.FindViewById<TextView>(Resource.Id.textViewValue3).Text = item.Genre;
        view.FindViewById<TextView>(Resource.Id.textViewValue4).Text = item.Format;
        view.FindViewById<TextView>(Resource.Id.textViewValue5).Text = item.Edition;
        view.FindViewById<TextView>(Resource.Id.textViewValue6).Text = item.Summary;
        view.FindViewById<TextView>(Resource.Id.textViewValue7).Text = item.Keywords;

        view.SetViewVisibility(Resource.Id.linValue3, item.Genre.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linValue4, item.Format.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linValue5, item.Edition.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linValue6, item.Summary.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linValue7, item.Keywords.IsValorizzata());
        return view;
    }
}

class ImageItemAdapter : BaseAdapter<ItemRecord>
{
    List<ItemRecord> items;
    Activity context;
    public ImageItemAdapter(Activity context, List<ItemRecord> items) : base()
    {
        this.context = context;
        this.items = items;
    }
    public override long GetItemId(int position) { return position; }
    public override ItemRecord this[int position] { get { return items[position]; } }
    public override int Count { get { return items.Count; } }
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        ItemRecord item = items[position];
        // A new view is inflated for each call here too. ImageResource is a drawable resource id
        // passed straight to SetImageResource.
        View view = context.LayoutInflater.Inflate(Resource.Layout.lviewPacking, null);
        view.FindViewById<TextView>(Resource.Id.textViewTipologia).Text = item.Category;
        view.FindViewById<ImageView>(Resource.Id.imageView2).SetImageResource(item.ImageResource);
        return view;
    }
}

class MixedRowAdapter : BaseAdapter<ContactRecord>
{
    List<ContactRecord> items;
    Activity context;

    public const int ViewTypeNormal = 0;
    public const int ViewTypeHighlighted = 1;
    public const int ViewTypeSeparator = 2;

    public MixedRowAdapter(Activity context, List<ContactRecord> items) : base()
    {
        this.context = context;
        this.items = items;
    }
    public override long GetItemId(int position) { return position; }
    public override ContactRecord this[int position] { get { return items[position]; } }
    public override int Count { get { return items.Count; } }

    #region Righe Hidden
    /// <summary>
    /// Premium mode is checked first, so a Premium row uses the normal layout even when its Street
    /// matches key 28109. Example: Premium gives 0; a non-Premium row whose Street equals the
    /// lookup for 28109 gives 2 (the Hidden layout); any other row gives 1 (the Enabled layout).
    /// </summary>
    public override int GetItemViewType(int position)
    {
        if (items[position].Mode == ContactRecord.ServiceMode.Premium)
            return ViewTypeNormal;
        if (items[position].Street == StringResources.Lookup(28109))
            return ViewTypeSeparator;
        return ViewTypeHighlighted;
    }

    /// <summary>
    /// Three types, matching the indexes 0 to 2 that GetItemViewType returns.
    /// </summary>
    public override int ViewTypeCount { get { return 3; } }
    #endregion

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        ContactRecord item = items[position];
        View view = convertView;
        int type = GetItemViewType(position);

        // The three checks cover every value GetItemViewType returns, so view is set after this
        // block whenever it started as null.
        if (view == null)
        {
            if (type == ViewTypeNormal)
                view = context.LayoutInflater.Inflate(Resource.Layout.lviewFieldsSetup, null);

            if (type == ViewTypeHighlighted)
                view = context.LayoutInflater.Inflate(Resource.Layout.lviewFieldsSetupEnabled, null);

            if (type == ViewTypeSeparator)
                view = context.LayoutInflater.Inflate(Resource.Layout.lviewFieldsSetupHidden, null);
        }

        // The header and six captions are refilled on every call because a recycled view may have
        // been built for another row of the same type.
        view.SetViewText(Resource.Id.textViewHeader, StringResources.Lookup(27836));
        view.SetViewText(Resource.Id.textViewCaption1, StringResources.Lookup(27896));
        view.SetViewText(Resource.Id.textViewCaption2, StringResources.Lookup(27982));
        view.SetViewText(Resource.Id.textViewCaption3, StringResources.Lookup(27959));
        view.SetViewText(Resource.Id.textViewCaption4, StringResources.Lookup(27930));
        view.SetViewText(Resource.Id.textViewCaption5, StringResources.Lookup(27890));
        view.SetViewText(Resource.Id.textViewCaption6, StringResources.Lookup(27908));
        view.FindViewById<TextView>(Resource.Id.textViewValue1).Text = item.PostalCode;
        view.FindViewById<TextView>(Resource.Id.textViewValue2).Text = item.Country;
        view.FindViewById<TextView>(Resource.Id.textViewValue3).Text = item.Phone;
        view.FindViewById<TextView>(Resource.Id.textViewValue4).Text = item.Email;
        view.FindViewById<TextView>(Resource.Id.textViewValue5).Text = item.Notes;
        view.FindViewById<TextView>(Resource.Id.textViewValue6).Text = item.Tag;
        view.FindViewById<TextView>(Resource.Id.textViewValue7).Text = item.Reference;

        // PostalCode and Country are always visible; the other five rows follow IsValorizzata for
        // their own values.
        view.SetViewVisibility(Resource.Id.linValue3, item.Phone.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linValue4, item.Email.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linValue5, item.Notes.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linValue6, item.Tag.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linValue7, item.Reference.IsValorizzata());
        return view;
    }
}

class SectionAdapter : BaseAdapter<ProductRecord2>
{
    List<ProductRecord2> items;
    Activity context;

    public const int ViewTypeNormal = 0;
    public const int ViewTypeHighlighted = 1;
    public const int ViewTypeSeparator = 2;

    public SectionAdapter(Activity context, List<ProductRecord2> items) : base()
    {
        this.context = context;
        this.items = items;
    }
    public override long GetItemId(int position) { return position; }
    public override ProductRecord2 this[int position] { get { return items[position]; } }
    public override int Count { get { return items.Count; } }

    /// <summary>
    /// Same order as MixedRowAdapter: Enabled availability always gives the normal layout.
    /// Otherwise, a Height equal to the lookup for 26848 gives the separator (Hidden) layout, and
    /// anything else gives the highlighted (Enabled) layout.
    /// </summary>
    public override int GetItemViewType(int position)
    {
        if (items[position].Availability == ProductRecord2.AvailabilityMode.Enabled)
            return ViewTypeNormal;
        if (items[position].Height == StringResources.Lookup(26848))
            return ViewTypeSeparator;
        return ViewTypeHighlighted;
    }

    /// <summary>
    /// Must equal the number of indexes GetItemViewType can return, here 0 to 2.
    /// </summary>
    public override int ViewTypeCount { get { return 3; } }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        ProductRecord2 item = items[position];
        View view = convertView;
        int type = GetItemViewType(position);

        // Each type index inflates its own layout variant, so recycled views stay matched to their
        // type.
        if (view == null)
        {
            if (type == ViewTypeNormal)
                view = context.LayoutInflater.Inflate(Resource.Layout.lviewFieldsArticolo, null);

            if (type == ViewTypeHighlighted)
                view = context.LayoutInflater.Inflate(Resource.Layout.lviewFieldsArticoloEnabled, null);

            if (type == ViewTypeSeparator)
                view = context.LayoutInflater.Inflate(Resource.Layout.lviewFieldsArticoloHidden, null);
        }

        // The header and eight captions are rewritten on every call, keyed by number.
        view.SetViewText(Resource.Id.textViewHeader, StringResources.Lookup(28001));
        view.SetViewText(Resource.Id.textViewCaption1, StringResources.Lookup(28012));
        view.SetViewText(Resource.Id.textViewCaption2, StringResources.Lookup(28024));
        view.SetViewText(Resource.Id.textViewCaption3, StringResources.Lookup(28192));
        view.SetViewText(Resource.Id.textViewCaption4, StringResources.Lookup(28257));
        view.SetViewText(Resource.Id.textViewCaption5, StringResources.Lookup(28156));
        view.SetViewText(Resource.Id.textViewCaption6, StringResources.Lookup(28178));
        view.SetViewText(Resource.Id.textViewCaption7, StringResources.Lookup(28070));
        view.SetViewText(Resource.Id.textViewCaption8, StringResources.Lookup(28098));
        view.FindViewById<TextView>(Resource.Id.textViewValue1).Text = item.Code;
        view.FindViewById<TextView>(Resource.Id.textViewValue2).Text = item.Shelf;
        view.FindViewById<TextView>(Resource.Id.textViewValue3).Text = item.Aisle;
        view.FindViewById<TextView>(Resource.Id.textViewValue4).Text = item.Zone;
        view.FindViewById<TextView>(Resource.Id.textViewValue5).Text = item.Note;
        view.FindViewById<TextView>(Resource.Id.textViewValue6).Text = item.Remark;
        view.FindViewById<TextView>(Resource.Id.textViewValue7).Text = item.Tag;
        // Material and Finish are turned into text with ToString. Their rows, linQta and
        // linImporti, are shown according to IsValorizzata on the same values.
        view.FindViewById<TextView>(Resource.Id.textViewQta).Text = item.Material.ToString();
        view.FindViewById<TextView>(Resource.Id.textViewImporti).Text = item.Finish.ToString();

        // Code and Shelf are always visible; the seven rows toggled here depend only on the
        // current item, so no state leaks from a recycled view.
        view.SetViewVisibility(Resource.Id.linValue3, item.Aisle.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linValue4, item.Zone.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linValue5, item.Note.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linValue6, item.Remark.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linValue7, item.Tag.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linQta, item.Material.IsValorizzata());
        view.SetViewVisibility(Resource.Id.linImporti, item.Finish.IsValorizzata());
        return view;
    }
}

class PairAdapter : BaseAdapter<SettingEntry>
{
    List<SettingEntry> items;
    Activity context;
    public PairAdapter(Activity context, List<SettingEntry> items) : base()
    {
        this.context = context;
        this.items = items;
    }
    public override long GetItemId(int position) { return position; }
    public override SettingEntry this[int position] { get { return items[position]; } }
    public override int Count { get { return items.Count; } }
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        SettingEntry item = items[position];
        View view = convertView;
        // A layout is inflated only when the list view has no view to recycle.
        if (view == null)
        {
            view = context.LayoutInflater.Inflate(Resource.Layout.lviewSetting, null);
        }
        // Key fills textViewChiave and Value fills textViewValore. Both are overwritten on every
        // call, so reused rows never keep an earlier entry.
        view.FindViewById<TextView>(Resource.Id.textViewChiave).Text = item.Key;
        view.FindViewById<TextView>(Resource.Id.textViewValore).Text = item.Value;
        return view;
    }
}
