/*
 * A form that reports an integer the user either types into txtMissioni or fills by scanning a
 * barcode. BtnLettura_Click awaits the ZXing scanner and hands the result to
 * CaricaLetturaBarrecode. That method writes a value into txtMissioni only if the barcode matches
 * the expected prefix and the codes in AppState. Confirm always reads txtMissioni, so a scan
 * affects the result only through that field. The result is passed to Callback along with the id,
 * label and time given to the constructor.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;

using ZXing;
using ZXing.Mobile;

class ScanEntryFragment2 : Fragment
{
    //functor per la trasformazione dei dati da trasmettere
    public delegate void EntryCallback(String idOperatore, String scritta, DateTime oraBarrecode, int valore);
    /// <summary>
    /// Invoked without a null check on confirm, so it must be assigned before the form is shown.
    /// </summary>
    public EntryCallback Callback;

    private MainActivity Home;
    private View rootView;

    //Lettore Barrecode
    private MobileBarcodeScanner scannerBarra;

    private string idOperatore = "";
    private string codOperatore = "";
    private string scritta = "";
    /// <summary>
    /// Replaced by the constructor argument; it is passed unchanged to Callback on confirm.
    /// </summary>
    private DateTime oraBarrecode = SelneRex.Classi.DataOra.Blank;
    public ScanEntryFragment2(String idOperatore, String codOperatore, String scritta, DateTime oraBarrecode) {
        this.idOperatore = idOperatore;
        this.codOperatore = codOperatore;
        this.scritta = scritta;
        this.oraBarrecode = oraBarrecode;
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
        rootView = inflater.Inflate(Resource.Layout.dgLetturaBarrecode, container, false);

        Button btnAnnulla = rootView.FindViewById<Button>(Resource.Id.btnAnnulla);
        btnAnnulla.Click += btnAnnulla_Click;

        Button btnConferma = rootView.FindViewById<Button>(Resource.Id.btnConferma);
        btnConferma.Click += BtnConferma_Click;

        Button btnLettura = rootView.FindViewById<Button>(Resource.Id.btnLettura);

        //Istanzia lo scanner
        scannerBarra = new MobileBarcodeScanner();

        // Attached after scannerBarra is created, so the handler never finds it unset.
        btnLettura.Click += BtnLettura_Click;

        //Testi della maschera
        ImpostaTesti();

        return rootView;
    }
    #endregion

    #region Eventi
    private void btnAnnulla_Click(object sender, EventArgs e) {
        FragmentNavigator.Pop();
    }

    private void BtnConferma_Click(object sender, EventArgs e) {
        //numero di missioni inserito o letto
        int missioni = TextParser.ParseInt(rootView.FindViewById<EditText>(Resource.Id.txtMissioni).Text);
        // Only missioni comes from the screen; the other three arguments are the constructor
        // values, passed back as given.
        Callback(idOperatore, scritta, oraBarrecode, missioni);

        FragmentNavigator.Pop();
    }

    /// <summary>
    /// Evento del pulsante "Rilevazione Barrecode", richiama il motore barrecode e riporta
    /// il valore letto nella maschera
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void BtnLettura_Click(object sender, EventArgs e) {
        // Uses the library's built-in overlay, so TopText and BottomText set below are the texts
        // shown while scanning.
        scannerBarra.UseCustomOverlay = false;

        scannerBarra.TopText = ViewHelper.Riferito(StringResources.Lookup(17922));
        scannerBarra.BottomText = ViewHelper.Riferito(StringResources.Lookup(17948));

        // Awaited, so the UI thread is free during the scan and the method resumes when the
        // scanner returns.
        var result = await scannerBarra.Scan();

        CaricaLetturaBarrecode(result);
    }

    private void MostraLetturaCorretta() {
        Toast.MakeText(Home, ViewHelper.Riferito(StringResources.Lookup(18211)), ToastLength.Short).Show();
    }
    #endregion

    #region Funzioni di caricamento
    /// <summary>
    /// Imposta i testi della maschera
    /// </summary>
    private void ImpostaTesti() {
        ViewHelper.ImpostaTesto(rootView, Resource.Id.txtTitolo, StringResources.Lookup(17982));
        ViewHelper.ImpostaPulsante(rootView, Resource.Id.btnConferma, StringResources.Lookup(18139));
        ViewHelper.ImpostaPulsante(rootView, Resource.Id.btnLettura, StringResources.Lookup(18174));
    }

    /// <summary>
    /// Riporta nella maschera il valore letto dal barrecode
    /// </summary>
    /// <param name="result">risultato della lettura del barrecode</param>
    private void CaricaLetturaBarrecode(ZXing.Result result) {
        // A null result or an empty text leaves txtMissioni as it was.
        if (result == null)
            return;
        if (!TextParser.HasText(result.Text))
            return;

        int valore = 0;

        if (result.Text.StartsWith(StringResources.Lookup(17919))) {
            string[] passaggio = result.Text.Split('#');
            // Two-part form [p, v]: the characters of p after its first two must parse to
            // AppState.CompanyCode, and v becomes the value.
            if (passaggio.Length == 2 && passaggio[0].Length > 2 && TextParser.ParseCode(passaggio[0].Substring(2)) == AppState.CompanyCode)
                valore = TextParser.ParseInt(passaggio[1]);
            // Three-part form [p, c, v]: p after its first two characters must equal
            // AppState.SiteCode, c must equal AppState.CompanyCode, and v becomes the value; only
            // one of the two checks can apply, since they require different part counts.
            if (passaggio.Length == 3 && passaggio[0].Length > 2 && TextParser.ParseInt(passaggio[0].Substring(2)) == AppState.SiteCode && TextParser.ParseCode(passaggio[1]) == AppState.CompanyCode)
                valore = TextParser.ParseInt(passaggio[2]);
        }

        // Zero covers a wrong prefix, mismatched codes, a scanned value of 0 and text that parses
        // to 0; in all these cases the field is left unchanged and no message is shown.
        if (valore == 0)
            return;

        rootView.FindViewById<EditText>(Resource.Id.txtMissioni).Text = valore.ToString();
        Home.RunOnUiThread(MostraLetturaCorretta);
    }
    #endregion
}///fine
