/*
 * Shows a list of codes for one item kind, lets the user mark exactly one row, and hands the
 * choice back through Callback. The constructor only stores the values to display, OnCreate
 * captures the hosting MainActivity, and OnCreateView fills the shared sigilli collection and
 * wires every button. A row tap rewrites each row's RememberMe flag. Save validates the choice,
 * then pops the fragment and calls Callback with false. Cancel skips validation and calls it with
 * true. The third button pops without any callback.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.ObjectModel;
using SelneRex;
using SelneRex.Structs;

[Obsolete]
class SelectionFragment : Fragment
{
    /// <summary>
    /// Display text built in the constructor, e.g. start "A1" and end "A9" give "A1 - A9".
    /// </summary>
    private String sigillo = "";
    private String noteV = "";
    private String codiceScelto = "";
    /// <summary>
    /// One entry per code: UserName holds the code, Password the description, and RememberMe marks
    /// the selected row.
    /// </summary>
    private ObservableCollection<LoginRequest> sigilli = new ObservableCollection<LoginRequest>();
    private MainActivity act;
    private View frag;
    private FeatureFlags.ItemKind kind;
    private int count;
    private int step;
    /// <summary>
    /// Taken from carica_inviati; decides which validation rule the save button applies.
    /// </summary>
    private bool multiple;
    /// <summary>
    /// x is true when the user cancelled and false when they saved; data is the selected code, or
    /// empty when no row is marked.
    /// </summary>
    public delegate void SelectionCallback(bool x, String data);
    public SelectionFragment.SelectionCallback Callback;

    public SelectionFragment(String start_serie, String end_serie, String noteVettori, int step, int count, FeatureFlags.ItemKind kind, String no, bool carica_inviati)
    {
        codiceScelto = no;
        sigillo = start_serie + " - " + end_serie;
        this.count = count;
        this.step = step;
        noteV = noteVettori;
        this.kind = kind;
        multiple = carica_inviati;
    }

    [Obsolete]
    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // The adapter and the alerts use this activity; OnCreate runs before OnCreateView, so it
        // is set by the time the list is built.
        this.act = (MainActivity)base.Activity;
    }

    [Obsolete]
    public override void OnActivityCreated(Bundle savedInstanceState)
    {
		base.OnActivityCreated(savedInstanceState);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        this.frag = inflater.Inflate(Resource.Layout.modal_sigilli, container, false);
        ViewHelper.AssignButton(this.frag, Resource.Id.button_salva_sigilli, "salva");
		ViewHelper.AssignButton(this.frag, Resource.Id.but_annulla, "annulla");
		Button button17 = this.frag.FindViewById<Button>(Resource.Id.but_annulla);
        Button button18 = this.frag.FindViewById<Button>(Resource.Id.button_salva_sigilli);

        Button but_sigilli_ce = this.frag.FindViewById<Button>(Resource.Id.but_sigilli_ce);
        ListView lv1 = this.frag.FindViewById<ListView>(Resource.Id.listview1);

        // Emptied first so that recreating the view does not append the same codes twice.
        this.sigilli.Clear();
        foreach (CodiceDescrizione codiceDescrizione in Dialogs.getSigilli(this.kind))
        {
            // The row whose code equals codiceScelto starts out selected; if no code matches, nothing is
            // preselected until the user taps a row.
            if (codiceDescrizione.Codice == codiceScelto)
            {
                LoginRequest item = new LoginRequest();
                item.UserName = codiceDescrizione.Codice;
                item.Password = codiceDescrizione.Descrizione;
                item.RememberMe = true;
                this.sigilli.Add(item);
            }
            else
            {
                LoginRequest item = new LoginRequest();
                item.UserName = codiceDescrizione.Codice;
                item.Password = codiceDescrizione.Descrizione;
                item.RememberMe = false;
                this.sigilli.Add(item);
            }
        }

        button18.Click += popupChangeClick;

        lv1.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) =>
        {
            // Marks the tapped row and clears all others, matching by code, so any rows sharing
            // that code end up selected together. With rows X, Y and Z, tapping Y leaves only Y
            // flagged.
            if (this.sigilli.Count == 0) return;

            int i = 0;
            LoginRequest sigillo = sigilli[e.Position];
            while (!(i >= this.sigilli.Count))
            {
                if (this.sigilli[i].UserName != sigillo.UserName)
                {
                    // The element is read, changed and stored back by index, so the collection
                    // itself holds the new flag.
                    var item = this.sigilli[i]; item.RememberMe = false; this.sigilli[i] = item;
                }
                else
                {
                    var item = this.sigilli[i]; item.RememberMe = true; this.sigilli[i] = item;
                }
                i++;
            }
            ((BaseAdapter)lv1.Adapter).NotifyDataSetChanged();
        };

        button17.Click += popupChangeClick1;

        // This button pops the fragment without calling Callback, so the caller receives no
        // result.
        but_sigilli_ce.Click += popupChange;

        this.frag.FindViewById<TextView>(Resource.Id.number_sigilli).Text = this.sigillo;
        this.frag.FindViewById<TextView>(Resource.Id.note_vett).Text = this.noteV;

        // The adapter gets the same collection the tap handler edits, which is why
        // NotifyDataSetChanged is enough to redraw the flags.
        lv1.Adapter = new SelectionRowAdapter(act, this.sigilli);

        // The first step hides the cancel button, leaving save as the only way to return a choice.
        if (this.step == 1) button17.Visibility = ViewStates.Gone;

        ButtonLayoutHelper.ShowNthImage(this.frag, this.step, this.count);

        return this.frag;
    }


    private void popupChange(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
    }
    /// <summary>
    /// Takes the code of the first flagged row. In multiple mode an empty choice is always
    /// rejected. Otherwise it is rejected only when the list has rows, so an empty list saves "".
    /// The fragment is popped before Callback runs.
    /// </summary>
    private void popupChangeClick(object sender, EventArgs e)
    {
        String scelto = "";
        foreach (var riga in this.sigilli)
        {
            if (riga.RememberMe)
            {
                scelto = riga.UserName;
                break;
            }
        }
        if (this.multiple)
        {
            if (String.IsNullOrEmpty(scelto))
            {
                this.act.RunOnUiThread(this.showTipiE);
                return;
            }
        }
        else
        {
            if ((this.sigilli.Count != 0 && String.IsNullOrEmpty(scelto)))
            {
                this.act.RunOnUiThread(this.showTipiE1);
                return;
            }
        }
        FragmentNavigator.Pop();
        this.Callback(false, scelto);
    }

    /// <summary>
    /// Returns the current selection with x set to true, without checking whether a row is flagged.
    /// </summary>
    private void popupChangeClick1(Object sender, EventArgs e1)
    {
        String scelto = "";
        foreach (var riga in this.sigilli)
        {
            if (riga.RememberMe)
            {
                scelto = riga.UserName;
                break;
            }
        }

        FragmentNavigator.Pop();
        this.Callback(true, scelto);
    }

	/// <summary>
	/// Alert for an empty choice in multiple mode.
	/// </summary>
	private void showTipiE()
	{
		Dialogs.ShowNativeAlert(this.act, ViewHelper.getString("cariare_sigillo_nocdestino"));
	}
	/// <summary>
	/// Alert for an empty choice when the list is not empty outside multiple mode.
	/// </summary>
	private void showTipiE1()
	{
		Dialogs.ShowNativeAlert(this.act, ViewHelper.getString("errorexmulti"));
	}
}
