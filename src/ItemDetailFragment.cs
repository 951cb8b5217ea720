/*
 * Displays the items of the record returned by AppState2.GetFirstRecord one at a time, as a
 * two-column list built with DetailsBuilder and shown through DetailAdapter. currentIndex selects
 * the item, and the previous and next buttons move it with wrap-around before ShowItem rebuilds
 * the whole list. When the record has no items, ShowComponents lists only its components, and with
 * fewer than two items the navigation bar is hidden. Every call re-reads GetFirstRecord, so the
 * index stays meaningful only while the record's item list keeps the same length between clicks.
 */
using System;

using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;

[Obsolete]
internal class ItemDetailFragment : Fragment
{
    private MainActivity m_Contesto;
    private View rootView;
    /// <summary>
    /// Index into the record's Items. It starts at the first item and is changed only by the two
    /// navigation handlers.
    /// </summary>
    private int currentIndex = 0;

    [Obsolete]
    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        this.m_Contesto = (MainActivity)base.Activity;
    }

    [Obsolete]
    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    [Obsolete]
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        this.rootView = inflater.Inflate(Resource.Layout.fragment_item_detail, container, false);

        this.rootView.FindViewById<Button>(Resource.Id.exitButton).Click += new EventHandler(this.OnBackClick);
        this.rootView.FindViewById<ImageButton>(Resource.Id.btnPrevious).Click += new EventHandler(this.OnPreviousClick);
        this.rootView.FindViewById<ImageButton>(Resource.Id.btnNext).Click += new EventHandler(this.OnNextClick);

        this.ApplyLabels();

        // With zero or one item there is nothing to step through, so the navigation layout is
        // removed.
        if (AppState2.GetFirstRecord().Items.Count < 2)
        {
            this.rootView.FindViewById<LinearLayout>(Resource.Id.navigationLayout).Visibility = ViewStates.Gone;
        }

        // Exactly one of these two branches runs: item detail when there are items, the component
        // list otherwise.
        if (AppState2.GetFirstRecord().Items.Count > 0)
        {
            this.ShowItem();
        }

        if (AppState2.GetFirstRecord().Items.Count == 0)
        {
            this.ShowComponents();
        }

        return this.rootView;
    }

    private void OnBackClick(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
    }

    private void OnPreviousClick(object sender, EventArgs e)
    {
        // Wraps backwards. With 3 items, index 0 goes to 2 and index 2 goes to 1.
        if (this.currentIndex == 0)
        {
            this.currentIndex = AppState2.GetFirstRecord().Items.Count - 1;
        }
        else
        {
            this.currentIndex--;
        }

        this.ShowItem();
    }

    private void OnNextClick(object sender, EventArgs e)
    {
        // Wraps forwards. With 3 items, index 2 goes back to 0.
        if (this.currentIndex == AppState2.GetFirstRecord().Items.Count - 1)
        {
            this.currentIndex = 0;
        }
        else
        {
            this.currentIndex++;
        }

        this.ShowItem();
    }

    /// <summary>
    /// Rebuilds the header text and the whole detail list for Items[currentIndex]. The adapter is
    /// replaced rather than updated on each call.
    /// </summary>
    private void ShowItem()
    {
        AppState2.Record rlDettaglioMiele = AppState2.GetFirstRecord();
        AppState2.Item dettaglioMiele = rlDettaglioMiele.Items[this.currentIndex];

        TextView textInfoMiele = this.rootView.FindViewById<TextView>(Resource.Id.infoText);
        // The text is cleared first because the following lines append to it. Each line pairs a
        // translated label, a separator lookup and an item value.
        textInfoMiele.Text = "";
        textInfoMiele.Text += ViewHelper.Translate(StringResources.Lookup(9217)) + StringResources.Lookup(9258) + dettaglioMiele.Title + StringResources.Lookup(9257);
        textInfoMiele.Text += ViewHelper.Translate(StringResources.Lookup(9260)) + StringResources.Lookup(9258) + dettaglioMiele.AddressLine1 + StringResources.Lookup(9257);
        textInfoMiele.Text += ViewHelper.Translate(StringResources.Lookup(9307)) + StringResources.Lookup(9258) + dettaglioMiele.AddressLine2;

        DetailsBuilder dettaglioTable = new DetailsBuilder();

        // The first row is chosen from two tests. TypeCode matching lookup 9330 selects the label
        // text, and a present Key adds a separator and its name from AppState2.MapKeyName.
        if (TextParser.HasValue(dettaglioMiele.Key))
        {
            if (dettaglioMiele.TypeCode == StringResources.Lookup(9330))
            {
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(9368)), ViewHelper.Translate(StringResources.Lookup(9387)).ToUpper() + StringResources.Lookup(9322) + AppState2.MapKeyName(dettaglioMiele.Key), true);
            }
            else
            {
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(9368)), ViewHelper.Translate(StringResources.Lookup(9398)).ToUpper() + StringResources.Lookup(9322) + AppState2.MapKeyName(dettaglioMiele.Key), true);
            }
        }
        else
        {
            if (dettaglioMiele.TypeCode == StringResources.Lookup(9330))
            {
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(9368)), ViewHelper.Translate(StringResources.Lookup(9387)).ToUpper(), true);
            }
            else
            {
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(9368)), ViewHelper.Translate(StringResources.Lookup(9398)).ToUpper(), true);
            }
        }

        dettaglioTable.AddSeparator();

        // Components belong to the record, not to the item, so the same component rows appear on
        // every item page.
        foreach (AppState2.Component row2 in rlDettaglioMiele.Components)
        {
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(9434)), row2.Code, false);
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(9523)), row2.Name, false);
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(9539)), row2.Reference, false);
        }

        dettaglioTable.AddSeparator();

        // The title row is added to the table only when the record has a single item.
        if (AppState2.GetFirstRecord().Items.Count == 1)
        {
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(9217)), dettaglioMiele.Title, false);
        }

        // The serial row depends on FeatureFlags.IsFirstRun and on nothing about the item.
        if (FeatureFlags.IsFirstRun == true)
        {
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(9685)), dettaglioMiele.Serial, false);
        }

        dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(9749)), dettaglioMiele.Category, false);
        dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(9775)), dettaglioMiele.Info1, false);
        dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(9868)), dettaglioMiele.Info2, false);

        dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(15506)), dettaglioMiele.Info3, false);

        // The same TypeCode test as the header row selects which pair of labels describes
        // AddressLine1 and AddressLine2.
        if (dettaglioMiele.TypeCode == StringResources.Lookup(9330))
        {
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(15541)), dettaglioMiele.AddressLine1, false);
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(15604)), dettaglioMiele.AddressLine2, false);
        }
        else
        {
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(15697)), dettaglioMiele.AddressLine1, false);
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(15718)), dettaglioMiele.AddressLine2, false);
        }

        dettaglioTable.AddSeparator();
        // The Extra row appears only when Extra has text. A non-zero Number1 is appended to it
        // with its own label.
        if (TextParser.HasText(dettaglioMiele.Extra))
        {
            if (dettaglioMiele.Number1 == 0)
            {
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(15739)), dettaglioMiele.Extra, false);
            }
            else
            {
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(15739)), dettaglioMiele.Extra + StringResources.Lookup(9322) + ViewHelper.Translate(StringResources.Lookup(15755)) + StringResources.Lookup(9258) + dettaglioMiele.Number1.ToString(), false);
            }
        }

        // Adds one block of rows per line of the item. Number1 and Number2 are cast to int before
        // being shown.
        foreach (AppState2.Line lotto in dettaglioMiele.Lines)
        {
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(15764)), lotto.Code, false);
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(15869)), (int)lotto.Number1, false);
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(15308)), (int)lotto.Number2, false);
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(15320)), lotto.Value1, 2, false);
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(13323)), lotto.Value2, 2, false);

            // Each of the four amounts gets a row, all under the same label, only when non-zero.
            // The row shows the formatted amount followed by its matching label.
            if (lotto.Amount1 != 0)
            {
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(13371)), ViewHelper.FormatNumber(lotto.Amount1, StringResources.Lookup(12395)) + StringResources.Lookup(12414) + lotto.Label1, false);
            }

            if (lotto.Amount2 != 0)
            {
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(13371)), ViewHelper.FormatNumber(lotto.Amount2, StringResources.Lookup(12395)) + StringResources.Lookup(12414) + lotto.Label2, false);
            }

            if (lotto.Amount3 != 0)
            {
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(13371)), ViewHelper.FormatNumber(lotto.Amount3, StringResources.Lookup(12395)) + StringResources.Lookup(12414) + lotto.Label3, false);
            }

            if (lotto.Amount4 != 0)
            {
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(13371)), ViewHelper.FormatNumber(lotto.Amount4, StringResources.Lookup(12395)) + StringResources.Lookup(12414) + lotto.Label4, false);
            }

            // The row appears when either number is non-zero, but each part is added only when
            // positive. For example, Number3 = 4 and Number4 = 0 shows only the first part.
            if (lotto.Number3 != 0 || lotto.Number4 != 0)
            {
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(12412)), ((lotto.Number3 > 0) ? ViewHelper.Translate(StringResources.Lookup(12428)) + StringResources.Lookup(12414) + lotto.Number3.ToString() + StringResources.Lookup(12455) : "") + ((lotto.Number4 > 0) ? ViewHelper.Translate(StringResources.Lookup(12456)) + StringResources.Lookup(12414) + lotto.Number4.ToString() + StringResources.Lookup(12455) : ""), false);
            }
        }

        dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(12480)), dettaglioMiele.Comment, false);

        // The separator and the detail blocks are added only when there are details. An empty row
        // precedes each block.
        if (dettaglioMiele.Details.Count > 0)
        {
            dettaglioTable.AddSeparator();

            foreach (AppState2.Detail trasf in dettaglioMiele.Details)
            {
                dettaglioTable.AddEmptyRow();
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(12506)), trasf.Code, false);
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(12520)), trasf.AddressLine1, false);
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(12540)), trasf.AddressLine2, false);
                dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(12562)), trasf.Comment, false);

                // Description and Coordinate1 are shown only for details whose Coordinate1 is
                // non-zero.
                if (trasf.Coordinate1 != 0)
                {
                    dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(12658)), trasf.Description, true);
                    dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(12668)), trasf.Coordinate1, 2, true);
                }
            }
        }

        if (TextParser.HasValue(dettaglioMiele.StatusNote))
        {
            dettaglioTable.AddSeparator();
            dettaglioTable.AddRow(ViewHelper.Translate(StringResources.Lookup(9539)), dettaglioMiele.StatusNote, false);
        }

        // 150 and 140 are passed to DetailAdapter alongside the rows. ShowComponents passes the
        // same pair.
        this.rootView.FindViewById<ListView>(Resource.Id.detailListView).Adapter = new DetailAdapter(this.m_Contesto, dettaglioTable.Rows, 150, 140);
    }

    /// <summary>
    /// Fallback view for a record with no items. It shows a header row and then one block per
    /// component, each block closed by a separator.
    /// </summary>
    private void ShowComponents()
    {
        AppState2.Record dati = AppState2.GetFirstRecord();

        DetailsBuilder table = new DetailsBuilder();
        table.AddRow(ViewHelper.Translate(StringResources.Lookup(3539)), ViewHelper.Translate(StringResources.Lookup(3686)).ToUpper(), true);
        table.AddSeparator();

        foreach (AppState2.Component row in dati.Components)
        {
            table.AddRow(ViewHelper.Translate(StringResources.Lookup(3791)), row.Code, false);
            table.AddRow(ViewHelper.Translate(StringResources.Lookup(4050)), row.Name, false);
            table.AddRow(ViewHelper.Translate(StringResources.Lookup(1077)), row.Reference, false);
            table.AddSeparator();
        }

        this.rootView.FindViewById<ListView>(Resource.Id.detailListView).Adapter = new DetailAdapter(this.m_Contesto, table.Rows, 150, 140);
    }

    /// <summary>
    /// Sets the heading text from a resource id.
    /// </summary>
    private void ApplyLabels()
    {
        ViewHelper.SetText(this.rootView, Resource.Id.headingText, StringResources.Lookup(1117));
    }
}
