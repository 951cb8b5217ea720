/*
 * Binds ItemRow records to rows of the row_item_list layout for an Android list view, following
 * the same Count and GetView flow as the other adapters in this document. Each GetView call reuses
 * or inflates a row, then writes ten captions that are passed through ViewHelper.Translate after
 * lookup. It copies ten record fields into text views, picks one of two icons from IsCompleted,
 * and shows each optional row only when its field has a value. Visibility is set directly on the
 * LinearLayout rows rather than through Dialogs.SetVisible.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

class ItemListAdapter : BaseAdapter<ItemRow>
{
    #region Variabili

    /// <summary>
    /// This is the caller's list held by reference. Count and the indexer read it live, so changes
    /// made by its owner appear the next time the list view asks.
    /// </summary>
    List<ItemRow> items;
    /// <summary>
    /// Provides the LayoutInflater used to create a row when none is recycled.
    /// </summary>
    Activity context;
    #endregion

    #region Costruttori

    public ItemListAdapter(Activity context, List<ItemRow> items)
    {
        this.context = context;
        this.items = items;
    }
    #endregion

    #region Metodi


    /// <summary>
    /// Returns the position itself, so ids are not stable across changes to the list.
    /// </summary>
    public override long GetItemId(int position)
    {
        return position;
    }

    /// <summary>
    /// Positions outside 0 to Count - 1 throw the List indexer's exception.
    /// </summary>
    public override ItemRow this[int position]
    {
        get { return items[position]; }
    }

    public override int Count
    {
        get { return items.Count; }
    }


    /// <summary>
    /// A recycled convertView may still show another record, so every text, the icon and every row
    /// visibility are reassigned here. Leaving any of them out would carry stale content into the
    /// reused row.
    /// </summary>
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        View view = convertView;

        ItemRow genericoAttivita = items[position];


        // With no row to reuse, a new one is inflated from row_item_list.
        if (view == null)
            view = context.LayoutInflater.Inflate(Resource.Layout.row_item_list, null);

        // Each caption is a StringResources.Lookup result passed through ViewHelper.Translate
        // before it is displayed.
        view.FindViewById<TextView>(Resource.Id.label19).Text = ViewHelper.Translate(StringResources.Lookup(27565));
        view.FindViewById<TextView>(Resource.Id.label1).Text = ViewHelper.Translate(StringResources.Lookup(25799));
        view.FindViewById<TextView>(Resource.Id.label24).Text = ViewHelper.Translate(StringResources.Lookup(25765));
        view.FindViewById<TextView>(Resource.Id.label25).Text = ViewHelper.Translate(StringResources.Lookup(25719));
        view.FindViewById<TextView>(Resource.Id.label26).Text = ViewHelper.Translate(StringResources.Lookup(25621));
        view.FindViewById<TextView>(Resource.Id.label27).Text = ViewHelper.Translate(StringResources.Lookup(27601));
        view.FindViewById<TextView>(Resource.Id.label28).Text = ViewHelper.Translate(StringResources.Lookup(27624));
        view.FindViewById<TextView>(Resource.Id.label13).Text = ViewHelper.Translate(StringResources.Lookup(25655));
        view.FindViewById<TextView>(Resource.Id.label29).Text = ViewHelper.Translate(StringResources.Lookup(25746));
        view.FindViewById<TextView>(Resource.Id.label30).Text = ViewHelper.Translate(StringResources.Lookup(25605));

        view.FindViewById<TextView>(Resource.Id.documentText).Text = genericoAttivita.Title;
        view.FindViewById<TextView>(Resource.Id.codeText).Text = genericoAttivita.Code;
        view.FindViewById<TextView>(Resource.Id.descriptionText).Text = genericoAttivita.Description;
        view.FindViewById<TextView>(Resource.Id.statusText).Text = genericoAttivita.Status;
        view.FindViewById<TextView>(Resource.Id.operatorText2).Text = genericoAttivita.Operator;
        view.FindViewById<TextView>(Resource.Id.locationText).Text = genericoAttivita.Location;
        view.FindViewById<TextView>(Resource.Id.referenceText2).Text = genericoAttivita.Reference;
        // Category is written into the view named phoneText, and its visibility is controlled by
        // phoneRow further down.
        view.FindViewById<TextView>(Resource.Id.phoneText).Text = genericoAttivita.Category;
        // Quantity is converted with ToString, so 0 would display as "0", but the row holding it
        // is hidden when the value is 0.
        view.FindViewById<TextView>(Resource.Id.quantityText2).Text = genericoAttivita.Quantity.ToString();
        view.FindViewById<TextView>(Resource.Id.notesText).Text = genericoAttivita.Notes;

        // The icon is chosen by IsCompleted from two raw image resource ids. Both branches set it,
        // so a recycled row never keeps the previous record's icon.
        if (genericoAttivita.IsCompleted)
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(2131230815);
        }
        else
        {
            view.FindViewById<ImageView>(Resource.Id.rowIcon).SetImageResource(2131230816);
        }

        // The description row needs both FeatureFlags.IsFirstRun and a value in Description. Each
        // of the other text rows below depends only on TextParser.HasValue of its own field.
        if (FeatureFlags.IsFirstRun && TextParser.HasValue(genericoAttivita.Description))
        {
            view.FindViewById<LinearLayout>(Resource.Id.label31).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(Resource.Id.label31).Visibility = ViewStates.Gone;
        }

        // Each if/else below sets either Visible or Gone for one row. Gone removes the row from
        // the layout instead of leaving an empty gap.
        if (TextParser.HasValue(genericoAttivita.Status))
        {
            view.FindViewById<LinearLayout>(Resource.Id.label32).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(Resource.Id.label32).Visibility = ViewStates.Gone;
        }

        if (TextParser.HasValue(genericoAttivita.Operator))
        {
            view.FindViewById<LinearLayout>(Resource.Id.label33).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(Resource.Id.label33).Visibility = ViewStates.Gone;
        }

        if (TextParser.HasValue(genericoAttivita.Location))
        {
            view.FindViewById<LinearLayout>(Resource.Id.label34).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(Resource.Id.label34).Visibility = ViewStates.Gone;
        }

        if (TextParser.HasValue(genericoAttivita.Reference))
        {
            view.FindViewById<LinearLayout>(Resource.Id.label35).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(Resource.Id.label35).Visibility = ViewStates.Gone;
        }

        if (TextParser.HasValue(genericoAttivita.Category))
        {
            view.FindViewById<LinearLayout>(Resource.Id.phoneRow).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(Resource.Id.phoneRow).Visibility = ViewStates.Gone;
        }

        if (TextParser.HasValue(genericoAttivita.Notes))
        {
            view.FindViewById<LinearLayout>(Resource.Id.label36).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(Resource.Id.label36).Visibility = ViewStates.Gone;
        }

        // Any nonzero Quantity, negative values included, shows this row. Only exactly 0 hides it.
        if (genericoAttivita.Quantity != 0)
        {
            view.FindViewById<LinearLayout>(Resource.Id.label37).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(Resource.Id.label37).Visibility = ViewStates.Gone;
        }


        return view;

    }
    #endregion
}
