/*
 * Shows the items of AppState2.GetFirstRecord() one at a time, with a header and a list of
 * quantity rows for the item at index pos, and collects the amounts the user edits into a local
 * list. Previous and next step through the items with wrap-around, and each step rebuilds the
 * header and the rows. Tapping a row opens AmountEntryFragment with Update as its callback, so an
 * edited amount is stored and the rows are rebuilt. Confirm passes the collected list to
 * PageChanged and closes the screen, while exit closes it without passing anything on.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

class CatalogFragment : Fragment
{
    public delegate void PagesSelectedHandler(List<ChecklistFragment2.QuantityEntry> quantities);
    /// <summary>
    /// Called by confirmButton_Click with the full quantities list. It must be set before confirm
    /// is pressed.
    /// </summary>
    public PagesSelectedHandler PageChanged;
    private MainActivity mainActivity;
    private List<ProductRecord> rows = new List<ProductRecord>();
    /// <summary>
    /// Starts as a copy of the constructor's entries. Entries added or replaced here do not change
    /// the caller's list.
    /// </summary>
    private List<ChecklistFragment2.QuantityEntry> quantities = new List<ChecklistFragment2.QuantityEntry>();
    View view;
    /// <summary>
    /// Index into GetFirstRecord().Items of the item on screen. It starts at 0, so the first item
    /// is shown first.
    /// </summary>
    int pos;
    public CatalogFragment(List<ChecklistFragment2.QuantityEntry> entries)
    {
        foreach (ChecklistFragment2.QuantityEntry entry in entries)
        {
            this.quantities.Add(entry);
        }

    }
    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // Kept as the context for the list adapter in ListLoader.
        mainActivity = (MainActivity)Activity;
    }

    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        view = inflater.Inflate(Resource.Layout.fragment_catalog, container, false);
        Button exitButton = view.FindViewById<Button>(Resource.Id.exitButton);
        Button confirmButton = view.FindViewById<Button>(Resource.Id.confirmButton);
        ImageButton previousButton = view.FindViewById<ImageButton>(Resource.Id.btnPrevious);
        ImageButton nextButton = view.FindViewById<ImageButton>(Resource.Id.btnNext);
        ListView listView = view.FindViewById<ListView>(Resource.Id.catalogListView);

        exitButton.Click += exitButton_Click;
        confirmButton.Click += confirmButton_Click;
        previousButton.Click += previousButton_Click;
        nextButton.Click += nextButton_Click;
        listView.ItemClick += listView_ItemClick;

        SetLabels();

        // With a single item, previous and next would only wrap back to the same item, so the
        // navigation bar is hidden.
        if (AppState2.GetFirstRecord().Items.Count == 1)
            view.FindViewById<LinearLayout>(Resource.Id.navigationLayout).Visibility = ViewStates.Gone;

        // Must run after view is assigned, because ShowItem and ListLoader look up controls
        // through it.
        ShowItem();

        return view;
    }

    private void exitButton_Click(object sender, EventArgs e)
    {
        // Closes without calling PageChanged, so amounts entered on this screen are not passed
        // back.
        FragmentNavigator.Pop();
    }
    private void confirmButton_Click(object sender, EventArgs e)
    {
        PageChanged(quantities);
        FragmentNavigator.Pop();
    }
    private void previousButton_Click(object sender, EventArgs e)
    {
        // Wraps to the last item. For example, with 3 items, previous from 0 goes to 2.
        if (pos == 0)
        {
            pos = AppState2.GetFirstRecord().Items.Count - 1;
        }
        else
        {
            pos--;
        }
        ShowItem();
    }

    private void nextButton_Click(object sender, EventArgs e)
    {
        // Wraps to the first item. For example, with 3 items, next from 2 goes to 0.
        if (pos == AppState2.GetFirstRecord().Items.Count - 1)
        {
            pos = 0;
        }
        else
        {
            pos++;
        }
        ShowItem();
    }
    private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
    {
        if (rows.Count == 0)
            return;
        // Passes the tapped row's Active, Brand, Model, Color and AmountMeasured to the entry
        // screen. Update is registered as its callback.
        FragmentNavigator.Push(new AmountEntryFragment(rows[e.Position].Active, rows[e.Position].Brand, rows[e.Position].Model, rows[e.Position].Color, rows[e.Position].AmountMeasured) { Callback = Update });
    }


    /// <summary>
    /// Stores an amount keyed by the current item's Id, the number and the name. It reads pos when
    /// the callback runs, then rebuilds the rows so the new amount shows.
    /// </summary>
    private void Update(short number, string name, decimal amount)
    {
        bool found = false;
        for (int i = 0; i < quantities.Count; i++)
        {
            // An entry is matched on three keys: the current visit's id, the number and the name.
            // Entries for other visits stay untouched.
            if (quantities[i].Id != AppState2.GetFirstRecord().Items[pos].Id)
                continue;

            if (quantities[i].Number != number)
                continue;

            if (quantities[i].Name != name)
                continue;

            // The entry is read out, changed and written back at index i, so the list holds the
            // new amount.
            ChecklistFragment2.QuantityEntry entry = quantities[i];
            entry.Amount = amount;
            quantities[i] = entry;
            found = true;
            break;
        }
        // No matching entry, so the first quantity for this visit, number and name is appended.
        // Later edits then update it in place rather than adding a duplicate.
        if (found == false)
        {
            ChecklistFragment2.QuantityEntry entry = new ChecklistFragment2.QuantityEntry();
            entry.Id = AppState2.GetFirstRecord().Items[pos].Id;
            entry.Number = number;
            entry.Name = name;
            entry.Amount = amount;
            quantities.Add(entry);
        }
        AppState2.Item item = AppState2.GetFirstRecord().Items[pos];
        // Rebuilding here lets SetItemToList pick up the stored amount for the edited row.
        ListLoader(item);
    }
    private void ShowItem()
    {
        AppState2.Item item = AppState2.GetFirstRecord().Items[pos];
        TextView header = view.FindViewById<TextView>(Resource.Id.infoText);
        // Cleared first so that a repeated ShowItem call does not append to the previous item's
        // header.
        header.Text = "";

        header.Text = header.Text + ViewHelper.Translate(StringResources.Lookup(16410)) + StringResources.Lookup(18132) + item.Key + StringResources.Lookup(18425);
        header.Text = header.Text + ViewHelper.Translate(StringResources.Lookup(18123)) + StringResources.Lookup(18132) + item.Info2 + StringResources.Lookup(18425);
        // The third part has no trailing separator, unlike the first two.
        header.Text = header.Text + ViewHelper.Translate(StringResources.Lookup(18428)) + StringResources.Lookup(18132) + item.Info3;
        ListLoader(item);
    }

    private void ListLoader(AppState2.Item item)
    {
        // Rows from the previously shown item are dropped before the rebuild.
        rows.Clear();
        // Each line can yield up to five rows, one per filled label (Label1 to Label5), each with its
        // own description and amount. The line's Id, Code and Reference are shared by all of them.
        foreach (AppState2.Line al in item.Lines)
        {
            if (TextParser.HasText(al.Label1))
                SetItemToList(al.Id, al.Code, al.Reference, al.Label1, al.Description1, al.Amount1);

            if (TextParser.HasText(al.Label2))
                SetItemToList(al.Id, al.Code, al.Reference, al.Label2, al.Description2, al.Amount2);

            if (TextParser.HasText(al.Label3))
                SetItemToList(al.Id, al.Code, al.Reference, al.Label3, al.Description3, al.Amount3);

            if (TextParser.HasText(al.Label4))
                SetItemToList(al.Id, al.Code, al.Reference, al.Label4, al.Description4, al.Amount4);

            if (TextParser.HasText(al.Label5))
                SetItemToList(al.Id, al.Code, al.Reference, al.Label5, al.Description5, al.Amount5);
        }
        ListView listView = view.FindViewById<ListView>(Resource.Id.catalogListView);
        // A new adapter replaces the old one each time, so the list shows exactly the rebuilt
        // rows.
        listView.Adapter = new QuantityRowAdapter(mainActivity, rows);
    }

    /// <summary>
    /// Maps a line's fields onto a ProductRecord: Active holds the line Id, Category the code,
    /// Brand the upper-cased reference, Model the label and Color the upper-cased description.
    /// </summary>
    private void SetItemToList(short id, string code, string reference, string label, string description, decimal amount)
    {
        ProductRecord row = new ProductRecord();
        row.Active = id;
        row.Category = code;
        row.Brand = reference.ToUpper();
        row.Model = label;
        row.Color = description.ToUpper();
        row.AmountMeasured = amount;
        // The match uses the same three keys as Update, so an amount stored there is found here.
        foreach (ChecklistFragment2.QuantityEntry entry in quantities)
        {
            // A stored entry overrides the line's own amount, so quantities entered earlier
            // reappear when returning to a visit.
            if (entry.Name == label && entry.Number == id && entry.Id == AppState2.GetFirstRecord().Items[pos].Id)
            {
                row.AmountMeasured = entry.Amount;
                break;
            }
        }
        rows.Add(row);
    }

    private void SetLabels()
    {
        // Sets the static caption and the confirm button text from string resources.
        ViewHelper.SetText(view, Resource.Id.loginText4, StringResources.Lookup(16682));
        ViewHelper.SetText(view, Resource.Id.confirmButton, StringResources.Lookup(16700));
    }
}
