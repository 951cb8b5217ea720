/*
 * Shows a read-only summary of the first AppState2 record and, when the user confirms, saves it in
 * the background and then moves to a screen chosen by the record's new status. The DataService
 * instance is resolved in OnCreate, bound in OnStart and unbound in OnDestroy; the sign button
 * sends map points through it. Both confirm paths, the checklist screen and the plain dialog, end
 * in a Dichiarazione_Salva overload. That overload queues the work on the thread pool, and
 * Dichiarazione_Salva_2 then disables the confirm button and runs SalvaDati. SalvaDati performs a
 * distance check, then SendReport, then ApplyStatuses, and stops at the first step that fails.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelneRex;
using SelneRex.Classi;
using SelneRex.Structs;
using System;
using System.Collections.Generic;
using System.Threading;

[Obsolete]
class OrderSummaryFragment : Fragment
{
    public delegate void CompletionCallback();
    public CompletionCallback Callback;
    /// <summary>
    /// Typed copy of the host activity, set in OnCreate. Every later method uses it, so the cast
    /// there throws if the host is not a MainActivity.
    /// </summary>
    private MainActivity Activity;
    private View view;
    /// <summary>
    /// One instance per fragment, so the resolve, bind, unbind and SendPoints calls all act on the
    /// same service connection.
    /// </summary>
    private DataService dataService = new DataService();

    [Obsolete]
    public override void OnCreate(Bundle bundle)
    {
        base.OnCreate(bundle);

        Activity = (MainActivity)base.Activity;
        // Resolving happens once, here, before the first bind in OnStart needs it.
        dataService.ResolveServicePackage(Activity);
    }

    [Obsolete]
    public override void OnActivityCreated(Bundle bundle)
    {
        base.OnActivityCreated(bundle);
    }

    [Obsolete]
    public override void OnStart()
    {
        base.OnStart();
        this.dataService.BindService2(Activity);
    }

    [Obsolete]
    public override void OnDestroy()
    {
        base.OnDestroy();
        this.dataService.UnbindService2(Activity);
    }

    [Obsolete]
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        // attachToRoot is false because the framework attaches the returned view to the container
        // itself.
        view = inflater.Inflate(Resource.Layout.V2dFinitoDir, container, false);

        TextView textView = view.FindViewById<TextView>(Resource.Id.textViewInfo);

        Button buttonConferma = view.FindViewById<Button>(Resource.Id.buttonConferma);
        Button buttonElimina = view.FindViewById<Button>(Resource.Id.buttonElimina);
        Button buttonFirma = view.FindViewById<Button>(Resource.Id.buttonFirma);

        buttonConferma.Click += button_Conferma_Click;
        buttonElimina.Click += button_Elimina_Click;
        buttonFirma.Click += button_Firma_Click;

        textView.Text = Dialogs.GetInfoText(AppState.InfoType);

        this.FillData();
        // Before the buttons are spread over the rows, which detaches the hidden ones.
        this.FillView();

        // This must run before DistributeAcrossRows, so the hidden sign button is one of the
        // detached ones.
        if (!FeatureFlags.IsFocused)
        {
            buttonFirma.Visibility = ViewStates.Gone;
        }

        LinearLayout bar = view.FindViewById<LinearLayout>(Resource.Id.MainBar);
        LinearLayout ll = view.FindViewById<LinearLayout>(Resource.Id.footers);

        ButtonLayoutHelper.DistributeAcrossRows(bar, ll, null);

        return view;
    }

    void button_Elimina_Click(object sender, EventArgs e)
    {
        // Leaves this screen without saving anything.
        FragmentNavigator.ReplaceTopTwo(new ExtrasFragment());
    }

    void button_Firma_Click(object sender, EventArgs e)
    {
        bool AttivoIN = false;

        var contratto = AppState2.GetFirstRecord();

        // Both coordinates must be nonzero. A record at (45.1, 0) counts as having no position, so
        // the message is shown and nothing is sent.
        if (((contratto.Latitude != 0) && (contratto.Longitude != 0)))
        {
            AttivoIN = true;
        }

        if (!AttivoIN)
        {
            Dialogs.ShowMessage(Activity, ViewHelper.Translate(StringResources.Lookup(16172)));

            return;
        }

        // The label is the upper-cased translated text, followed by each non-empty part in the
        // order Place, Street, City, District. Each part is prefixed with the same looked-up
        // string. For example, with only Street "A" and City "B" set, the result is TEXT + sep + A
        // + sep + B.
        string TestoInd = ViewHelper.Translate(StringResources.Lookup(16270)).ToUpper();

        if (TextParser.HasText(contratto.Place))
        {
            TestoInd += StringResources.Lookup(16283) + contratto.Place;
        }

        if (TextParser.HasText(contratto.Street))
        {
            TestoInd += StringResources.Lookup(16283) + contratto.Street;
        }

        if (TextParser.HasText(contratto.City))
        {
            TestoInd += StringResources.Lookup(16283) + contratto.City;
        }

        if (TextParser.HasText(contratto.District))
        {
            TestoInd += StringResources.Lookup(16283) + contratto.District;
        }

        // The stops are added first in their stored order and the record's own location last;
        // decimal coordinates are converted to double.
        List<DataService.GeoPoint> LPoint = new List<DataService.GeoPoint>();

        foreach (AppState2.Note p in contratto.Stops)
        {
            LPoint.Add(new DataService.GeoPoint { Label = p.Label, Latitude = (double)p.Latitude, Longitude = (double)p.Longitude });
        }

        LPoint.Add(new DataService.GeoPoint { Label = TestoInd, Latitude = (double)contratto.Latitude, Longitude = (double)contratto.Longitude });

        dataService.SendPoints(Activity, LPoint);
    }

    void button_Conferma_Click(object sender, EventArgs e)
    {
        string messaggio = ViewHelper.Translate(StringResources.Lookup(14341));

        // The checklist screen is used only when the shared flag is on and a Delivery checklist
        // exists for the current code. Its OnSubmit passes the filled items, images and file name.
        // Otherwise the dialog calls the parameterless overload.
        if ((FeatureFlags.IsShared) && (Dialogs.HasChecklist(Dialogs.FilterMode.Delivery, AppState.ChecklistCode)))
        {
            FragmentNavigator.Push(new ChecklistFragment(Dialogs.FilterMode.Delivery, AppState.ChecklistId, AppState.ChecklistCode, AppState.ChecklistVersion, AppState.ChecklistRequired, messaggio, ViewHelper.Translate(StringResources.Lookup(14404))) { OnSubmit = Dichiarazione_Salva });
        }
        else
        {
            new ConfirmDialogLauncher { PositiveCallback = Dichiarazione_Salva }.ShowConfirm(Activity, messaggio);
        }
    }

    private void Dichiarazione_Salva(List<ElementoCheckListValorizzato> Lista, List<Immagine> Immagini, string NomeFileMail)
    {
        // The save runs off the UI thread. The overlay is disposed when Dichiarazione_Salva_2
        // returns or throws.
        ThreadPool.QueueUserWorkItem(o =>
        {
            using (new LoadingOverlay(Activity))
            {
                Dichiarazione_Salva_2(Lista, Immagini, NomeFileMail);
            }
        });
    }

    private void Dichiarazione_Salva()
    {
        ThreadPool.QueueUserWorkItem(o =>
        {
            using (new LoadingOverlay(Activity))
            {
                // The dialog path has no checklist, so it saves with empty lists and an empty file
                // name.
                Dichiarazione_Salva_2(new List<ElementoCheckListValorizzato>(), new List<Immagine>(), "");
            }
        });
    }

    private void Dichiarazione_Salva_2(List<ElementoCheckListValorizzato> Lista, List<Immagine> Immagini, string NomeFileMail)
    {
        // The button stays disabled after a successful save and is re-enabled only on the failure
        // path below.
        Activity.RunOnUiThread(() => { HideButton_Conferma(); });

        bool Esito = this.SalvaDati(Lista, Immagini, NomeFileMail);

        if (!Esito)
        {
            // SalvaDati has already queued its error message, so this only lets the user try
            // again.
            Activity.RunOnUiThread(() => { ShowButton_Conferma(); });

            return;
        }

        // The next screen is chosen from the status the record has after ApplyStatuses. A status
        // outside these three cases leaves this screen in place with the confirm button still
        // disabled. The screens change on the UI thread.
        Activity.RunOnUiThread(() =>
        {
            switch (AppState2.GetFirstRecord().Status)
            {
                case AppState2.RecordType.Open:
                    // Reopening this same fragment rebuilds the summary from the record's updated
                    // state.
                    FragmentNavigator.ReplaceTop(new OrderSummaryFragment());
                    break;
                case AppState2.RecordType.Closed:
                    FragmentNavigator.ReplaceTop(new ChecklistFragment2());
                    break;
                case AppState2.RecordType.Pending:
                    FragmentNavigator.ReplaceTop(new SummaryFragment());
                    break;
            }
        });
    }

    private bool SalvaDati(List<ElementoCheckListValorizzato> Lista, List<Immagine> Immagini, string NomeFileMail)
    {
        // The distance check runs only when the queued flag is on and both current coordinates are
        // nonzero. It also needs the record to have both of its coordinates, checked next.
        if ((FeatureFlags.IsQueued) && (AppState.CurrentLatitude != 0M) && (AppState.CurrentLongitude != 0M))
        {
            var contratto = AppState2.GetFirstRecord();

            if ((contratto.Latitude != 0M) && (contratto.Longitude != 0M))
            {
                double _distanza = Dialogs.DistanceInMeters(AppState.CurrentLatitude, AppState.CurrentLongitude, contratto.Latitude, contratto.Longitude);

                // Only a distance over 1000 m is exported. For example, 1500 m is sent as the
                // decimal 1500 with the record's coordinates, while exactly 1000 m skips the
                // export. A failed export stops the save; a successful one continues to
                // SendReport.
                if (_distanza > 1000.0)
                {
                    ReportDataExporter exporter = new ReportDataExporter();

                    if (!exporter.ExportReportData(Activity, contratto.Id, (decimal)_distanza, contratto.Latitude, contratto.Longitude, StringResources.Lookup(14454)))
                    {
                        Activity.RunOnUiThread(() => { NotificaPosizioneNonConfermata(); });

                        return false;
                    }
                }
            }
        }

        ReportSender classe = new ReportSender();

        // Five of the report lists are always empty here; only the checklist items, images and
        // file name carry data.
        if (classe.SendReport(Activity, AppState2.GetFirstRecord().Id, new List<ReportSender.ReportHeader>(), new List<ReportSender.ReportEntry>(), new List<ReportSender.ReportDetail>(), new List<ReportSender.ReportPhoto>(), new List<ReportSender.ReportTask>(), Lista, Immagini, NomeFileMail) == false)
        {
            Activity.RunOnUiThread(() => { NotificaSalvataggioDatiFallito(); });

            return false;
        }

        // This runs only after the report is sent. The status it leaves on the record decides the
        // next screen in Dichiarazione_Salva_2.
        if (AppState2.ApplyStatuses() == false)
        {
            Activity.RunOnUiThread(() => { NotificaSalvataggioDatiFallito_Ordine(); });

            return false;
        }

        return true;
    }

    private void FillData()
    {
        AppState2.Record ContrattoActual = AppState2.GetFirstRecord();
        // This stays empty when SignedAt is not set, so that row shows a blank value.
        string Sottoscritto = "";

        if (ContrattoActual.SignedAt.IsValorizzata())
        {
            Sottoscritto = ContrattoActual.SignedAt.ToShortDateString() + StringResources.Lookup(14811) + ContrattoActual.SignedAt.ToShortTimeString();
        }

        DetailsBuilder items = new DetailsBuilder();

        // This is the only row built with true as its third argument, and its value is
        // upper-cased.
        items.AddRow(ViewHelper.Translate(StringResources.Lookup(15099)), ViewHelper.Translate(StringResources.Lookup(15108)).ToUpper(), true);
        items.AddRow(ViewHelper.Translate(StringResources.Lookup(14974)), Sottoscritto, false);

        items.AddSeparator();

        items.AddRow(ViewHelper.Translate(StringResources.Lookup(14809)), ContrattoActual.Holder, false);
        items.AddRow(ViewHelper.Translate(StringResources.Lookup(15157)), ContrattoActual.Reference, false);
        items.AddRow(ViewHelper.Translate(StringResources.Lookup(15211)), ContrattoActual.Contact, false);
        items.AddRow(ViewHelper.Translate(StringResources.Lookup(15198)), ContrattoActual.Street, false);
        items.AddRow(ViewHelper.Translate(StringResources.Lookup(15147)), ContrattoActual.City, false);
        items.AddRow(ViewHelper.Translate(StringResources.Lookup(14914)), ContrattoActual.District, false);
        items.AddRow(ViewHelper.Translate(StringResources.Lookup(14938)), ContrattoActual.PostalCode, false);
        items.AddRow(ViewHelper.Translate(StringResources.Lookup(14848)), ContrattoActual.Area, false);
        items.AddRow(ViewHelper.Translate(StringResources.Lookup(15258)), ContrattoActual.Place, false);

        // Each row in this section appears only when its value is nonzero or set, but the
        // separator is added whenever the flag is on, even if no row follows it.
        if (FeatureFlags.IsArchived)
        {
            items.AddSeparator();

            if (ContrattoActual.Amount != 0M)
            {
                items.AddRow(ViewHelper.Translate(StringResources.Lookup(13403)), ViewHelper.FormatNumber(ContrattoActual.Amount, StringResources.Lookup(13423)), false);
            }

            if (ContrattoActual.DurationMinutes != 0)
            {
                items.AddRow(ViewHelper.Translate(StringResources.Lookup(12360)), ContrattoActual.DurationMinutes.ToOreMinuti(), false);
            }

            if (ContrattoActual.ScheduledAt.IsValorizzata())
            {
                items.AddRow(ViewHelper.Translate(StringResources.Lookup(12374)), ContrattoActual.ScheduledAt.ToShortDateTimeString(), false);
            }
        }

        // The remarks section, including its separator, is added only when there is text.
        if (TextParser.HasText(ContrattoActual.Remarks))
        {
            items.AddSeparator();

            items.AddRow(ViewHelper.Translate(StringResources.Lookup(12401)), ContrattoActual.Remarks, false);
        }

        // The ListView is looked up in the view inflated by OnCreateView, so FillData must run
        // after the inflate.
        view.FindViewById<ListView>(Resource.Id.listView).Adapter = new DetailAdapter(Activity, items.Items, 160, 140);
    }

    /// <summary>
    /// Sets the fixed texts of the label and two buttons from string resources.
    /// </summary>
    private void FillView()
    {
        ViewHelper.SetText(view, Resource.Id.textAssicurazione, StringResources.Lookup(12576));
        ViewHelper.SetButtonText(view, Resource.Id.buttonConferma, StringResources.Lookup(12639));
        ViewHelper.SetButtonText(view, Resource.Id.buttonFirma, StringResources.Lookup(12600));
    }

    private void ShowButton_Conferma()
    {
        // This runs on the UI thread through RunOnUiThread from the background save.
        view.FindViewById<Button>(Resource.Id.buttonConferma).Enabled = true;
    }

    private void HideButton_Conferma()
    {
        view.FindViewById<Button>(Resource.Id.buttonConferma).Enabled = false;
    }

    /// <summary>
    /// All three Notifica methods show the same save error, and SalvaDati calls each of them
    /// through RunOnUiThread.
    /// </summary>
    private void NotificaPosizioneNonConfermata()
    {
        Dialogs.ShowSaveError(Activity);
    }

    private void NotificaSalvataggioDatiFallito()
    {
        Dialogs.ShowSaveError(Activity);
    }

    private void NotificaSalvataggioDatiFallito_Ordine()
    {
        Dialogs.ShowSaveError(Activity);
    }
}
