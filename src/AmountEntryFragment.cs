/*
 * A small form for entering one decimal value. The constructor stores the operator id, code,
 * labels and starting value, and OnCreateView shows them. Cancel pops the fragment and reports
 * nothing. Confirm parses the current text of txtOre and passes it to Callback together with the
 * stored idOperatore and codice. It then closes the keyboard and pops.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;

class AmountEntryFragment : Fragment
{
    //functor per la trasformazione dei dati da trasmettere
    public delegate void AmountCallback(short idOperatore, string codice, decimal valore);
    /// <summary>
    /// Confirm invokes this directly, with no null check, so the opening code must assign it before
    /// the user can press confirm.
    /// </summary>
    public AmountCallback Callback;

    /// <summary>
    /// Set in OnCreate by casting the host activity, so this fragment can only be hosted by
    /// MainActivity; confirm uses it to close the keyboard.
    /// </summary>
    private MainActivity Home;
    /// <summary>
    /// Kept after OnCreateView so the confirm handler can read the edited value back from txtOre.
    /// </summary>
    private View rootView;

    private short idOperatore = 0;
    private decimal ore;
    private string autistaRicevitore = "";
    private string codice = "";
    private string scritta = "";
    public AmountEntryFragment(short idOperatore, string autistaRicevitore, string codice, string scritta, decimal ore) {
        this.idOperatore = idOperatore;
        this.autistaRicevitore = autistaRicevitore;
        this.codice = codice;
        this.scritta = scritta;
        this.ore = ore;
    }

    #region Override di base
    public override void OnCreate(Bundle savedInstanceState) {
        base.OnCreate(savedInstanceState);

        //inizializzo la Home
        Home = (MainActivity)Activity;
    }
    public override void OnActivityCreated(Bundle savedInstanceState) {
        base.OnActivityCreated(savedInstanceState);
    }
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
        rootView = inflater.Inflate(Resource.Layout.dgInputOreStraordinario, container, false);

        rootView.FindViewById<TextView>(Resource.Id.txtlbSezione).Text = autistaRicevitore.ToUpper();
        // Uses the current culture's number format, so 2.5 may be shown as "2,5"; confirm parses
        // whatever text is there when pressed.
        rootView.FindViewById<EditText>(Resource.Id.txtOre).Text = this.ore.ToString();
        rootView.FindViewById<TextView>(Resource.Id.txtTitoloDato).Text = scritta.ToUpper();

        Button btnAnnulla = rootView.FindViewById<Button>(Resource.Id.btnAnnulla);
        btnAnnulla.Click += BtnAnnulla_Click;

        Button btnConferma = rootView.FindViewById<Button>(Resource.Id.btnConferma);
        btnConferma.Click += BtnConferma_Click;

        //Testi della maschera
        ImpostaTesti();
        return rootView;
    }
    #endregion

    #region Eventi
    private void BtnAnnulla_Click(object sender, EventArgs e) {
        FragmentNavigator.Pop();
    }

    /// <summary>
    /// Conferma della modifica delle ore
    /// </summary>
    /// <param name="sender">Oggetto inviante</param>
    /// <param name="e">Informazioni sull'evento</param>
    private void BtnConferma_Click(object sender, EventArgs e) {
        // Read at click time, so any edit the user made to the pre-filled value is what gets
        // reported.
        decimal dec = TextParser.ParseDecimal(rootView.FindViewById<EditText>(Resource.Id.txtOre).Text);
        // Called before the pop, so the receiving code gets the value while this fragment is still
        // on top.
        Callback(idOperatore, codice, dec);

        Dialogs.ChiudiTastiera(Home);
        FragmentNavigator.Pop();
    }
    #endregion

    #region Funzioni di caricamento
    /// <summary>
    /// Imposta i testi della maschera
    /// </summary>
    private void ImpostaTesti() {
        ViewHelper.ImpostaTesto(rootView, Resource.Id.txtTitolo, StringResources.Lookup(18004));
        ViewHelper.ImpostaTesto(rootView, Resource.Id.txtlbValore, StringResources.Lookup(18075));
        ViewHelper.ImpostaTesto(rootView, Resource.Id.txtlbUnita, StringResources.Lookup(18081));
        ViewHelper.ImpostaPulsante(rootView, Resource.Id.btnConferma, StringResources.Lookup(18043));
    }
    #endregion
}///fine
