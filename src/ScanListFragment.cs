/*
 * Collects scanned barcode texts into a numbered list and submits each of them before leaving the
 * screen. OnCreateView inflates the layout, wires the buttons and list, and shows the hint. Each
 * scan goes through HandleScanResult, which drops empty or repeated texts, appends a numbered
 * entry and rebuilds the list adapter. Tapping a row removes that entry. The connections list is
 * the shared state read by the list view, by setSaveCancel for the send button's enabled state,
 * and by the submit loop.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using ZXing.Mobile;

[Obsolete]
class ScanListFragment : Fragment
{
    private const int LayoutId = 2131492947;
    private const int BackButtonId = 2131296390;
    private const int ScanButtonId = 2131296440;
    private const int SendButtonId = 2131296439;
    private const int ListId = 2131296749;
    private const int HintTextId = 2131296577;
    private const int HeaderTextId = 2131296687;

    /// <summary>
    /// Set in OnCreate by casting the host Activity, so OnCreate has to run before OnCreateView,
    /// which passes it to the adapter.
    /// </summary>
    private MainActivity context;
    private View view;
    private MobileBarcodeScanner scanner;
    /// <summary>
    /// First holds the display number and Second holds the scanned text.
    /// </summary>
    private List<LabelPair> connections = new List<LabelPair>();

    [Obsolete]
    public override void OnCreate(Bundle bundle)
    {
        base.OnCreate(bundle);
        context = (MainActivity)Activity;
    }

    [Obsolete]
    public override void OnActivityCreated(Bundle bundle)
    {
        base.OnActivityCreated(bundle);
    }

    [Obsolete]
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle bundle)
    {
        view = inflater.Inflate(LayoutId, container, false);
        
        Button btnCancel = view.FindViewById<Button>(BackButtonId);
        Button btnScan = view.FindViewById<Button>(ScanButtonId);
        Button btnSend = view.FindViewById<Button>(SendButtonId);
        ListView listView = view.FindViewById<ListView>(ListId);

        btnCancel.Click += BtnCancel_Click;
        btnSend.Click += BtnSend_Click;
        listView.ItemClick += ListView_ItemClick;
        listView.Adapter = new SubtitleAdapter(context, connections);
        setLang();
        scanner = new MobileBarcodeScanner();
        btnScan.Click += BtnScan_Click;

        context.RunOnUiThread(showHint);

        setSaveCancel();

        return view;
    }

    private void BtnCancel_Click(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
    }

    private void BtnSend_Click(object sender, EventArgs e)
    {
        // An empty list sends nothing, and setSaveCancel keeps the button disabled in that case
        // anyway.
        if (connections.Count == 0)
        {
            return;
        }

        LogSubmitter submitter = new LogSubmitter();

        // Entries are submitted in list order. At the first failure an error is shown and the
        // fragment stays open with the list unchanged.
        foreach (LabelPair connection in connections)
        {
            if (!submitter.SubmitLog(context, connection.Second))
            {
                Dialogs.ShowError(context);
                return;
            }
        }

        FragmentNavigator.Pop();
    }

    private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
    {
        if (connections.Count == 0)
        {
            return;
        }

        try
        {
            // An out-of-range position makes RemoveAt throw. That exception is swallowed, so the
            // list is still refreshed below.
            connections.RemoveAt(e.Position);
        }
        catch (Exception)
        {
        }
        
        // A new adapter over the same list is assigned so the rows match the current contents.
        view.FindViewById<ListView>(ListId).Adapter = new SubtitleAdapter(context, connections);

        setSaveCancel();
    }

    private async void BtnScan_Click(object sender, EventArgs e)
    {
        scanner.UseCustomOverlay = false;
        scanner.TopText = ViewHelper.Translate(StringResources.Lookup(16883));
        scanner.BottomText = ViewHelper.Translate(StringResources.Lookup(16862));

        var result = await scanner.Scan();

        HandleScanResult(result);
    }

    private void HandleScanResult(ZXing.Result result)
    {
        // A null result, or one without text, adds nothing.
        if (result == null) return; if (!TextParser.HasText(result.Text)) return;

        foreach (LabelPair connection in connections)
        {
            // Duplicates are found by exact text comparison, and a repeat leaves the list and the
            // UI untouched.
            if (connection.Second == result.Text)
            {
                return;
            }
        }

        context.RunOnUiThread(() => Toast.MakeText(context, ViewHelper.Translate(StringResources.Lookup(16824)), ToastLength.Short).Show());

        LabelPair li = new LabelPair();
        // The number is the count before adding, plus one. With two entries, the new one is
        // labelled "3".
        li.First = (connections.Count + 1).ToString();
        li.Second = result.Text;
        connections.Add(li);

        context.RunOnUiThread(hideHint);

        view.FindViewById<ListView>(ListId).Adapter = new SubtitleAdapter(context, connections);

        setSaveCancel();
    }

    void setLang()
    {
        ViewHelper.SetText(view, HeaderTextId, StringResources.Lookup(16739));
        ViewHelper.SetButtonText(view, SendButtonId, StringResources.Lookup(16760));
        ViewHelper.SetButtonText(view, ScanButtonId, StringResources.Lookup(16750));
    }

    void setSaveCancel()
    {
        // Send is enabled only while at least one entry exists.
        if (connections.Count == 0)
        {
            view.FindViewById<Button>(SendButtonId).Enabled = false;
            return;
        }

        view.FindViewById<Button>(SendButtonId).Enabled = true;
    }

    void showHint()
    {
        view.FindViewById<TextView>(HintTextId).Text = ViewHelper.Translate(StringResources.Lookup(16791));
    }

    void hideHint()
    {
        // Gone also removes the hint's space from the layout.
        view.FindViewById<TextView>(HintTextId).Visibility = ViewStates.Gone;
    }
}
