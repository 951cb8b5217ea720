/*
 * Shows a single-choice list of tag codes collected from verified contacts in
 * FeatureFlags.ContactRecords and returns the chosen code through Callback. OnCreateView gathers
 * the distinct codes, then AddItem looks each one up again to build a FlagRecord row with an
 * upper-cased label and a group label from GetGroupLabel. A row click leaves only that row
 * IsSelected. Confirm checks that selection before popping the fragment and calling back with
 * false, while the secondary button pops and calls back with true without any check. OnCreate must
 * run before OnCreateView, because the cached MainActivity is handed to the adapter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

internal class ItemPickerFragment : Fragment
{
    /// <summary>
    /// Invoked with false from confirm and true from the secondary button, each time after
    /// FragmentNavigator.Pop has been called.
    /// </summary>
    public ResultCallback Callback;
    private MainActivity activity;
    private View rootView;
    private int step;
    private int count;
    private string title = "";
    private string subtitle = "";
    /// <summary>
    /// Compared with each collected code; the equal one starts selected.
    /// </summary>
    private string selectedCode = "";
    private ObservableCollection<FlagRecord> items = new ObservableCollection<FlagRecord>();

    public ItemPickerFragment(string name, string subtitle, int step, int count, string selectedCode)
    {
        this.selectedCode = selectedCode;
        this.step = step;
        this.count = count;
        this.subtitle = subtitle;
        // The title is the given name followed by two looked-up strings; only the second one
        // passes through ViewHelper.Translate.
        this.title = name + StringResources.Lookup(29228) + ViewHelper.Translate(StringResources.Lookup(29290));
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // The cast throws InvalidCastException if the host is not a MainActivity; the reference is
        // used by the adapter and the message dialog.
        activity = (MainActivity)Activity;
    }

    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        // With attachToRoot false, the returned view is not added to container here.
        rootView = inflater.Inflate(Resource.Layout.fragment_item_picker, container, false);

        Button backButton = rootView.FindViewById<Button>(Resource.Id.exitButton);
        Button confirmButton = rootView.FindViewById<Button>(Resource.Id.continueButton);
        Button secondaryButton = rootView.FindViewById<Button>(Resource.Id.nextButton);
        ListView listView = rootView.FindViewById<ListView>(Resource.Id.pageListView);

        backButton.Click += OnBackClick;
        confirmButton.Click += OnConfirmClick;
        secondaryButton.Click += OnSecondaryClick;
        listView.ItemClick += OnItemClick;

        // Only contacts with IsVerifiedContact contribute codes, each kept once in first-seen
        // order; tags A, B on one contact and B, C on another give A, B, C.
        List<string> codes = new List<string>();
        foreach (FeatureFlags.ContactRecord contact in FeatureFlags.ContactRecords)
        {
            if (contact.IsVerifiedContact)
            {
                foreach (FeatureFlags.TagRecord tag in contact.Tags)
                {
                    if (!codes.Contains(tag.Code))
                    {
                        codes.Add(tag.Code);
                    }
                }
            }
        }

        // Each code yields at most one row, preselected when it equals selectedCode.
        foreach (string code in codes)
        {
            if (code == selectedCode)
            {
                AddItem(code, true);
            }
            else
            {
                AddItem(code, false);
            }
        }

        // The adapter is given the items collection itself, so OnItemClick changes appear after
        // NotifyDataSetChanged.
        listView.Adapter = new ProductRowAdapter(activity, items);

        // On the first step the alternative action cannot be reached, so only confirm and back
        // remain.
        if (step == 1)
        {
            secondaryButton.Visibility = ViewStates.Gone;
        }

        rootView.FindViewById<TextView>(Resource.Id.pageTitleText).Text = title;
        rootView.FindViewById<TextView>(Resource.Id.headerText).Text = subtitle;
        // Passes the current step and total count to ButtonLayoutHelper.ShowNthImage.
        ButtonLayoutHelper.ShowNthImage(rootView, step, count);
        SetButtonTexts();

        return rootView;
    }

    private void OnBackClick(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
    }

    private void OnConfirmClick(object sender, EventArgs e)
    {
        // Takes the Key of the first selected row; with none selected, code stays empty.
        string code = "";
        foreach (FlagRecord item in items)
        {
            if (item.IsSelected)
            {
                code = item.Key;
                break;
            }
        }

        // Confirm is refused only when there are rows and the picked code fails TextParser.HasText. An
        // empty list goes straight through.
        if (items.Count != 0 && !TextParser.HasText(code))
        {
            activity.RunOnUiThread(ShowSelectionRequired);
            return;
        }

        // Pop is requested before the callback runs.
        FragmentNavigator.Pop();
        Callback.Invoke(false, code);
    }

    private void OnSecondaryClick(object sender, EventArgs e)
    {
        // No check here: code is empty when nothing is selected or the list is empty.
        string code = "";
        foreach (FlagRecord item in items)
        {
            if (item.IsSelected)
            {
                code = item.Key;
                break;
            }
        }

        FragmentNavigator.Pop();
        Callback.Invoke(true, code);
    }

    private void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
    {
        // An empty list has no row to index, so the click is ignored.
        if (items.Count == 0)
        {
            return;
        }

        FlagRecord clicked = items[e.Position];
        // Compares Keys, which are unique because codes were deduplicated and AddItem adds at most
        // one row per code; after the loop only the clicked row is selected.
        for (int index = 0; index < items.Count; index++)
        {
            FlagRecord item = items[index];
            if (items[index].Key == clicked.Key)
            {
                item.IsSelected = true;
            }
            else
            {
                item.IsSelected = false;
            }
            // Assigning through the indexer stores the changed row and raises the collection's
            // Replace notification.
            items[index] = item;
        }

        ((ProductRowAdapter)rootView.FindViewById<ListView>(Resource.Id.pageListView).Adapter).NotifyDataSetChanged();
    }

    /// <summary>
    /// Adds at most one row per code. Tags of the contact whose Email equals AppState.currentKey
    /// take priority. Otherwise the first contact whose Email passes the TextParser.HasText check is
    /// used. If neither has the code, no row is added, so the list can be shorter than the
    /// collected codes.
    /// </summary>
    private void AddItem(string code, bool selected)
    {
        // First pass looks only at contacts whose Email equals AppState.currentKey; the first tag
        // with the code builds the row and returns at once.
        foreach (FeatureFlags.ContactRecord contact in FeatureFlags.ContactRecords)
        {
            if (contact.Email == AppState.currentKey)
            {
                foreach (FeatureFlags.TagRecord tag in contact.Tags)
                {
                    if (tag.Code == code)
                    {
                        FlagRecord item = new FlagRecord();
                        item.Key = tag.Code;
                        // Code holds the upper-cased label for display, while Key keeps the raw
                        // tag code used for selection and the callback.
                        item.Code = tag.Label.ToUpper();
                        item.Group = GetGroupLabel(tag.Value);
                        item.IsSelected = selected;
                        items.Add(item);
                        return;
                    }
                }
            }
        }

        // Reached only when the first pass found no matching tag; it keeps to contacts for which
        // TextParser.HasText returns false on Email.
        foreach (FeatureFlags.ContactRecord contact in FeatureFlags.ContactRecords)
        {
            if (!TextParser.HasText(contact.Email))
            {
                foreach (FeatureFlags.TagRecord tag in contact.Tags)
                {
                    if (tag.Code == code)
                    {
                        FlagRecord item = new FlagRecord();
                        item.Key = tag.Code;
                        item.Code = tag.Label.ToUpper();
                        item.Group = GetGroupLabel(tag.Value);
                        item.IsSelected = selected;
                        items.Add(item);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Compares the tag value in order with five looked-up strings; the first equal one picks a
    /// translated, upper-cased label, and a value matching none yields an empty string.
    /// </summary>
    private string GetGroupLabel(string value)
    {
        if (value == StringResources.Lookup(29408))
        {
            return ViewHelper.Translate(StringResources.Lookup(29476)).ToUpper();
        }
        if (value == StringResources.Lookup(29468))
        {
            return ViewHelper.Translate(StringResources.Lookup(29488)).ToUpper();
        }
        if (value == StringResources.Lookup(29474))
        {
            return ViewHelper.Translate(StringResources.Lookup(29501)).ToUpper();
        }
        if (value == StringResources.Lookup(29472))
        {
            return ViewHelper.Translate(StringResources.Lookup(29519)).ToUpper();
        }
        if (value == StringResources.Lookup(29478))
        {
            return ViewHelper.Translate(StringResources.Lookup(29533)).ToUpper();
        }
        return "";
    }

    private void SetButtonTexts()
    {
        // Button captions are set on every view creation, after the layout is inflated.
        ViewHelper.SetText(rootView, Resource.Id.continueButton, StringResources.Lookup(29547));
        ViewHelper.SetText(rootView, Resource.Id.nextButton, StringResources.Lookup(29571));
    }

    /// <summary>
    /// Reached only from OnConfirmClick when rows exist but the picked code fails
    /// TextParser.HasText.
    /// </summary>
    private void ShowSelectionRequired()
    {
        Dialogs.ShowMessage(activity, ViewHelper.Translate(StringResources.Lookup(29613)));
    }

    /// <summary>
    /// secondaryAction is true only when the call comes from OnSecondaryClick.
    /// </summary>
    public delegate void ResultCallback(bool secondaryAction, string code);
}
