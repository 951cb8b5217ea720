using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using PointF = System.Drawing.PointF;
using AlertDialog = Android.App.AlertDialog;

class WizardController
{
    //public fields
    public delegate void CompletionCallback();
    public CompletionCallback Completed;  //Indica l'avvenuta esecuzione rilevazioni

    public enum LoadMode
    {
        First = 0,            //Indica che l'utente è venuto in questa pagina da "Esito con domanda"
        Second = 1,           //Indica che l'utente è venuto in questa pagina da "OperaEsito"
        Third = 2,            //Indica che l'utente è venuto in questa pagina da "RilevazioniV5"
    };

    //private fields
    private List<SelneRex.Structs.ElementoDaEsitare> itemsToComplete = new List<SelneRex.Structs.ElementoDaEsitare>();  //Contiene gli elementi da esitare. È uguale per tutte e tre le visualizzazioni
    private List<WizardController.NavigationStep> steps = new List<WizardController.NavigationStep>();  //Contiene l'ordine delle pagine da visualizzare
    private LoadMode loadMode;
    private NavigationStep currentStep;
    private string footerText = "";
    private decimal amountFirst;
    private decimal amountSecond;
    private decimal amountThird;
    private string signatureText = "";
    private PointF[] signaturePoints = new PointF[] { };
    private Bitmap signatureBitmap;
    private List<SelneRex.Structs.Immagine> frontImages = new List<SelneRex.Structs.Immagine>();
    private List<SelneRex.Structs.Immagine> backImages = new List<SelneRex.Structs.Immagine>();
    private string overviewText = "";
    private string headerText = "";
    private List<string> attachments = new List<string>();

    //private nested data types
    private enum StepTarget
    {
        Start = 0,
        Header = 1,
        Overview = 2,
        None = 3,
        Amount = 4,
        Signature = 5,
        FrontImages = 6,
        BackImages = 7,
        Attachments = 8,
        Footer = 9,
        Details = 10,
    }

    /// <summary>
    /// Each step is a value copy, so a step cannot be changed in place once added; navigation
    /// compares steps only by Target.
    /// </summary>
    private struct NavigationStep
    {
        //public fields
        public StepTarget Target;  //Indica la finestra da mostrare
        /// <summary>
        /// True when the matching setting is not Grid and false when it is Grid. The footer step is
        /// always added with false and the details step with true. Amount steps carry it, but it is
        /// not passed to the amount page.
        /// </summary>
        public bool Visible;
    }




    //public methods

    //Questo metodo inizializza la pagina di esito in base alla provenienza dalla finestra "Esito con domanda"
    [Obsolete]
    public void LoadItemsFirstMode(List<SelneRex.Structs.ElementoDaEsitare> items)
    {
        //Setto la provenienza
        loadMode = LoadMode.First;

        //Carico le operazioni da esitare in un campo globale interno
        itemsToComplete.Clear();
        foreach (SelneRex.Structs.ElementoDaEsitare eledacom in items)
            itemsToComplete.Add(eledacom);

        //Compilo l'elenco delle pagine e il visitato
        BuildStepsFirstMode();

        //Seleziono la prima pagina sulla quale iniziare
        currentStep = steps[0];

        //Creo manualmente il codice per mostrare la prima finestra
        ShowCurrentStep();
    }


    //Questo metodo inizializza la pagina di esito in base alla provenienza dalla finestra "RilevazioniV5"
    [Obsolete]
    public void LoadItemsSecondMode(List<SelneRex.Structs.ElementoDaEsitare> items)
    {
        //Setto la provenienza
        loadMode = LoadMode.Third;

        //Carico le operazioni da esitare in un campo globale interno
        itemsToComplete.Clear();
        foreach (SelneRex.Structs.ElementoDaEsitare eledacom in items)
            itemsToComplete.Add(eledacom);

        //Compilo l'elenco delle pagine e il visitato
        BuildStepsSecondMode();

        //Seleziono la prima pagina sulla quale iniziare
        currentStep = steps[0];

        //Creo manualmente il codice per mostrare la prima finestra
        ShowCurrentStep();
    }


    //Questo metodo inizializza la pagina di esito in base alla provenienza dalla finestra "OperaEsito"
    [Obsolete]
    public void LoadItemsThirdMode(List<SelneRex.Structs.ElementoDaEsitare> items)
    {
        //Setto la provenienza
        loadMode = LoadMode.Second;

        //Carico le operazioni da esitare in un campo globale interno
        itemsToComplete.Clear();
        foreach (SelneRex.Structs.ElementoDaEsitare eledacom in items)
            itemsToComplete.Add(eledacom);

        //Compilo l'elenco delle pagine e il visitato
        BuildStepsThirdMode();

        //Seleziono la prima pagina sulla quale iniziare
        currentStep = steps[0];

        //Creo manualmente il codice per mostrare la prima finestra
        ShowCurrentStep();
    }


    // private methods

    private void BuildStepsFirstMode()
    {
        //Compilo la lista delle pagine da visitare
        steps.Clear();

        // The Amount step is added at most once. The loop stops at the first item whose looked-up
        // value is non-zero, so with three items where only the second qualifies, a single Amount
        // step follows the second item's check.
        if (FeatureFlags.EndMode != FeatureFlags.ViewMode.List)             //Se la geolocalizzazione è diversa da OFF
        {
            foreach (SelneRex.Structs.ElementoDaEsitare eledacont in itemsToComplete)
            {
                // Only one of these two theme checks can match for a given theme. If the theme is
                // neither Dark nor c, no item ever adds an Amount step.
                if (FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.Dark)                                    //Se si tratta di una rilevazione
                {
                    if (AppState2.FindDetail(eledacont.IdOperazione, eledacont.IdDettaglio, eledacont.DocumentoTipo,
                        eledacont.DocumentoNumero, eledacont.DocumentoData).Amount != 0)
                    {
                        // This test is the inverse of the one in the visit branch, and both give
                        // the same result: Grid gives false, anything else gives true.
                        if (FeatureFlags.EndMode != FeatureFlags.ViewMode.Grid)           //Se geolocalizzazione nel dettaglio diverso da OBBLIGATORIA
                            AddStep(StepTarget.Amount, true);
                        else
                            AddStep(StepTarget.Amount, false);

                        //E' inutile fare il resto, visto che al massimo seleziono la geolocalizzazione
                        break;
                    }
                }
                if (FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.c)                                    //Se si tratta di una visita
                {
                    if (AppState2.FindItem(eledacont.IdOperazione, eledacont.IdDettaglio).MinimumHours != 0)
                    {
                        if (FeatureFlags.EndMode == FeatureFlags.ViewMode.Grid)                       //Se geolocalizzazione obbligatoria
                            AddStep(StepTarget.Amount, false);
                        else
                            AddStep(StepTarget.Amount, true);

                        //E' inutile fare il resto, visto che al massimo seleziono la geolocalizzazione
                        break;
                    }
                }
            }
        }

        // The Count == 1 test comes first in the &&, so when several items are being completed the
        // pages for a single item are skipped. The per-item indexing below it is only reached when
        // exactly one item exists.
        if (FeatureFlags.ActiveMode != FeatureFlags.ViewMode.List && itemsToComplete.Count == 1)            //Se i dati di lettura del dettaglio sono diversi da OFF ed è un'operazione singola
            if (FeatureFlags.ActiveMode != FeatureFlags.ViewMode.Grid)                //Se dati di lettura del dettaglio non è obbligatoria
                AddStep(StepTarget.FrontImages, true);
            else
                AddStep(StepTarget.FrontImages, false);

        // itemsToComplete[0] is only read after Count == 1 has passed, so an empty list never
        // reaches it.
        if (FeatureFlags.PreviousMode != FeatureFlags.ViewMode.List && itemsToComplete.Count == 1)            //Se gli esiti con acquisizione foto documento sono diversi da OFF ed è un'operazione singola
            if (itemsToComplete[0].AcquisizioneFotoDocumento)       //Se l'esito corrente richiede l'acquisizione di foto di documento
                if (FeatureFlags.PreviousMode == FeatureFlags.ViewMode.Grid)            //Se l'acquisizione foto è obbligatoria
                    AddStep(StepTarget.BackImages, false);          //Aggiungo campo acquisizione foto documento alla lista
                else
                    AddStep(StepTarget.BackImages, true);          //Aggiungo campo acquisizione foto documento alla lista

        if (FeatureFlags.NextMode != FeatureFlags.ViewMode.List && itemsToComplete.Count == 1)            //Se i dati del dettaglio sono diversi da OFF ed è un'operazione singola
            if (FeatureFlags.NextMode != FeatureFlags.ViewMode.Grid)                //Se i dati del dettaglio non sono obbligatori
                AddStep(StepTarget.Attachments, true);
            else
                AddStep(StepTarget.Attachments, false);

        // The note setting adds a Signature step whatever the item count, so the signature page
        // also appears when several items are completed together.
        if (FeatureFlags.CurrentMode != FeatureFlags.ViewMode.List)            //Se le note sono diverse da OFF
        {
            if (FeatureFlags.CurrentMode == FeatureFlags.ViewMode.Grid)                //Se note obblogatorie
                AddStep(StepTarget.Signature, false);              //Aggiungo campo note alla lista
            else
                AddStep(StepTarget.Signature, true);              //Aggiungo campo note alla lista
        }

        //Aggiungo la pagina del riepilogo in qualunque caso ed in fondo all'elenco
        AddStep(StepTarget.Footer, false);
        // Footer and Details are always the last two steps. The list is therefore never empty, and
        // steps[0] in the load methods cannot fail. Details is the page that raises Completed.
        AddStep(StepTarget.Details, true);
    }


    //Questo metodo inizializza la pagina di esito in base alla provenienza dalla finestra "RilevazioniV5"
    private void BuildStepsSecondMode()
    {
        //Compilo la lista delle pagine da visitare
        steps.Clear();

        //Aggiungo la prima pagina in qualunque caso ed in cima all'elenco
        AddStep(StepTarget.Overview, true);

        // The same Amount rules apply here as in BuildStepsFirstMode, but they come after the
        // Overview step, so Overview is always page 1 in this mode.
        if (FeatureFlags.EndMode != FeatureFlags.ViewMode.List)                         //Se la geolocalizzazione è diversa da OFF
        {
            foreach (SelneRex.Structs.ElementoDaEsitare eledacont in itemsToComplete)
            {
                if (FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.Dark)                                    //Se si tratta di una rilevazione
                {
                    if (AppState2.FindDetail(eledacont.IdOperazione, eledacont.IdDettaglio, eledacont.DocumentoTipo,
                        eledacont.DocumentoNumero, eledacont.DocumentoData).Amount != 0)
                    {
                        if (FeatureFlags.EndMode != FeatureFlags.ViewMode.Grid)           //Se geolocalizzazione nel dettaglio diverso da OBBLIGATORIA
                            AddStep(StepTarget.Amount, true);
                        else
                            AddStep(StepTarget.Amount, false);

                        //E' inutile fare il resto, visto che al massimo seleziono la geolocalizzazione
                        break;
                    }
                }
                if (FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.c)                                    //Se si tratta di una visita
                {
                    if (AppState2.FindItem(eledacont.IdOperazione, eledacont.IdDettaglio).MinimumHours != 0)
                    {
                        if (FeatureFlags.EndMode == FeatureFlags.ViewMode.Grid)                       //Se geolocalizzazione obbligatoria
                            AddStep(StepTarget.Amount, false);
                        else
                            AddStep(StepTarget.Amount, true);

                        //E' inutile fare il resto, visto che al massimo seleziono la geolocalizzazione
                        break;
                    }
                }
            }
        }

        // This mode reads PendingMode and DefaultMode where the first mode reads ActiveMode and
        // PreviousMode. Keep the two methods separate when editing.
        if (FeatureFlags.PendingMode != FeatureFlags.ViewMode.List && itemsToComplete.Count == 1)            //Se i dati di sgancio del dettaglio sono diversi da OFF ed è un'operazione singola
            if (FeatureFlags.PendingMode != FeatureFlags.ViewMode.Grid)                //Se dati di sgancio del dettaglio non è obbligatoria
                AddStep(StepTarget.FrontImages, true);
            else
                AddStep(StepTarget.FrontImages, false);

        if (FeatureFlags.DefaultMode != FeatureFlags.ViewMode.List && itemsToComplete.Count == 1)            //Se gli esiti con acquisizione foto documento sono diversi da OFF ed è un'operazione singola
            if (itemsToComplete[0].AcquisizioneFotoDocumento)       //Se l'esito corrente richiede l'acquisizione di foto di documento
                if (FeatureFlags.DefaultMode == FeatureFlags.ViewMode.Grid)            //Se l'acquisizione foto è obbligatoria
                    AddStep(StepTarget.BackImages, false);          //Aggiungo campo acquisizione foto documento alla lista
                else
                    AddStep(StepTarget.BackImages, true);          //Aggiungo campo acquisizione foto documento alla lista

        if (FeatureFlags.NextMode != FeatureFlags.ViewMode.List && itemsToComplete.Count == 1)            //Se i dati del dettaglio sono diversi da OFF ed è un'operazione singola
            if (FeatureFlags.NextMode != FeatureFlags.ViewMode.Grid)                //Se i dati del dettaglio non sono obbligatori
                AddStep(StepTarget.Attachments, true);
            else
                AddStep(StepTarget.Attachments, false);

        if (FeatureFlags.CurrentMode != FeatureFlags.ViewMode.List)            //Se le note sono diverse da OFF
        {
            if (FeatureFlags.CurrentMode == FeatureFlags.ViewMode.Grid)                //Se note obblogatorie
                AddStep(StepTarget.Signature, false);              //Aggiungo campo note alla lista
            else
                AddStep(StepTarget.Signature, true);              //Aggiungo campo note alla lista
        }

        //Aggiungo la pagina del riepilogo in qualunque caso ed in fondo all'elenco
        AddStep(StepTarget.Footer, false);
        AddStep(StepTarget.Details, true);
    }


    //Questo metodo inizializza la pagina di esito in base alla provenienza dalla finestra "OperaEsito"
    private void BuildStepsThirdMode()
    {
        //Compilo la lista delle pagine da visitare
        steps.Clear();

        //Aggiungo la prima pagina in qualunque caso ed in cima all'elenco
        AddStep(StepTarget.Header, true);

        // This mode never adds Amount or Signature steps, so the amount and signature fields keep
        // their initial values and are passed to Details unchanged.
        if (FeatureFlags.LastMode != FeatureFlags.ViewMode.List && itemsToComplete.Count == 1)            //Se i dati di potenziale del dettaglio sono diversi da OFF ed è un'operazione singola
            if (FeatureFlags.LastMode != FeatureFlags.ViewMode.Grid)                //Se dati di potenziale del dettaglio non è obbligatoria
                AddStep(StepTarget.FrontImages, true);
            else
                AddStep(StepTarget.FrontImages, false);

        // The test is inverted compared with the other modes, and the outcome is the same: Grid
        // gives false, anything else gives true.
        if (FeatureFlags.FallbackMode != FeatureFlags.ViewMode.List && itemsToComplete.Count == 1)            //Se gli esiti con acquisizione foto documento sono diversi da OFF ed è un'operazione singola
            if (itemsToComplete[0].AcquisizioneFotoDocumento)       //Se l'esito corrente richiede l'acquisizione di foto di documento
                if (FeatureFlags.FallbackMode != FeatureFlags.ViewMode.Grid)            //Se l'acquisizione foto non è obbligatoria
                    AddStep(StepTarget.BackImages, true);          //Aggiungo campo acquisizione foto documento alla lista
                else
                    AddStep(StepTarget.BackImages, false);          //Aggiungo campo acquisizione foto documento alla lista

        if (FeatureFlags.NextMode != FeatureFlags.ViewMode.List && itemsToComplete.Count == 1)            //Se i dati del dettaglio sono diversi da OFF ed è un'operazione singola
            if (FeatureFlags.NextMode != FeatureFlags.ViewMode.Grid)                //Se i dati del dettaglio non sono obbligatori
                AddStep(StepTarget.Attachments, true);
            else
                AddStep(StepTarget.Attachments, false);

        //Aggiungo la pagina del riepilogo in qualunque caso ed in fondo all'elenco
        AddStep(StepTarget.Footer, false);
        AddStep(StepTarget.Details, true);
    }


    /// <summary>
    /// Order of calls is page order. Navigation looks steps up by Target, so a target added twice
    /// would always resolve to its first occurrence.
    /// </summary>
    private void AddStep(StepTarget target, bool visible)
    {
        NavigationStep struc = new NavigationStep();
        struc.Target = target;
        struc.Visible = visible;
        this.steps.Add(struc);
    }


    //Questo metodo mostra quali controlli sono richiesti
    [Obsolete]
    private void ShowCurrentStep()
    {
        //Ricavo alcune info che mi servono per la creazione del messaggio di warning
        bool PortataRichiesta = false, ActualPortataViewVisible = false, NecessarioInserireDatiViraggio = false;
        decimal TotaleOreMinimo = 0.0M, TotaleOreMassimo = 0.0M;
        string NumeroSerie = "";

        // Both branches read itemsToComplete[0], so an empty item list throws here for these two
        // themes. With several items, only the first one supplies the values shown on the amount
        // page.
        if (FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.Dark)
        {
            var eleinfo = AppState2.FindDetail(itemsToComplete[0].IdOperazione, itemsToComplete[0].IdDettaglio, itemsToComplete[0].DocumentoTipo, itemsToComplete[0].DocumentoNumero, itemsToComplete[0].DocumentoData);
            NumeroSerie = eleinfo.Reference;
            TotaleOreMinimo = eleinfo.Amount;
            TotaleOreMassimo = eleinfo.Total;
            PortataRichiesta = TextParser.ParseFlag(eleinfo.FirstFlag);
            ActualPortataViewVisible = TextParser.ParseFlag(eleinfo.SecondFlag);
            NecessarioInserireDatiViraggio = TextParser.ParseFlag(eleinfo.ThirdFlag);
        }
        if (FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.c)
        {
            var eleinfo2 = AppState2.FindItem(itemsToComplete[0].IdOperazione, itemsToComplete[0].IdDettaglio);
            NumeroSerie = eleinfo2.SerialNumber;
            TotaleOreMinimo = eleinfo2.MinimumHours;
            TotaleOreMassimo = eleinfo2.MaximumHours;
            PortataRichiesta = TextParser.ParseFlag(eleinfo2.FlowRequired);
            ActualPortataViewVisible = TextParser.ParseFlag(eleinfo2.ActualFlowVisible);
            NecessarioInserireDatiViraggio = TextParser.ParseFlag(eleinfo2.TurnDataRequired);
        }

        //Ricavo il numero della pagina corrente
        int numeroPagina = 0;
        // The page number is 1-based: the third step of five shows as 3 with a total of 5. The
        // total counts every step, including steps whose Visible flag is false.
        for (int i = 0; i < steps.Count; i++)
        {
            if (steps[i].Target == currentStep.Target)                    //Se il codice preso dall'elenco delle pagine da mostrare è uguale a quello impostato come pagina corrente
            {
                // If currentStep is not found in steps, the page number stays 0.
                numeroPagina = i + 1;
                break;
            }
        }

        string SAPMsgLbl = "";                  //Compongo messaggio di warning
        // The label names the single item, or gives the item count when several items are
        // completed at once. The single-item branch reads itemsToComplete[0], which is safe only
        // because Count is 1 there.
        if (itemsToComplete.Count == 1)                     //Se si sta cercando di esitare un medoto singolo
            SAPMsgLbl = ViewHelper.Translate(StringResources.Lookup(44541)) + StringResources.Lookup(44609) + AppState2.FindItem(itemsToComplete[0].IdOperazione, itemsToComplete[0].IdDettaglio).Title;
        else
            SAPMsgLbl = ViewHelper.Translate(StringResources.Lookup(44862)) + StringResources.Lookup(44877) + itemsToComplete.Count.ToString() + StringResources.Lookup(44609) + ViewHelper.Translate(StringResources.Lookup(44930));

        // Each page is built from the stored fields, so returning to a page shows what the user
        // entered before. A None target pushes nothing and leaves the wizard on the current page.
        switch (currentStep.Target)
        {
            case StepTarget.Amount:
                FragmentNavigator.Push(new AmountFragment(ViewHelper.Translate(StringResources.Lookup(44946)), SAPMsgLbl, numeroPagina, steps.Count, NumeroSerie, TotaleOreMinimo,
                    TotaleOreMassimo, PortataRichiesta, ActualPortataViewVisible,
                    NecessarioInserireDatiViraggio, amountFirst, amountSecond, amountThird)
                {
                    Listener = new AmountFragment.AmountListener(OnAmountResult),
                });
                break;
            case StepTarget.Signature:
                FragmentNavigator.Push(new LabelFragment(ViewHelper.Translate(StringResources.Lookup(44946)), SAPMsgLbl, numeroPagina, steps.Count, currentStep.Visible, signatureText, signaturePoints)
                {
                    Listener = new LabelFragment.LabelListener(OnSignatureResult),
                });
                break;
            case StepTarget.BackImages:
                FragmentNavigator.Push(new ImagePickerFragment2(ViewHelper.Translate(StringResources.Lookup(44946)), ViewHelper.Translate(StringResources.Lookup(44973)), SAPMsgLbl, numeroPagina, steps.Count, currentStep.Visible, backImages, true)
                {
                    Callback = new ImagePickerFragment2.SelectionCallback(OnBackImagesResult),
                });
                break;
            case StepTarget.FrontImages:
                FragmentNavigator.Push(new ImagePickerFragment2(ViewHelper.Translate(StringResources.Lookup(44946)), ViewHelper.Translate(StringResources.Lookup(44999)), SAPMsgLbl, numeroPagina, steps.Count, currentStep.Visible, frontImages, false)
                {
                    Callback = new ImagePickerFragment2.SelectionCallback(OnFrontImagesResult),
                });
                break;

            case StepTarget.Attachments:
                FragmentNavigator.Push(new AttachmentsFragment(ViewHelper.Translate(StringResources.Lookup(44946)), SAPMsgLbl, numeroPagina, steps.Count, currentStep.Visible, attachments)
                {
                    Listener = new AttachmentsFragment.AttachmentsListener(OnAttachmentsResult),
                });
                break;
            case StepTarget.Header:
                FragmentNavigator.Push(new SelectionFragment(ViewHelper.Translate(StringResources.Lookup(44946)), ViewHelper.Translate(StringResources.Lookup(45017)), SAPMsgLbl, numeroPagina, steps.Count, FeatureFlags.ItemKind.Video, headerText, true)
                {
                    Callback = new SelectionFragment.SelectionCallback(OnHeaderResult),
                });
                break;
            case StepTarget.Overview:
                FragmentNavigator.Push(new SelectionFragment(ViewHelper.Translate(StringResources.Lookup(44946)), ViewHelper.Translate(StringResources.Lookup(43039)), SAPMsgLbl, numeroPagina, steps.Count,
                    FeatureFlags.ItemKind.Document, overviewText, true)
                {
                    Callback = new SelectionFragment.SelectionCallback(OnOverviewResult),
                });
                break;
            case StepTarget.Footer:
                FragmentNavigator.Push(new TextEntryFragment(ViewHelper.Translate(StringResources.Lookup(44946)), SAPMsgLbl, numeroPagina, steps.Count, footerText)
                {
                    OnResult = new TextEntryFragment.TextResultCallback(OnFooterResult),
                });
                break;
            case StepTarget.Details:
                // Details receives every collected value and the load mode, so any new field
                // gathered by a page must also be passed here.
                FragmentNavigator.Push(new DetailsFragment(ViewHelper.Translate(StringResources.Lookup(44946)), SAPMsgLbl, numeroPagina, steps.Count, itemsToComplete, loadMode, footerText, amountFirst, amountSecond, amountThird, signatureText, signaturePoints,
                    signatureBitmap, backImages, frontImages, overviewText, headerText, attachments)
                {
                    Listener = new DetailsFragment.DetailsListener(OnDetailsResult),
                });
                break;
            case StepTarget.None:
                break;
        }
    }


    //Questo metodo assegna i valori impostati dall'utente
    [Obsolete]
    private void OnAmountResult(bool goBack, decimal first, decimal second, decimal third)
    {
        // Values are stored before moving in either direction, so going back keeps what was typed
        // on this page.
        this.amountFirst = first;
        this.amountSecond = second;
        this.amountThird = third;

        if (!goBack)
            MoveToNextStep();
        else
            this.MoveToPreviousStep();

        // The next page is pushed after the move. On the last step MoveToNextStep leaves
        // currentStep unchanged, so the same page is pushed again.
        ShowCurrentStep();
    }


    //Questo metodo assegna i valori di scarabocchio impostati dall'utente
    [Obsolete]
    private void OnSignatureResult(bool goBack, string text, PointF[] points, Bitmap bitmap)
    {
        this.signatureText = text;
        this.signaturePoints = points;
        this.signatureBitmap = bitmap;

        if (!goBack)
            MoveToNextStep();
        else
            this.MoveToPreviousStep();

        ShowCurrentStep();
    }


    //Questo metodo assegna i valori di acquisizione di foto
    [Obsolete]
    private void OnFrontImagesResult(bool goBack, List<SelneRex.Structs.Immagine> images)
    {
        // The field list is refilled rather than replaced, so the instance handed to later pages
        // stays the same.
        this.frontImages.Clear();
        foreach (SelneRex.Structs.Immagine elein in images)
        {
            this.frontImages.Add(elein);
        }

        if (!goBack)
            MoveToNextStep();
        else
            this.MoveToPreviousStep();

        ShowCurrentStep();
    }


    //Questo metodo assegna i valori di acquisizione di foto di documento
    [Obsolete]
    private void OnBackImagesResult(bool goBack, List<SelneRex.Structs.Immagine> images)
    {
        this.backImages.Clear();
        foreach (SelneRex.Structs.Immagine elein in images)
        {
            this.backImages.Add(elein);
        }

        if (!goBack)
            MoveToNextStep();
        else
            this.MoveToPreviousStep();

        ShowCurrentStep();
    }


    //Questo metodo assegna i valori acquisiti dagli strumenti di misura
    [Obsolete]
    private void OnAttachmentsResult(bool goBack, List<string> values)
    {
        this.attachments.Clear();
        foreach (string elein in values)
        {
            this.attachments.Add(elein);
        }

        if (!goBack)
            MoveToNextStep();
        else
            this.MoveToPreviousStep();

        ShowCurrentStep();
    }


    //Questo metodo assegna il valore scelto dall'utente
    [Obsolete]
    private void OnHeaderResult(bool goBack, string value)
    {
        this.headerText = value;

        if (!goBack)
            MoveToNextStep();
        else
            this.MoveToPreviousStep();

        ShowCurrentStep();
    }


    //Questo metodo assegna il valore scelto dall'utente
    [Obsolete]
    private void OnOverviewResult(bool goBack, string value)
    {
        this.overviewText = value;

        if (!goBack)
            MoveToNextStep();
        else
            this.MoveToPreviousStep();

        ShowCurrentStep();
    }


    //Questo metodo assegna il testo inserito dall'utente
    [Obsolete]
    private void OnFooterResult(bool goBack, string text)
    {
        footerText = text;

        if (!goBack)
            MoveToNextStep();
        else
            this.MoveToPreviousStep();

        ShowCurrentStep();
    }


    /// <summary>
    /// Only this handler ends the wizard. Confirming raises Completed, or does nothing when no
    /// handler is attached, and leaves currentStep where it is.
    /// </summary>
    [Obsolete]
    private void OnDetailsResult(bool goBack)
    {
        if (goBack)
        {
            //Torno alla pagina precedente
            this.MoveToPreviousStep();
            // After going back from Details, the previous page is rebuilt from the stored fields.
            ShowCurrentStep();
        }
        else
        {
            //Invoco l'evento di fine esiti eseguiti
            if (Completed != null)
                Completed();
        }
    }


    //Mostro la pagina successiva
    private void MoveToNextStep()
    {
        // The current position is found by searching for its Target, so it costs one scan of the
        // list. At the end of the list currentStep is left as is.
        for (int q = 0; q < this.steps.Count; q++)
        {
            if (this.steps[q].Target == currentStep.Target)
            {
                if (q != this.steps.Count - 1)            //Se non sono alla fine della lista delle pagine visualizzabili
                    currentStep = this.steps[q + 1];
                return;
            }
        }
    }


    //Mostro la pagina precedente
    private void MoveToPreviousStep()
    {
        for (int q = 0; q < steps.Count; q++)
        {
            if (steps[q].Target == currentStep.Target)                    //Se ho trovato la pagina corrente
            {
                // On the first step, going back leaves currentStep unchanged, and the caller shows
                // the same page again.
                if (q != 0)                                                 //Se posso tornare alla pagina precedente
                    currentStep = steps[q - 1];           //Viene preso l'elemento precedente a quello che sto considerando
                return;
            }
        }
    }

}
