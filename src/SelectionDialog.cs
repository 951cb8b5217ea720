/*
 * Builds a list with at most one entry per distinct record name in FeatureFlags.LinkRecords, shows
 * it in a non-cancelable, frameless dialog, and reports the tapped entry through ItemSelected
 * before dismissing. OnCreateView does all the work: it hooks both handlers, builds
 * listCustomFileListView, binds it to a LabelAdapter and sets the window. Item_Click reads back
 * the same list by position, so the adapter and the list must stay in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;



class SelectionDialog : DialogFragment
{
    #region "Component/Objects"
    public delegate void ItemSelectedHandler(string valore);
    public ItemSelectedHandler ItemSelected;
    Activity context;
    View view;
    Button btnAvanti;
    ListView listFile;
    /// <summary>
    /// One entry per displayed row, indexed by position in Item_Click; Email holds the record's
    /// Phone and Phone holds its Notes.
    /// </summary>
    List<ContactInfo> listCustomFileListView = new List<ContactInfo>();
    #endregion

    public SelectionDialog(Activity activity)
    {
        context = activity;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        view = inflater.Inflate(Resource.Layout.dialog_code, container, true);

        btnAvanti = view.FindViewById<Button>(Resource.Id.btnDismiss);
        listFile = view.FindViewById<ListView>(Resource.Id.listviewFile);
        btnAvanti.Click += Dismiss_Click;
        listFile.ItemClick += Item_Click;

        // Distinct names in first-seen order, so the rows follow the order in which each name
        // first appears in LinkRecords.
        List<string> listArgomenti = new List<string>();

        foreach (FeatureFlags.LinkRecord link in FeatureFlags.LinkRecords)
        {
            if (!listArgomenti.Contains(link.Name))
                listArgomenti.Add(link.Name);
        }

        foreach (string arg in listArgomenti)
        {
            // Set once a record matches the current key, which skips the fallback pass for this
            // name.
            bool ifExist = false;
            foreach (FeatureFlags.LinkRecord link in FeatureFlags.LinkRecords)
            {
                if (link.Name != arg)
                    continue;

                // A record matches if its Address equals AppState.currentKey, or if both
                // currentKey and Address equal two fixed looked-up strings; the first match wins.
                if (link.Address == AppState.currentKey
                    || (AppState.currentKey == StringResources.Lookup(12730) && link.Address == StringResources.Lookup(12920)))
                {
                    listCustomFileListView.Add(new ContactInfo()
                    {
                        Email = link.Phone,
                        Phone = link.Notes
                    });
                    ifExist = true;
                    break;
                }
            }

            // Fallback: takes the first record with this name and a non-empty Address. For records
            // A(X), A(Y), B(Z) and currentKey Y, A gets the A(Y) row and B falls back to B(Z); a
            // name with no such record adds no row.
            if (!ifExist)
            {
                foreach (FeatureFlags.LinkRecord link in FeatureFlags.LinkRecords)
                {
                    if (link.Name == arg && !TextParser.IsEmpty(link.Address))
                    {
                        listCustomFileListView.Add(new ContactInfo()
                        {
                            Email = link.Phone,
                            Phone = link.Notes
                        });
                        break;
                    }
                }
            }
        }

        listFile.Adapter = new LabelAdapter(context, listCustomFileListView);

        SetTitle();

        //You can control your dialog fragment while clicking ouside
        Dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        //setta sfondo trasparete
        Dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

        SetStyle(DialogFragmentStyle.NoFrame, 3);

        // default false
        Dialog.SetCancelable(false);
        // The fragment later sets its own flag on the dialog, so that flag is cleared too.
        Cancelable = false;

        //You can control your dialog fragment while clicking ouside
        Dialog.SetCanceledOnTouchOutside(false);

        return view;
    }

    public override void OnResume()
    {
        base.OnResume();
    }

    private void Dismiss_Click(object sender, EventArgs e)
    {
        Dismiss();
    }

    private void Item_Click(object sender, AdapterView.ItemClickEventArgs e)
    {
        if (listCustomFileListView.Count == 0)
            return;

        // Passes the row's Phone field, which came from the record's Notes.
        ItemSelected(listCustomFileListView[e.Position].Phone);
        Dismiss();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // The handlers are only attached in OnCreateView, so there is nothing to unhook before the
        // view exists.
        if (disposing && view != null)
        {
            btnAvanti.Click -= Dismiss_Click;
            listFile.ItemClick -= Item_Click;
        }
    }

    private void SetTitle()
    {
        ViewHelper.Localize(view, Resource.Id.lblTitolo, StringResources.Lookup(3410));
    }
}
