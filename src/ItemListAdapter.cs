using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

/// <summary>
/// Binds ItemRow records to rows, hiding each section whose value is empty or zero.
/// </summary>
class ItemListAdapter : BaseAdapter<ItemRow>
{
    #region Variabili

    List<ItemRow> items;
    Activity context;
    #endregion

    #region Costruttori

    /// <summary>
    /// The adapter keeps the caller's list and activity; the activity supplies the inflater for new
    /// rows.
    /// </summary>
    public ItemListAdapter(Activity context, List<ItemRow> items)
    {
        this.context = context;
        this.items = items;
    }
    #endregion

    #region Metodi


    /// <summary>
    /// Position doubles as the id, so an id points to whatever record now sits at that position.
    /// </summary>
    public override long GetItemId(int position)
    {
        return position;
    }

    public override ItemRow this[int position]
    {
        get { return items[position]; }
    }

    public override int Count
    {
        get { return items.Count; }
    }


    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        // A recycled view may come from another position, so nothing set below can be skipped.
        View view = convertView;

        ItemRow genericoAttivita = items[position];


        if (view == null)
            view = context.LayoutInflater.Inflate(2131492977, null);

        // Labels are looked up and then passed through Translate before being shown.
        view.FindViewById<TextView>(2131296596).Text = ViewHelper.Translate(StringResources.Lookup(27565));
        view.FindViewById<TextView>(2131296549).Text = ViewHelper.Translate(StringResources.Lookup(25799));
        view.FindViewById<TextView>(2131296545).Text = ViewHelper.Translate(StringResources.Lookup(25765));
        view.FindViewById<TextView>(2131296563).Text = ViewHelper.Translate(StringResources.Lookup(25719));
        view.FindViewById<TextView>(2131296597).Text = ViewHelper.Translate(StringResources.Lookup(25621));
        view.FindViewById<TextView>(2131296667).Text = ViewHelper.Translate(StringResources.Lookup(27601));
        view.FindViewById<TextView>(2131296665).Text = ViewHelper.Translate(StringResources.Lookup(27624));
        view.FindViewById<TextView>(2131296584).Text = ViewHelper.Translate(StringResources.Lookup(25655));
        view.FindViewById<TextView>(2131296573).Text = ViewHelper.Translate(StringResources.Lookup(25746));
        view.FindViewById<TextView>(2131296548).Text = ViewHelper.Translate(StringResources.Lookup(25605));

        view.FindViewById<TextView>(2131296622).Text = genericoAttivita.Title;
        view.FindViewById<TextView>(2131296603).Text = genericoAttivita.Code;
        view.FindViewById<TextView>(2131296599).Text = genericoAttivita.Description;
        view.FindViewById<TextView>(2131296610).Text = genericoAttivita.Status;
        view.FindViewById<TextView>(2131296623).Text = genericoAttivita.Operator;
        view.FindViewById<TextView>(2131296635).Text = genericoAttivita.Location;
        view.FindViewById<TextView>(2131296633).Text = genericoAttivita.Reference;
        view.FindViewById<TextView>(2131296619).Text = genericoAttivita.Category;
        // Quantity is always written, even when zero; the section is hidden further down in that
        // case.
        view.FindViewById<TextView>(2131296614).Text = genericoAttivita.Quantity.ToString();
        view.FindViewById<TextView>(2131296602).Text = genericoAttivita.Notes;

        // Both branches set an image so a recycled row never keeps the previous record's icon.
        if (genericoAttivita.IsCompleted)
        {
            view.FindViewById<ImageView>(2131296263).SetImageResource(2131230815);
        }
        else
        {
            view.FindViewById<ImageView>(2131296263).SetImageResource(2131230816);
        }

        // Description needs both the setting and a value; either one missing hides it.
        if (FeatureFlags.IsFirstRun && TextParser.HasValue(genericoAttivita.Description))
        {
            view.FindViewById<LinearLayout>(2131296503).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(2131296503).Visibility = ViewStates.Gone;
        }

        // Each optional section below has an explicit else so recycled rows lose sections the new
        // record does not fill.
        if (TextParser.HasValue(genericoAttivita.Status))
        {
            view.FindViewById<LinearLayout>(2131296512).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(2131296512).Visibility = ViewStates.Gone;
        }

        if (TextParser.HasValue(genericoAttivita.Operator))
        {
            view.FindViewById<LinearLayout>(2131296524).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(2131296524).Visibility = ViewStates.Gone;
        }

        if (TextParser.HasValue(genericoAttivita.Location))
        {
            view.FindViewById<LinearLayout>(2131296533).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(2131296533).Visibility = ViewStates.Gone;
        }

        if (TextParser.HasValue(genericoAttivita.Reference))
        {
            view.FindViewById<LinearLayout>(2131296531).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(2131296531).Visibility = ViewStates.Gone;
        }

        if (TextParser.HasValue(genericoAttivita.Category))
        {
            view.FindViewById<LinearLayout>(2131296520).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(2131296520).Visibility = ViewStates.Gone;
        }

        if (TextParser.HasValue(genericoAttivita.Notes))
        {
            view.FindViewById<LinearLayout>(2131296506).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(2131296506).Visibility = ViewStates.Gone;
        }

        // Zero counts as no quantity, so a real quantity of zero is hidden like a missing one.
        if (genericoAttivita.Quantity != 0)
        {
            view.FindViewById<LinearLayout>(2131296515).Visibility = ViewStates.Visible;
        }
        else
        {
            view.FindViewById<LinearLayout>(2131296515).Visibility = ViewStates.Gone;
        }


        return view;

    }
    #endregion
}
