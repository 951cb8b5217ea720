using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

using ZXing;
using ZXing.Mobile;

/// <summary>
/// Screen that walks the items of the first record, lists each item's orders and stores a scanned
/// count per order in its own copy of the readings, handed back only on save.
/// </summary>
class ItemScanFragment : Fragment
{
    public delegate void ItemsCallback(List<ChecklistFragment2.ReadingEntry> Presenze);
    public ItemsCallback ItemsHandler;

    private MainActivity Home;
    private View rootView;
    private List<ChecklistFragment2.ReadingEntry> Presenze = new List<ChecklistFragment2.ReadingEntry>();
    private List<OrderHeader> righe = new List<OrderHeader>();

    //Posizione dell'articolo corrente
    private int posAltreMerci = 0;

    //Puntatore alla testata ID
    private short idPuntatoreID;

    //Riga selezionata nell'elenco
    private int posRiga;

    //Lettore Barrecode
    private MobileBarcodeScanner scannerBarra;

    //Costruttore che popola la struttura Dati 'Presenze'
    public ItemScanFragment(List<ChecklistFragment2.ReadingEntry> presenze) {
        //Copia tutti elementi da dati in Presenze
        foreach (var d in presenze) {
            // The entries are copied into a new list, so adding readings never grows the caller's
            // list; the caller sees them only through ItemsHandler on save.
            Presenze.Add(d);
        }
    }

    #region Override di base
    public override void OnCreate(Bundle bundle) {
        base.OnCreate(bundle);

        //inizializzo la Home
        Home = (MainActivity)Activity;
    }
    public override void OnActivityCreated(Bundle savedInstanceState) {
        base.OnActivityCreated(savedInstanceState);
    }
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
        //Imposta il View del Fragment col Layout dell'elenco merci
        rootView = inflater.Inflate(Resource.Layout.frmVerificaAltreMerci, container, false);

        //Caricamento degli elementi
        var btAnnulla = rootView.FindViewById<Button>(Resource.Id.btnAnnulla);
        var btSalva = rootView.FindViewById<Button>(Resource.Id.btnConferma);

        var btPrec = rootView.FindViewById<ImageButton>(Resource.Id.btPrec);
        var btSucc = rootView.FindViewById<ImageButton>(Resource.Id.btSucc);

        var lswElenco = rootView.FindViewById<ListView>(Resource.Id.lswElenco);

        //Istanzia lo scanner
        scannerBarra = new MobileBarcodeScanner();

        #region Aggiunta degli eventi
        btAnnulla.Click += btAnnulla_Click;
        btSalva.Click += btSalva_Click;

        btPrec.Click += (sender, e) => PrecedenteArticoloLetto();
        btSucc.Click += (sender, e) => SuccessivoArticoloLetto();

        lswElenco.ItemClick += btArticoloElencoSelezionato_Click;
        #endregion

        //Testi della maschera
        ImpostaTesti();

        //Caricamento iniziale dell'elenco merci
        if (AppState2.GetFirstRecord().Items.Count == 1) {
            rootView.FindViewById<LinearLayout>(Resource.Id.lnrBarraNavegazione).Visibility = ViewStates.Gone;
        }

        //popola la pagina con l'articolo corrente
        CaricaPresenza();

        return rootView;
    }
    #endregion

    #region Eventi
    /// <summary>
    /// Evento del tasto "Annulla", torna alla maschera precedente senza procedere alla
    /// verifica delle presenze
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btAnnulla_Click(object sender, EventArgs e) {
        //chiamata alle maschere precedenti
        FragmentNavigator.Pop();
    }

    /// <summary>
    /// Evento del pulsante "Salva", trasmette la conferma al Fragment di origine per poi procedere
    /// all'effettivo salvataggio delle presenze
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btSalva_Click(object sender, EventArgs e) {
        // Nothing is sent back on cancel; only this path passes the updated readings to the
        // caller.
        ItemsHandler?.Invoke(Presenze);

        //chiamata alle maschere precedenti
        FragmentNavigator.Pop();
    }

    /// <summary>
    /// Evento attivato dall'elenco, richiama il motore barrecode per la riga selezionata e va ad inserire
    /// le informazioni lette
    /// </summary>
    /// <param name="sender">Oggetto che ha invocato l'evento</param>
    /// <param name="e">Informazioni sull'evento</param>
    private async void btArticoloElencoSelezionato_Click(object sender, AdapterView.ItemClickEventArgs e) {
        scannerBarra.UseCustomOverlay = false;

        scannerBarra.TopText = ViewHelper.Riferito("Barrecode sulla bolla Altre merci");
        scannerBarra.BottomText = ViewHelper.Riferito("Premi il display in caso di messa a fuoco automatica");

        // The row index is saved before the await, since the scan result is applied later to righe
        // at this position.
        posRiga = e.Position;

        var result = await scannerBarra.Scan();

        CaricaLetturaBarrecode(result);
    }

    private void MostraLetturaErrata() {
        Toast.MakeText(Home, ViewHelper.Riferito(StringResources.Lookup(19151)), ToastLength.Short).Show();
    }

    private void MostraLetturaCorretta() {
        Toast.MakeText(Home, ViewHelper.Riferito(StringResources.Lookup(19181)), ToastLength.Short).Show();
    }
    #endregion

    #region Funzioni di caricamento
    /// <summary>
    /// Imposta i testi della maschera
    /// </summary>
    private void ImpostaTesti() {
        ViewHelper.ImpostaTesto(rootView, Resource.Id.txtTitolo, StringResources.Lookup(19095));
        ViewHelper.ImpostaPulsante(rootView, Resource.Id.btnConferma, StringResources.Lookup(19139));
    }

    /// <summary>
    /// Carica le informazioni dell'articolo corrente e l'elenco delle righe associate
    /// </summary>
    private void CaricaPresenza() {
        AppState2.Item articolo = AppState2.GetFirstRecord().Items[posAltreMerci];

        TextView txtRiepilogo = rootView.FindViewById<TextView>(Resource.Id.txtRiepilogo);

        //Compila le informazioni
        txtRiepilogo.Text = "";
        txtRiepilogo.Text = txtRiepilogo.Text + ViewHelper.Riferito(StringResources.Lookup(18744)) + StringResources.Lookup(18786) + articolo.Description + StringResources.Lookup(18785);
        txtRiepilogo.Text = txtRiepilogo.Text + ViewHelper.Riferito(StringResources.Lookup(18788)) + StringResources.Lookup(18786) + articolo.Location + StringResources.Lookup(18785);
        txtRiepilogo.Text = txtRiepilogo.Text + ViewHelper.Riferito(StringResources.Lookup(18832)) + StringResources.Lookup(18786) + articolo.Comment;

        // Readings are keyed by this item id, so it must be refreshed whenever posAltreMerci
        // changes or scans would be filed under the previous item.
        idPuntatoreID = AppState2.GetFirstRecord().Items[posAltreMerci].Id;

        //Compila gli elementi mostrati
        CompilaElencoMerci(articolo);
    }

    /// <summary>
    /// Carica la lettura del barrecode sulla riga selezionata
    /// <param name="result">risultato della lettura del barrecode</param>
    /// </summary>
    private void CaricaLetturaBarrecode(ZXing.Result result) {
        // A closed or cancelled scanner yields null or empty text; the reading is then ignored
        // without any message.
        if (result == null)
            return;
        if (!TextParser.HasText(result.Text))
            return;

        int segnacolli = 0;

        // Two accepted forms after the prefix: "xxCODE#count", where the company code follows the
        // first two characters, or "xxSITE#CODE#count", which also checks the site. Anything else
        // leaves the count at 0.
        if (result.Text.StartsWith(StringResources.Lookup(18535))) {
            string[] passaggio = result.Text.Split('#');
            if (passaggio.Length == 2 && passaggio[0].Length > 2 && TextParser.ParseCode(passaggio[0].Substring(2)) == AppState.CompanyCode)
                segnacolli = TextParser.ParseInt(passaggio[1]);
            if (passaggio.Length == 3 && passaggio[0].Length > 2 && TextParser.ParseInt(passaggio[0].Substring(2)) == AppState.SiteCode && TextParser.ParseCode(passaggio[1]) == AppState.CompanyCode)
                segnacolli = TextParser.ParseInt(passaggio[2]);
        }

        // A count of 0 doubles as "not valid", so a barcode that really carries 0 is shown as a
        // bad reading and not stored.
        if (segnacolli == 0) {
            Home.RunOnUiThread(MostraLetturaErrata);
            return;
        }

        Home.RunOnUiThread(MostraLetturaCorretta);

        // Assumes righe still matches the list shown when the row was tapped; changing item during
        // the scan rebuilds righe.
        OrderHeader riga = righe[posRiga];
        AggiornaLettura(riga.OrderCode, riga.Address, riga.DocDate, segnacolli);
    }

    /// <summary>
    /// Aggiorna o aggiunge la lettura della riga indicata per l'articolo corrente
    /// </summary>
    private void AggiornaLettura(string ordine, string indirizzo, DateTime data, int valore) {
        // A reading is identified by item id, order code, address and date together; a repeat scan
        // of the same row overwrites the value instead of adding a second entry.
        var trovato = false;
        for (var i = 0; i < Presenze.Count; i++) {
            if (Presenze[i].Id == idPuntatoreID && Presenze[i].Title == ordine && Presenze[i].Kind == indirizzo && Presenze[i].Created == data) {
                // The entry is read out, changed and written back, which also works if
                // ReadingEntry is a struct held in the list by value.
                var lettura = Presenze[i];
                lettura.Priority = valore;
                Presenze[i] = lettura;
                trovato = true;
                break;
            }
        }

        if (!trovato) {
            var lettura = new ChecklistFragment2.ReadingEntry();
            lettura.Id = idPuntatoreID;
            lettura.Title = ordine;
            lettura.Kind = indirizzo;
            lettura.Created = data;
            lettura.Priority = valore;
            Presenze.Add(lettura);
        }

        // Rebuilding the list makes the new quantity appear on its row.
        CompilaElencoMerci(AppState2.GetFirstRecord().Items[posAltreMerci]);
    }
    #endregion

    #region Barra di Navigazione ID
    /// <summary>
    /// Compila l'elenco delle righe dell'articolo, riportando le quantità lette presenti in 'Presenze'
    /// </summary>
    private void CompilaElencoMerci(AppState2.Item articolo) {
        righe.Clear();

        foreach (var dettaglio in articolo.Details) {
            var riga = new OrderHeader();
            riga.OrderCode = dettaglio.Code;
            riga.Customer = dettaglio.Reference;
            riga.Address = dettaglio.AddressLine1;
            riga.DocDate = dettaglio.Date;

            // Only the first matching reading is used, which is enough as long as AggiornaLettura
            // keeps one entry per key.
            foreach (var p in Presenze) {
                if (p.Id == articolo.Id && p.Title == dettaglio.Code && p.Kind == dettaglio.AddressLine1 && p.Created == dettaglio.Date) {
                    riga.ID = p.Priority;
                    break;
                }
            }

            righe.Add(riga);
        }

        rootView.FindViewById<ListView>(Resource.Id.lswElenco).Adapter
            = new TotalRowAdapter(Home, righe);
    }

    /// <summary>
    /// Articolo successivo della serie, lo propone all'utente
    /// </summary>
    private void SuccessivoArticoloLetto() {
        // Moving past the last item wraps to the first; PrecedenteArticoloLetto wraps the other
        // way.
        if (posAltreMerci == AppState2.GetFirstRecord().Items.Count - 1)
            posAltreMerci = 0;
        else
            posAltreMerci = posAltreMerci + 1;
        CaricaPresenza();
    }

    /// <summary>
    /// Articolo precedente della serie, lo propone all'utente
    /// </summary>
    private void PrecedenteArticoloLetto() {
        if (posAltreMerci == 0)
            posAltreMerci = AppState2.GetFirstRecord().Items.Count - 1;
        else
            posAltreMerci = posAltreMerci - 1;
        CaricaPresenza();
    }

    #endregion
}///fine
