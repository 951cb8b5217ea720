using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using static Android.Widget.AdapterView;
using SelneRex.Structs;

/// <summary>
/// Lists code/description pairs; tapping a row passes its code to ItemChosen and closes, while the
/// button closes with no choice.
/// </summary>
class ListChoiceDialog : DialogFragment
{
    #region "Component/Objects"
    public delegate void ItemChosenHandler(string codice);
    public ItemChosenHandler ItemChosen;
    Activity context;
    View view;
    Button btnConferma;
    string Testo;
    List<LabelPair> list = new List<LabelPair> ();
    ListView listViewCustomCode;
    #endregion

    public ListChoiceDialog(Activity activity, string testo, List<CodiceDescrizione> codiceDescrizione)
    {
        context = activity;
        Testo = testo;
        
        // The caller's list is copied into LabelPair items in the same order, so a row position
        // indexes list directly; a null argument throws here.
        list = new List<LabelPair>();
        foreach(CodiceDescrizione cd in codiceDescrizione)
        {
            LabelPair component = new LabelPair();
            component.First = cd.Codice;
            component.Second = cd.Descrizione;
            list.Add(component);
        }
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        view = inflater.Inflate(Resource.Layout.dialog_list_code, container, true);

        btnConferma = view.FindViewById<Button>(Resource.Id.btnDismiss);
        listViewCustomCode = view.FindViewById<ListView>(Resource.Id.listviewFile);
        btnConferma.Click += Dismiss_Click;
        listViewCustomCode.ItemClick += Item_Click;

        view.FindViewById<TextView>(Resource.Id.lblTitolo).Text = Testo;

        listViewCustomCode.Adapter = new CaptionAdapter(context, list);

        //You can control your dialog fragment while clicking ouside
        Dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        //set sfondo trasparete
        Dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

        // Called after the dialog already exists, so the style set here does not restyle the
        // current window.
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

    private void Item_Click(object sender, ItemClickEventArgs e)
    {

        // With an empty list there is no row to index, so the tap is ignored.
        if (list.Count == 0)
            return;

        // ItemChosen is called without a null check, so it must be set before a row can be tapped.
        ItemChosen(list[e.Position].First);

        Dismiss();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // The handlers are only attached in OnCreateView, so there is nothing to unhook before the
        // view exists.
        if (disposing && view != null)
        {
            btnConferma.Click -= Dismiss_Click;            
            listViewCustomCode.ItemClick -= Item_Click;
        }
    }
}
