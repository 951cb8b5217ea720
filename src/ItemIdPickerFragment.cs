/*
 * Shows a single-choice list of the distinct Count values found in FeatureFlags.CountedRecords and
 * returns the chosen id through Callback. The constructor stores the preselected id, the step and
 * the count. OnCreate caches the hosting MainActivity, which OnCreateView passes to the row
 * adapter and the message handlers use later. A row click leaves only that row marked IsRequired.
 * The confirm and secondary buttons read that mark back, pop this fragment and invoke Callback
 * with a flag saying which button was used.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

internal class ItemIdPickerFragment : Fragment
{
    /// <summary>
    /// Invoked with false from confirm and true from the secondary button, in both cases after
    /// FragmentNavigator.Pop has been called.
    /// </summary>
    public IdResultCallback Callback;
    private MainActivity activity;
    private View rootView;
    /// <summary>
    /// Id whose row starts marked IsRequired; if no distinct Count equals it, no row starts marked.
    /// </summary>
    private int selectedId;
    /// <summary>
    /// Step 1 hides the secondary button; step and count are also passed to
    /// ButtonLayoutHelper.ShowNthImage.
    /// </summary>
    private int step;
    private int count;
    private string title = "";
    private string subtitle = "";
    private ObservableCollection<FieldSpec> items = new ObservableCollection<FieldSpec>();

    public ItemIdPickerFragment(string name, string subtitle, int step, int count, int selectedId)
    {
        this.selectedId = selectedId;
        this.step = step;
        this.count = count;
        this.subtitle = subtitle;
        // Only the second looked-up string goes through ViewHelper.Translate; the name and the
        // first lookup are joined unchanged.
        this.title = name + StringResources.Lookup(29609) + ViewHelper.Translate(StringResources.Lookup(29645));
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // The cast throws InvalidCastException if the host is not a MainActivity; the cached
        // reference feeds the adapter and RunOnUiThread calls.
        activity = (MainActivity)Activity;
    }

    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        // With attachToRoot false, the returned view is not added to container here.
        rootView = inflater.Inflate(Resource.Layout.fragment_item_id_picker, container, false);

        Button backButton = rootView.FindViewById<Button>(Resource.Id.exitButton);
        Button confirmButton = rootView.FindViewById<Button>(Resource.Id.continueButton);
        Button secondaryButton = rootView.FindViewById<Button>(Resource.Id.nextButton);
        ListView listView = rootView.FindViewById<ListView>(Resource.Id.pageListView);

        backButton.Click += OnBackClick;
        confirmButton.Click += OnConfirmClick;
        secondaryButton.Click += OnSecondaryClick;
        listView.ItemClick += OnItemClick;

        // Keeps each Count value once, in first-seen order, so Counts 4, 2, 4 give the ids 4, 2
        // and one row per value.
        List<int> ids = new List<int>();
        foreach (FeatureFlags.CountedRecord record in FeatureFlags.CountedRecords)
        {
            if (!ids.Contains(record.Count))
            {
                ids.Add(record.Count);
            }
        }

        foreach (int id in ids)
        {
            AddItem(id);
        }

        // The adapter is given the items collection itself, so OnItemClick changes appear after
        // NotifyDataSetChanged.
        listView.Adapter = new CategoryRowAdapter(activity, items);

        // On the first step the secondary button is removed from the layout, leaving back and
        // confirm.
        if (step == 1)
        {
            secondaryButton.Visibility = ViewStates.Gone;
        }

        rootView.FindViewById<TextView>(Resource.Id.pageTitleText).Text = title;
        rootView.FindViewById<TextView>(Resource.Id.headerText).Text = subtitle;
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
        // Takes the first row marked IsRequired; with none marked, id stays 0.
        int id = 0;
        foreach (FieldSpec item in items)
        {
            if (item.IsRequired)
            {
                id = item.Id;
                break;
            }
        }

        // With rows present but an id that fails IsValorizzato, the user is asked to pick and no
        // callback runs; with no rows, a separate no-items message is shown instead.
        if (items.Count != 0 && !SelneRex.Classi.Extensions_Int.IsValorizzato(id))
        {
            activity.RunOnUiThread(ShowSelectionRequired);
            return;
        }

        if (items.Count == 0 && !SelneRex.Classi.Extensions_Int.IsValorizzato(id))
        {
            activity.RunOnUiThread(ShowNoItems);
            return;
        }

        // Pop is requested before the callback runs, in both confirm and secondary paths.
        FragmentNavigator.Pop();
        Callback.Invoke(false, id);
    }

    private void OnSecondaryClick(object sender, EventArgs e)
    {
        // Unlike confirm, nothing is checked here: id is 0 when no row is marked or the list is
        // empty.
        int id = 0;
        foreach (FieldSpec item in items)
        {
            if (item.IsRequired)
            {
                id = item.Id;
                break;
            }
        }

        FragmentNavigator.Pop();
        Callback.Invoke(true, id);
    }

    private void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
    {
        // An empty list has no row to index, so the click is ignored.
        if (items.Count == 0)
        {
            return;
        }

        FieldSpec clicked = items[e.Position];
        // Marks only rows whose Id equals the clicked one; ids are distinct, so exactly one row
        // ends up marked. With Ids 3, 5, 7 and position 1, only the 5 row is IsRequired.
        for (int index = 0; index < items.Count; index++)
        {
            FieldSpec item = items[index];
            if (items[index].Id != clicked.Id)
            {
                item.IsRequired = false;
            }
            else
            {
                item.IsRequired = true;
            }
            // Assigning through the indexer stores the changed row and raises the collection's
            // Replace notification.
            items[index] = item;
        }

        ((CategoryRowAdapter)rootView.FindViewById<ListView>(Resource.Id.pageListView).Adapter).NotifyDataSetChanged();
    }

    /// <summary>
    /// Dialogs.GetCountedLabels fills the hint and label for the id through the ref arguments. Both start empty,
    /// so they stay empty if it sets nothing.
    /// </summary>
    private void AddItem(int id)
    {
        string hint = "";
        string label = "";
        Dialogs.GetCountedLabels(id, ref hint, ref label);

        FieldSpec item = new FieldSpec();
        item.Id = id;
        item.Hint = hint;
        item.Name = label;
        // Preselects the row matching the id given to the constructor.
        if (id == selectedId)
        {
            item.IsRequired = true;
        }
        else
        {
            item.IsRequired = false;
        }
        items.Add(item);
    }

    private void SetButtonTexts()
    {
        // Button captions are set on every view creation, after the layout is inflated.
        ViewHelper.SetText(rootView, Resource.Id.continueButton, StringResources.Lookup(19464));
        ViewHelper.SetText(rootView, Resource.Id.nextButton, StringResources.Lookup(19855));
    }

    private void ShowSelectionRequired()
    {
        Dialogs.ShowMessage(activity, ViewHelper.Translate(StringResources.Lookup(19922)));
    }

    private void ShowNoItems()
    {
        Dialogs.ShowMessage(activity, ViewHelper.Translate(StringResources.Lookup(19962)));
    }

    /// <summary>
    /// secondaryAction is true only when the call comes from OnSecondaryClick.
    /// </summary>
    public delegate void IdResultCallback(bool secondaryAction, int id);
}
