/*
 * Lets the user scan codes for each item of AppState2's first record and hand the full set back
 * through SelectionChanged. Codes for all items live in one scans list, and serialNos is a
 * numbered view of only those whose Id matches the current itemNo. Previous and next move lotIndex
 * cyclically through the items. setPreviousNext then writes the item's details, sets itemNo and
 * calls populateGrid. Scanning adds to scans and tapping a row removes from it, and both then call
 * populateGrid so the rows follow the changes.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using ZXing.Mobile;

class ScanSelectionFragment : Fragment
{
    public delegate void SelectionChangedHandler(List<ChecklistFragment2.ItemRef> scans);

    /// <summary>
    /// Called by Assign with the whole scans list, which includes the codes of every item and not
    /// only the one shown.
    /// </summary>
    public SelectionChangedHandler SelectionChanged;

    private const int LayoutId = 2131492997;
    private const int BackButtonId = 2131296390;
    private const int ScanButtonId = 2131296440;
    private const int AssignButtonId = 2131296438;
    private const int PreviousButtonId = 2131296377;
    private const int NextButtonId = 2131296378;
    private const int ListId = 2131296749;
    private const int NavigationLayoutId = 2131296283;
    private const int LineTextId = 2131296543;
    private const int HeaderTextId = 2131296687;

    private MobileBarcodeScanner scanner;
    private View view;
    private MainActivity context;
    /// <summary>
    /// Rebuilt by populateGrid. Its order matches the list rows, and ListView_ItemClick relies on
    /// that to look up a code by row position.
    /// </summary>
    private List<LabelPair> serialNos = new List<LabelPair>();
    /// <summary>
    /// Index into the first record's Items. itemNo holds the Id of the item at this index.
    /// </summary>
    private int lotIndex;
    private short itemNo;
    private List<ChecklistFragment2.ItemRef> scans = new List<ChecklistFragment2.ItemRef>();

    public ScanSelectionFragment(List<ChecklistFragment2.ItemRef> lastScans)
    {
        // Entries are copied into this fragment's own list, so adding or removing scans here does
        // not change the caller's list.
        foreach (ChecklistFragment2.ItemRef scan in lastScans)
        {
            scans.Add(scan);
        }
    }
    
    public override void OnCreate(Bundle bundle)
    {
        base.OnCreate(bundle);
        context = (MainActivity)Activity;
    }

    public override void OnActivityCreated(Bundle bundle)
    {
        base.OnActivityCreated(bundle);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle bundle)
    {
        view = inflater.Inflate(LayoutId, container, false);
        
        Button btnCancel = null;
        Button btnScan = null;
        Button btnAssign = null;
        ImageButton btnPrev = null;
        ImageButton btnNext = null;
        ListView listView = null;

        btnCancel = view.FindViewById<Button>(BackButtonId);
        btnScan = view.FindViewById<Button>(ScanButtonId);
        btnAssign = view.FindViewById<Button>(AssignButtonId);
        btnPrev = view.FindViewById<ImageButton>(PreviousButtonId);
        btnNext = view.FindViewById<ImageButton>(NextButtonId);
        listView = view.FindViewById<ListView>(ListId);

        btnCancel.Click += BtnCancel_Click;
        btnAssign.Click += BtnAssign_Click;
        btnPrev.Click += BtnPrev_Click;
        btnNext.Click += BtnNext_Click;

        listView.ItemClick += ListView_ItemClick;
        
        setTitles();

        scanner = new MobileBarcodeScanner();

        btnScan.Click += BtnScan_Click;

        // With a single item there is nothing to step through, so the navigation bar is hidden.
        if (AppState2.GetFirstRecord().Items.Count == 1)
        {
            hideLineNavigation();
        }

        // Runs after inflation because it writes into the view. With lotIndex at 0 the first item
        // is shown.
        setPreviousNext();

        return view;
    }

    private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
    {
        if (serialNos.Count == 0) return;

        // Removes the first scan for the current item whose code matches the tapped row. The break
        // is needed because continuing a foreach after removing from the list would throw.
        foreach (ChecklistFragment2.ItemRef scan in scans)
        {
            if (scan.Id == itemNo && scan.Code == serialNos[e.Position].Second)
            {
                scans.Remove(scan);
                break;
            }
        }

        populateGrid();
    }

    private async void BtnScan_Click(object sender, EventArgs e)
    {
        scanner.UseCustomOverlay = false;

        scanner.TopText = ViewHelper.Translate(StringResources.Lookup(16531));
        scanner.BottomText = ViewHelper.Translate(StringResources.Lookup(16603));

        var result = await scanner.Scan();

        HandleScanResult(result);
    }

    private void BtnCancel_Click(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
    }

    private void BtnAssign_Click(object sender, EventArgs e)
    {
        SelectionChanged.Invoke(scans);
        FragmentNavigator.Pop();
    }

    private void BtnPrev_Click(object sender, EventArgs e)
    {
        // Wraps around. With three items, Previous at index 0 moves to 2.
        if (lotIndex == 0)
        {
            lotIndex = AppState2.GetFirstRecord().Items.Count - 1;
        }
        else
        {
            lotIndex--;
        }

        setPreviousNext();
    }

    private void BtnNext_Click(object sender, EventArgs e)
    {
        // Wraps around. With three items, Next at index 2 moves to 0.
        if (lotIndex == AppState2.GetFirstRecord().Items.Count - 1)
        {
            lotIndex = 0;
        }
        else
        {
            lotIndex++;
        }

        setPreviousNext();
    }

    private void HandleScanResult(ZXing.Result result)
    {
        if (result == null)
        {
            return;
        }

        if (!TextParser.HasText(result.Text))
        {
            return;
        }

        // The duplicate check only covers codes of the current item, so the same code can still be
        // added under another item.
        foreach (LabelPair serialNo in serialNos)
        {
            if (serialNo.Second == result.Text)
            {
                return;
            }
        }

        context.RunOnUiThread(() => Toast.MakeText(context, ViewHelper.Translate(StringResources.Lookup(16499)), ToastLength.Short).Show());

        ChecklistFragment2.ItemRef newSerialNo = new ChecklistFragment2.ItemRef();
        // The new scan is tagged with the current item's Id, so populateGrid lists it only under
        // that item.
        newSerialNo.Id = itemNo;
        newSerialNo.Code = result.Text;

        scans.Add(newSerialNo);
        populateGrid();
    }

    private void setTitles()
    {
        ViewHelper.SetText(view, HeaderTextId, StringResources.Lookup(16453));
        ViewHelper.SetButtonText(view, AssignButtonId, StringResources.Lookup(16469));
        ViewHelper.SetButtonText(view, ScanButtonId, StringResources.Lookup(16481));
    }

    private void setPreviousNext()
    {
        AppState2.Item lineNo = AppState2.GetFirstRecord().Items[lotIndex];
        TextView lineNoText = view.FindViewById<TextView>(LineTextId);

        lineNoText.Text = "";
        // Each part is a translated label, a separator lookup, the item value and a trailing
        // lookup. The three parts are appended in order to the cleared text.
        lineNoText.Text = lineNoText.Text + ViewHelper.Translate(StringResources.Lookup(16421)) + StringResources.Lookup(16422) + lineNo.Code + StringResources.Lookup(16433);
        lineNoText.Text = lineNoText.Text + ViewHelper.Translate(StringResources.Lookup(16436)) + StringResources.Lookup(16422) + lineNo.Extra + StringResources.Lookup(16433);
        lineNoText.Text = lineNoText.Text + ViewHelper.Translate(StringResources.Lookup(16393)) + StringResources.Lookup(16422) + lineNo.Description;

        // itemNo must be updated before populateGrid, because populateGrid filters on it.
        itemNo = AppState2.GetFirstRecord().Items[lotIndex].Id;

        populateGrid();
    }

    void hideLineNavigation()
    {
        LinearLayout layout = view.FindViewById<LinearLayout>(NavigationLayoutId);

        layout.Visibility = ViewStates.Gone;
    }

    private void populateGrid()
    {
        // Cleared and rebuilt on each call, with numbering restarting at 1. For example, scans for
        // items A, B, A give item A the rows "1" and "2".
        serialNos.Clear();

        int num = 0;

        foreach (ChecklistFragment2.ItemRef scan in scans)
        {
            if (scan.Id != itemNo) continue;

            LabelPair li = new LabelPair();

            li.First = (++num).ToString();
            li.Second = scan.Code;

            serialNos.Add(li);
        }

        ListView list = view.FindViewById<ListView>(ListId);
        // A new adapter is assigned so the list shows the rebuilt serialNos.
        list.Adapter = new SubtitleAdapter(context, serialNos);
    }
}
