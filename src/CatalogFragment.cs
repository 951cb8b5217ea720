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
    public delegate void PagesSelectedHandler(List<ChecklistFragment2.QuantityEntry> pe_list);
    public PagesSelectedHandler PageChanged;
    private MainActivity mainActivity;
    private List<ProductRecord> l = new List<ProductRecord>();
    private List<ChecklistFragment2.QuantityEntry> pe_list = new List<ChecklistFragment2.QuantityEntry>();
    View view;
    int pos;
    /// <summary>
    /// Entries passed in keep their quantities and are shown again for matching rows.
    /// </summary>
    public CatalogFragment(List<ChecklistFragment2.QuantityEntry> pe_list2)
    {
        // Copies the entries into this fragment's own list, so adding entries here does not grow
        // the caller's list.
        foreach (ChecklistFragment2.QuantityEntry pe in pe_list2)
        {
            this.pe_list.Add(pe);
        }

    }
    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        mainActivity = (MainActivity)Activity;
    }

    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        view = inflater.Inflate(Resource.Layout.fragment_catalog, container, false);
        Button button = (Button)view.FindViewById(Resource.Id.exitButton);
        Button btnCompleteDecremet = (Button)view.FindViewById(Resource.Id.confirmButton);
        ImageButton btnnlami = (ImageButton)view.FindViewById(Resource.Id.btnPrevious);
        ImageButton btnnlamd = (ImageButton)view.FindViewById(Resource.Id.btnNext);
        ListView listView = (ListView)view.FindViewById(Resource.Id.catalogListView);

        button.Click += button_Click;
        btnCompleteDecremet.Click += btnComplete_Click;
        btnnlami.Click += btnnlami_Click;
        btnnlamd.Click += btnnlamd_Click;
        listView.ItemClick += listView_ItemClick;

        SetLabels();

        // With a single visit the stepping controls have nothing to do, so their container is
        // hidden.
        if (AppState2.GetFirstRecord().Items.Count == 1)
            ((LinearLayout)view.FindViewById(Resource.Id.navigationLayout)).Visibility = ViewStates.Gone;

        SetDate();

        return view;
    }

    private void button_Click(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
    }
    private void btnComplete_Click(object sender, EventArgs e)
    {
        // Hands the whole list back, including entries for visits not currently shown. PageChanged
        // must be assigned before this runs or the call throws.
        PageChanged(pe_list);
        FragmentNavigator.Pop();
    }
    private void btnnlami_Click(object sender, EventArgs e)
    {
        // Wraps around: stepping back from the first visit goes to the last. With 4 visits, pos
        // goes 0 → 3.
        if (pos == 0)
        {
            pos = AppState2.GetFirstRecord().Items.Count - 1;
        }
        else
        {
            pos--;
        }
        SetDate();
    }

    private void btnnlamd_Click(object sender, EventArgs e)
    {
        // Wraps forward: stepping past the last visit returns to 0.
        if (pos == AppState2.GetFirstRecord().Items.Count - 1)
        {
            pos = 0;
        }
        else
        {
            pos++;
        }
        SetDate();
    }
    private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
    {
        // Guards against a click arriving while the row list is empty.
        if (l.Count == 0)
            return;
        FragmentNavigator.Push(new AmountEntryFragment(l[e.Position].Active, l[e.Position].Brand, l[e.Position].Model, l[e.Position].Color, l[e.Position].AmountMeasured) { Callback = Update });
    }


    private void Update(short id_buyer, string product_id, decimal alert)
    {
        bool say = false;
        for (int i = 0; i < pe_list.Count; i++)
        {
            // An entry is matched on three keys: the current visit's a, the buyer id and the
            // product id. Entries for other visits stay untouched.
            if (pe_list[i].Id != AppState2.GetFirstRecord().Items[pos].Id)
                continue;

            if (pe_list[i].Number != id_buyer)
                continue;

            if (pe_list[i].Name != product_id)
                continue;

            ChecklistFragment2.QuantityEntry tempdec = pe_list[i];
            tempdec.Amount = alert;
            // QuantityEntry is written back into the list after editing, so a struct copy is not
            // lost; if it were a class this is a harmless reassignment.
            pe_list[i] = tempdec;
            say = true;
            break;
        }
        // No matching entry, so the first quantity for this visit, buyer and product is appended.
        // Later edits then update it in place rather than adding a duplicate.
        if (say == false)
        {
            ChecklistFragment2.QuantityEntry tempdec = new ChecklistFragment2.QuantityEntry();
            tempdec.Id = AppState2.GetFirstRecord().Items[pos].Id;
            tempdec.Number = id_buyer;
            tempdec.Name = product_id;
            tempdec.Amount = alert;
            pe_list.Add(tempdec);
        }
        // Rebuilds the list so the row shows the quantity just entered.
        AppState2.Item answer = AppState2.GetFirstRecord().Items[pos];
        ListLoader(answer);
    }
    private void SetDate()
    {
        TextView tvProductId = null, tvEAN13Carton = null;
        AppState2.Item answer = AppState2.GetFirstRecord().Items[pos];
        tvEAN13Carton = view.FindViewById<TextView>(Resource.Id.infoText);
        // Cleared first because the three header parts are appended onto the current text.
        tvEAN13Carton.Text = "";

        tvProductId = tvEAN13Carton;
        tvProductId.Text = tvProductId.Text + ViewHelper.Translate(StringResources.Lookup(16410)) + StringResources.Lookup(18132) + answer.Key + StringResources.Lookup(18425);
        tvProductId = tvEAN13Carton;
        tvProductId.Text = tvProductId.Text + ViewHelper.Translate(StringResources.Lookup(18123)) + StringResources.Lookup(18132) + answer.Info2 + StringResources.Lookup(18425);
        tvEAN13Carton.Text = tvEAN13Carton.Text + ViewHelper.Translate(StringResources.Lookup(18428)) + StringResources.Lookup(18132) + answer.Info3;
        ListLoader(answer);
    }

    private void ListLoader(AppState2.Item answer)
    {
        l.Clear();
        // Each line can yield up to five rows, one per filled label (Label1 to Label5), each with its
        // own description and amount. The line's Id, Code and Reference are shared by all of them.
        foreach (AppState2.Line al in answer.Lines)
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
        listView.Adapter = new QuantityRowAdapter(mainActivity, l);
    }

    private void SetItemToList(short id_buyer, string product_id, string brand, string bar, string ean13, decimal alert)
    {
        ProductRecord newquestion = new ProductRecord();
        newquestion.Active = id_buyer;
        newquestion.Category = product_id;
        newquestion.Brand = brand.ToUpper();
        newquestion.Model = bar;
        newquestion.Color = ean13.ToUpper();
        newquestion.AmountMeasured = alert;
        foreach (ChecklistFragment2.QuantityEntry al in pe_list)
        {
            // A stored entry overrides the line's own alert value, so quantities entered earlier
            // reappear when returning to a visit.
            if (al.Name == bar && al.Number == id_buyer && al.Id == AppState2.GetFirstRecord().Items[pos].Id)
            {
                newquestion.AmountMeasured = al.Amount;
                break;
            }
        }
        l.Add(newquestion);
    }

    private void SetLabels()
    {
        ViewHelper.SetText(view, Resource.Id.loginText4, StringResources.Lookup(16682));
        ViewHelper.SetText(view, Resource.Id.confirmButton, StringResources.Lookup(16700));
    }
}
