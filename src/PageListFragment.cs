/*
 * Shows a list of customer records and turns a tapped record into the current job before moving to
 * ExtrasFragment. OnCreate starts LoadRecords on a thread-pool thread. If loading fails, an error
 * dialog is posted to the UI thread. If it succeeds, PageLoader.BindAdapter is posted to bind the
 * provider's records to the list view, and the same list is stored in records. A tap copies the
 * chosen snapshot into AppState, submits a report, runs a session sync when FeatureFlags.IsGrouped
 * is set, and only then navigates on.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

[global::System.ObsoleteAttribute]
internal class PageListFragment : global::Android.App.Fragment
{
    public PageListFragment()
    {
    }

    [global::System.ObsoleteAttribute]
    public override void OnCreate(global::Android.OS.Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // The explicit cast throws if the hosting activity is not a MainActivity. The cached
        // reference is used later for UI-thread posts and dialogs from background work.
        this.mainActivity = (MainActivity)this.Activity;
        // Loading runs off the UI thread, so results reach the views only through the
        // RunOnUiThread calls in LoadRecords.
        ThreadPool.QueueUserWorkItem(new WaitCallback(this.LoadInBackground));
    }

    [global::System.ObsoleteAttribute]
    public override void OnActivityCreated(global::Android.OS.Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    [global::System.ObsoleteAttribute]
    public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
    {
        // attachToRoot is false because the framework adds the returned view to container itself.
        this.rootView = inflater.Inflate(Resource.Layout.app_bar_ws_itip, container, false);
        ListView listView = this.rootView.FindViewById<ListView>(Resource.Id.ws_itip_listView);
        this.rootView.FindViewById<Button>(Resource.Id.ws_iti_selRoute_cancel_btn).Click += this.OnCancelClick;
        listView.ItemClick += this.OnItemClick;
        this.SetTitle();
        return this.rootView;
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
    }

    private void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
    {
        // records starts as an empty list, so a tap before loading finishes, or after an empty
        // load, returns here instead of indexing out of range.
        if (this.records.Count == 0)
        {
            return;
        }

        // e.Position indexes records directly, which works because the adapter was built from the
        // same Provider.Records list in the same order.
        CustomerSnapshot snapshot = this.records[e.Position];
        // The previous selection is cleared first, then every picked field is overwritten. The ID
        // and customer name are also written into their numbered duplicate slots.
        AppState.ClearPickedJob();
        AppState2.PickedRecords.Clear();
        AppState.PickedJobId = snapshot.ID;
        AppState.PickedJobId2 = snapshot.ID;
        AppState.PickedCustomer = snapshot.CUSTNAME;
        AppState.PickedReference = snapshot.REFNO;
        AppState.PickedRemarks = snapshot.REMARKS;
        AppState.PickedAreaAddress = snapshot.AREAADDRESS;
        AppState.PickedSecondAddress = snapshot.SecondAddress;
        AppState.PickedLocation = snapshot.Location;
        AppState.PickedArea = snapshot.Area;
        AppState.PickedNotes = snapshot.Notes;
        AppState.PickedLabel = snapshot.Label;
        AppState.PickedMeasurements = snapshot.Measurements;
        AppState.PickedSummary = snapshot.Summary;
        AppState.PickedDisplayName = snapshot.DisplayName;
        AppState.PickedDocumentRemarks = snapshot.REFDOCREMARKS;
        AppState.PickedCustomer2 = snapshot.CUSTNAME;
        AppState.PickedJobId3 = snapshot.ID;
        AppState.PickedCustomer3 = snapshot.CUSTNAME;

        ReportSubmitter submitter = new ReportSubmitter();
        // When Submit returns false, an error dialog is posted and the method stops, so no
        // navigation happens.
        if (!submitter.Submit(this.mainActivity, snapshot.ID))
        {
            this.mainActivity.RunOnUiThread(new Action(this.ShowSubmitError));
            return;
        }

        if (FeatureFlags.IsGrouped)
        {
            SessionSync sync = new SessionSync();
            if (!sync.Sync(AppState.PickedJobId))
            {
                this.mainActivity.RunOnUiThread(new Action(this.ShowSyncError));
                return;
            }

            // A successful sync that reports Validated shows a message and keeps the user on this
            // page rather than pushing ExtrasFragment.
            if (sync.Validated)
            {
                this.mainActivity.RunOnUiThread(new Action(this.ShowValidationMessage));
                return;
            }
        }

        FragmentNavigator.Push(new ExtrasFragment());
    }

    private void LoadRecords()
    {
        PageListFragment.PageLoader loader = new PageListFragment.PageLoader();
        loader.Owner = this;
        // A new provider is created on each call, so every load starts from that provider's fresh
        // Records.
        loader.Provider = new RecordListLoader2();
        if (!loader.Provider.LoadRecords())
        {
            // On failure only an error dialog is shown, and records keeps its previous contents.
            this.mainActivity.RunOnUiThread(new Action(loader.ExitLoader));
            return;
        }

        this.mainActivity.RunOnUiThread(new Action(loader.BindAdapter));
        this.records = loader.Provider.Records;
    }

    private void SetTitle()
    {
        ViewHelper.SetText(this.rootView, Resource.Id.ws_itip_titulo_lbl, StringResources.Lookup(14192));
    }

    /// <summary>
    /// Carries the owning fragment and its provider into the Action delegates that run on the UI
    /// thread.
    /// </summary>
    private sealed class PageLoader
    {
        public PageListFragment Owner;
        public RecordListLoader2 Provider;

        public PageLoader()
        {
        }

        internal void ExitLoader()
        {
            Dialogs.ShowError(this.Owner.mainActivity);
        }

        internal void BindAdapter()
        {
            // Reads Owner.rootView, which is assigned in OnCreateView.
            this.Owner.rootView.FindViewById<ListView>(Resource.Id.ws_itip_listView).Adapter = new SummaryListAdapter(this.Owner.mainActivity, this.Provider.Records);
        }
    }

    private MainActivity mainActivity;
    private global::Android.Views.View rootView;
    private List<CustomerSnapshot> records = new List<CustomerSnapshot>();

    private void LoadInBackground(object state)
    {
        this.LoadRecords();
    }

    private void ShowSubmitError()
    {
        Dialogs.ShowError(this.mainActivity);
    }

    private void ShowSyncError()
    {
        Dialogs.ShowError(this.mainActivity);
    }

    private void ShowValidationMessage()
    {
        Dialogs.ShowMessage(this.mainActivity, ViewHelper.Translate(StringResources.Lookup(14217)));
    }
}
