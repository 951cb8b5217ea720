/// <summary>
/// Drives a multi-step wizard whose steps depend on which Begin method is called and on
/// FeatureFlags view modes, pushing one fragment per step through FragmentNavigator. Each Begin
/// method stores the operation and detail ids and a SaveMode, rebuilds steps and shows the first
/// one. Each fragment callback saves its result into a field, moves currentStep forward or back and
/// shows the new step. The final Photo step packs the stored document fields into pendingItems and
/// hands them, with every other stored answer, to a DetailsFragment; a forward result from that
/// fragment invokes OnCompleted.
/// </summary>
internal class FieldEditor {
    /// <summary>
    /// Invoked with no arguments when the details step reports forward; if it is null, completion
    /// has no effect.
    /// </summary>
    public FieldEditor.CompletedHandler OnCompleted;
    /// <summary>
    /// Copy of the displayed step, located in steps by its Field, so each Field may appear at most
    /// once in a list.
    /// </summary>
    private FieldEditor.FieldState currentStep;
    /// <summary>
    /// Passed to DetailsFragment cast to WizardController.LoadMode, so the numeric value 0, 1 or 2
    /// carries over unchanged.
    /// </summary>
    private FieldEditor.SaveMode saveMode;
    /// <summary>
    /// Copied with operationId into the pending item built on the Photo step.
    /// </summary>
    private short detailId;
    private short operationId;
    private decimal firstAmount;
    private decimal secondAmount;
    private decimal thirdAmount;
    /// <summary>
    /// Signature image from the Remarks step, passed on to DetailsFragment.
    /// </summary>
    private Android.Graphics.Bitmap signatureBitmap;
    [System.ObsoleteAttribute]
    public void BeginCreate(short operationId, short detailId) {
        // The ids must be set before the wizard reaches the Photo step, which reads them when it
        // builds the pending item.
        this.operationId = operationId;
        this.detailId = detailId;
        // The three Begin methods differ only in this mode and in which build method fills steps.
        this.saveMode = FieldEditor.SaveMode.Create;
        this.BuildCreateSteps();
        // Title is always first in the create list, so the wizard opens on the document type
        // selection.
        this.currentStep = this.steps[0];
        this.ShowCurrentStep();
    }
    private void BuildCreateSteps() {
        // Each optional step follows one rule: List mode drops the step, Grid adds it with Visible
        // false, and any other mode adds it with Visible true. For example, ActiveMode Grid with
        // the other three modes List gives Title, Code, DocumentType (hidden), Notes and Photo,
        // five steps.
        this.steps.Clear();
        this.AddStep(FieldEditor.FieldKind.Title, true);
        this.AddStep(FieldEditor.FieldKind.Code, true);
        // The flags are read once, here; later changes have no effect until a Begin method
        // rebuilds the list.
        if (FeatureFlags.ActiveMode != FeatureFlags.ViewMode.List) {
            if (FeatureFlags.ActiveMode == FeatureFlags.ViewMode.Grid) {
                this.AddStep(FieldEditor.FieldKind.DocumentType, false);
            } else {
                this.AddStep(FieldEditor.FieldKind.DocumentType, true);
            }
        }
        if (FeatureFlags.PreviousMode != FeatureFlags.ViewMode.List) {
            if (FeatureFlags.PreviousMode == FeatureFlags.ViewMode.Grid) {
                this.AddStep(FieldEditor.FieldKind.DocumentNumber, false);
            } else {
                this.AddStep(FieldEditor.FieldKind.DocumentNumber, true);
            }
        }
        if (FeatureFlags.NextMode != FeatureFlags.ViewMode.List) {
            if (FeatureFlags.NextMode == FeatureFlags.ViewMode.Grid) {
                this.AddStep(FieldEditor.FieldKind.DocumentDate, false);
            } else {
                this.AddStep(FieldEditor.FieldKind.DocumentDate, true);
            }
        }
        if (FeatureFlags.CurrentMode != FeatureFlags.ViewMode.List) {
            if (FeatureFlags.CurrentMode == FeatureFlags.ViewMode.Grid) {
                this.AddStep(FieldEditor.FieldKind.Remarks, false);
            } else {
                this.AddStep(FieldEditor.FieldKind.Remarks, true);
            }
        }
        // Notes and Photo end every list, so the details step is always last and a create list
        // never has fewer than four steps.
        this.AddStep(FieldEditor.FieldKind.Notes, false);
        this.AddStep(FieldEditor.FieldKind.Photo, true);
    }
    [System.ObsoleteAttribute]
    public void BeginUpdate(short operationId, short detailId) {
        this.operationId = operationId;
        this.detailId = detailId;
        this.saveMode = FieldEditor.SaveMode.Delete;
        this.BuildUpdateSteps();
        this.currentStep = this.steps[0];
        this.ShowCurrentStep();
    }
    /// <summary>
    /// Same shape as the create list, with a Description step first, so this list has at least five
    /// steps.
    /// </summary>
    private void BuildUpdateSteps() {
        this.steps.Clear();
        this.AddStep(FieldEditor.FieldKind.Description, true);
        this.AddStep(FieldEditor.FieldKind.Title, true);
        this.AddStep(FieldEditor.FieldKind.Code, true);
        // PendingMode and DefaultMode take the place of ActiveMode and PreviousMode in the create
        // list.
        if (FeatureFlags.PendingMode != FeatureFlags.ViewMode.List) {
            if (FeatureFlags.PendingMode == FeatureFlags.ViewMode.Grid) {
                this.AddStep(FieldEditor.FieldKind.DocumentType, false);
            } else {
                this.AddStep(FieldEditor.FieldKind.DocumentType, true);
            }
        }
        if (FeatureFlags.DefaultMode != FeatureFlags.ViewMode.List) {
            if (FeatureFlags.DefaultMode == FeatureFlags.ViewMode.Grid) {
                this.AddStep(FieldEditor.FieldKind.DocumentNumber, false);
            } else {
                this.AddStep(FieldEditor.FieldKind.DocumentNumber, true);
            }
        }
        if (FeatureFlags.NextMode != FeatureFlags.ViewMode.List) {
            if (FeatureFlags.NextMode == FeatureFlags.ViewMode.Grid) {
                this.AddStep(FieldEditor.FieldKind.DocumentDate, false);
            } else {
                this.AddStep(FieldEditor.FieldKind.DocumentDate, true);
            }
        }
        if (FeatureFlags.CurrentMode != FeatureFlags.ViewMode.List) {
            if (FeatureFlags.CurrentMode == FeatureFlags.ViewMode.Grid) {
                this.AddStep(FieldEditor.FieldKind.Remarks, false);
            } else {
                this.AddStep(FieldEditor.FieldKind.Remarks, true);
            }
        }
        this.AddStep(FieldEditor.FieldKind.Notes, false);
        this.AddStep(FieldEditor.FieldKind.Photo, true);
    }
    [System.ObsoleteAttribute]
    public void BeginDelete(short operationId, short detailId) {
        this.operationId = operationId;
        this.detailId = detailId;
        this.saveMode = FieldEditor.SaveMode.Update;
        this.BuildDeleteSteps();
        this.currentStep = this.steps[0];
        this.ShowCurrentStep();
    }
    /// <summary>
    /// Like the update list, but it opens with Quantity and reads LastMode and FallbackMode for the
    /// DocumentType and DocumentNumber steps.
    /// </summary>
    private void BuildDeleteSteps() {
        this.steps.Clear();
        this.AddStep(FieldEditor.FieldKind.Quantity, true);
        this.AddStep(FieldEditor.FieldKind.Title, true);
        this.AddStep(FieldEditor.FieldKind.Code, true);
        if (FeatureFlags.LastMode != FeatureFlags.ViewMode.List) {
            if (FeatureFlags.LastMode == FeatureFlags.ViewMode.Grid) {
                this.AddStep(FieldEditor.FieldKind.DocumentType, false);
            } else {
                this.AddStep(FieldEditor.FieldKind.DocumentType, true);
            }
        }
        if (FeatureFlags.FallbackMode != FeatureFlags.ViewMode.List) {
            if (FeatureFlags.FallbackMode == FeatureFlags.ViewMode.Grid) {
                this.AddStep(FieldEditor.FieldKind.DocumentNumber, false);
            } else {
                this.AddStep(FieldEditor.FieldKind.DocumentNumber, true);
            }
        }
        if (FeatureFlags.NextMode != FeatureFlags.ViewMode.List) {
            if (FeatureFlags.NextMode == FeatureFlags.ViewMode.Grid) {
                this.AddStep(FieldEditor.FieldKind.DocumentDate, false);
            } else {
                this.AddStep(FieldEditor.FieldKind.DocumentDate, true);
            }
        }
        if (FeatureFlags.CurrentMode != FeatureFlags.ViewMode.List) {
            if (FeatureFlags.CurrentMode == FeatureFlags.ViewMode.Grid) {
                this.AddStep(FieldEditor.FieldKind.Remarks, false);
            } else {
                this.AddStep(FieldEditor.FieldKind.Remarks, true);
            }
        }
        this.AddStep(FieldEditor.FieldKind.Notes, false);
        this.AddStep(FieldEditor.FieldKind.Photo, true);
    }
    private void AddStep(FieldEditor.FieldKind field, bool visible) {
        FieldEditor.FieldState state = default(FieldEditor.FieldState);
        state.Field = field;
        state.Visible = visible;
        this.steps.Add(state);
    }
    [System.ObsoleteAttribute]
    private void ShowCurrentStep() {
        // One-based position for the step counter. For example, in a four-step create list Photo
        // is index 3 and is shown as step 4 of 4.
        int stepNumber = 0;
        for (int index = 0; index < this.steps.Count; index++) {
            if (this.steps[index].Field == this.currentStep.Field) {
                stepNumber = index + 1;
                break;
            }
        }
        // The header stays empty on every step of this wizard.
        string header = "";
        // Category and Reference are never added by the build methods and have no case; reaching
        // one would push nothing.
        switch (this.currentStep.Field) {
        // Cases go by what the code does, not by the field name: Title selects the document type,
        // and Code enters the document number and date.
        case FieldEditor.FieldKind.Title:
            FragmentNavigator.Push(new SelectionFragment(ViewHelper.Localize(StringResources.Lookup(54724)), ViewHelper.Localize(StringResources.Lookup(54784)), header, stepNumber, this.steps.Count, FeatureFlags.ItemKind.Note, this.documentType, true) { Callback = new SelectionFragment.SelectionCallback(this.OnDocumentTypeSelected) });
            return;
        case FieldEditor.FieldKind.Code:
            FragmentNavigator.Push(new DateInputFragment(ViewHelper.Localize(StringResources.Lookup(54724)), header, stepNumber, this.steps.Count, this.documentNumber, this.documentDate) { DateEntered = new DateInputFragment.DateEnteredHandler(this.OnDocumentEntered) });
            return;
        case FieldEditor.FieldKind.Remarks:
            // Remarks collects the signer name and signature points and forwards the step's
            // Visible flag.
            FragmentNavigator.Push(new LabelFragment(ViewHelper.Localize(StringResources.Lookup(54822)), header, stepNumber, this.steps.Count, this.currentStep.Visible, this.signerName, this.signaturePoints) { Listener = new LabelFragment.LabelListener(this.OnSignatureEntered) });
            return;
        case FieldEditor.FieldKind.DocumentNumber:
            // DocumentNumber and DocumentType open the same image picker on separate lists,
            // secondaryImages and primaryImages, with a different last argument.
            FragmentNavigator.Push(new ImagePickerFragment2(ViewHelper.Localize(StringResources.Lookup(54822)), ViewHelper.Localize(StringResources.Lookup(54042)), header, stepNumber, this.steps.Count, this.currentStep.Visible, this.secondaryImages, true) { Callback = new ImagePickerFragment2.SelectionCallback(this.OnSecondaryImagesSelected) });
            return;
        case FieldEditor.FieldKind.DocumentType:
            FragmentNavigator.Push(new ImagePickerFragment2(ViewHelper.Localize(StringResources.Lookup(54822)), ViewHelper.Localize(StringResources.Lookup(54093)), header, stepNumber, this.steps.Count, this.currentStep.Visible, this.primaryImages, false) { Callback = new ImagePickerFragment2.SelectionCallback(this.OnPrimaryImagesSelected) });
            return;
        case FieldEditor.FieldKind.DocumentDate:
            FragmentNavigator.Push(new AttachmentsFragment(ViewHelper.Localize(StringResources.Lookup(54822)), header, stepNumber, this.steps.Count, this.currentStep.Visible, this.attachments) { Listener = new AttachmentsFragment.AttachmentsListener(this.OnAttachmentsSelected) });
            return;
        case FieldEditor.FieldKind.Quantity:
            FragmentNavigator.Push(new SelectionFragment(ViewHelper.Localize(StringResources.Lookup(54822)), ViewHelper.Localize(StringResources.Lookup(54126)), header, stepNumber, this.steps.Count, FeatureFlags.ItemKind.Video, this.quantityChoice, true) { Callback = new SelectionFragment.SelectionCallback(this.OnQuantitySelected) });
            return;
        case FieldEditor.FieldKind.Description:
            FragmentNavigator.Push(new SelectionFragment(ViewHelper.Localize(StringResources.Lookup(54822)), ViewHelper.Localize(StringResources.Lookup(54200)), header, stepNumber, this.steps.Count, FeatureFlags.ItemKind.Document, this.descriptionChoice, true) { Callback = new SelectionFragment.SelectionCallback(this.OnDescriptionSelected) });
            return;
        case FieldEditor.FieldKind.Notes:
            FragmentNavigator.Push(new TextEntryFragment(ViewHelper.Localize(StringResources.Lookup(54822)), header, stepNumber, this.steps.Count, this.notes) { OnResult = new TextEntryFragment.TextResultCallback(this.OnNotesEntered) });
            return;
        case FieldEditor.FieldKind.Photo: {
            // Cleared on each visit, so going back and forward again still yields exactly one item
            // built from the latest document fields.
            this.pendingItems.Clear();
            SelneRex.Structs.ElementoDaEsitare item = default(SelneRex.Structs.ElementoDaEsitare);
            item.IdOperazione = this.operationId;
            item.IdDettaglio = this.detailId;
            item.DocumentoTipo = this.documentType;
            item.DocumentoNumero = this.documentNumber;
            item.DocumentoData = this.documentDate;
            item.AcquisizioneFotoDocumento = true;
            this.pendingItems.Add(item);
            // Every stored answer goes to the details fragment, including the lists this class
            // keeps refilling in place.
            FragmentNavigator.Push(new DetailsFragment(ViewHelper.Localize(StringResources.Lookup(54822)), header, stepNumber, this.steps.Count, this.pendingItems, (WizardController.LoadMode)this.saveMode, this.notes, this.firstAmount, this.secondAmount, this.thirdAmount, this.signerName, this.signaturePoints, this.signatureBitmap, this.secondaryImages, this.primaryImages, this.descriptionChoice, this.quantityChoice, this.attachments) { Listener = new DetailsFragment.DetailsListener(this.OnDetailsResult) });
            return;
        }
        }
    }
    [System.ObsoleteAttribute]
    private void OnDocumentTypeSelected(bool goBack, string value) {
        // Stored before moving, even on back, so the value reappears when the step is shown again.
        this.documentType = value;
        if (!goBack) {
            this.MoveNext();
        } else {
            this.MovePrevious();
        }
        this.ShowCurrentStep();
    }
    [System.ObsoleteAttribute]
    private void OnDocumentEntered(bool goBack, string number, System.DateTime date) {
        // Number and date are kept together because the same fragment edits both and the pending
        // item reads both.
        this.documentNumber = number;
        this.documentDate = date;
        if (!goBack) {
            this.MoveNext();
        } else {
            this.MovePrevious();
        }
        this.ShowCurrentStep();
    }
    [System.ObsoleteAttribute]
    private void OnSignatureEntered(bool goBack, string name, System.Drawing.PointF[] points, Android.Graphics.Bitmap bitmap) {
        this.signerName = name;
        this.signaturePoints = points;
        this.signatureBitmap = bitmap;
        if (!goBack) {
            this.MoveNext();
        } else {
            this.MovePrevious();
        }
        this.ShowCurrentStep();
    }
    [System.ObsoleteAttribute]
    private void OnPrimaryImagesSelected(bool goBack, System.Collections.Generic.List<SelneRex.Structs.Immagine> images) {
        // The field's own list is refilled in place rather than replaced, which keeps the instance
        // that later fragments receive.
        this.primaryImages.Clear();
        foreach (SelneRex.Structs.Immagine image in images) {
            this.primaryImages.Add(image);
        }
        if (!goBack) {
            this.MoveNext();
        } else {
            this.MovePrevious();
        }
        this.ShowCurrentStep();
    }
    [System.ObsoleteAttribute]
    private void OnSecondaryImagesSelected(bool goBack, System.Collections.Generic.List<SelneRex.Structs.Immagine> images) {
        this.secondaryImages.Clear();
        foreach (SelneRex.Structs.Immagine image in images) {
            this.secondaryImages.Add(image);
        }
        if (!goBack) {
            this.MoveNext();
        } else {
            this.MovePrevious();
        }
        this.ShowCurrentStep();
    }
    [System.ObsoleteAttribute]
    private void OnAttachmentsSelected(bool goBack, System.Collections.Generic.List<string> files) {
        // Attachment file names are refilled in place in the same way.
        this.attachments.Clear();
        foreach (string file in files) {
            this.attachments.Add(file);
        }
        if (!goBack) {
            this.MoveNext();
        } else {
            this.MovePrevious();
        }
        this.ShowCurrentStep();
    }
    [System.ObsoleteAttribute]
    private void OnQuantitySelected(bool goBack, string value) {
        this.quantityChoice = value;
        if (!goBack) {
            this.MoveNext();
        } else {
            this.MovePrevious();
        }
        this.ShowCurrentStep();
    }
    [System.ObsoleteAttribute]
    private void OnDescriptionSelected(bool goBack, string value) {
        this.descriptionChoice = value;
        if (!goBack) {
            this.MoveNext();
        } else {
            this.MovePrevious();
        }
        this.ShowCurrentStep();
    }
    [System.ObsoleteAttribute]
    private void OnNotesEntered(bool goBack, string value) {
        this.notes = value;
        if (!goBack) {
            this.MoveNext();
        } else {
            this.MovePrevious();
        }
        this.ShowCurrentStep();
    }
    [System.ObsoleteAttribute]
    private void OnDetailsResult(bool goBack) {
        // Back from details returns to Notes, the previous step in every list. Forward ends the
        // wizard without pushing a fragment.
        if (goBack) {
            this.MovePrevious();
            this.ShowCurrentStep();
            return;
        }
        if (OnCompleted != null) {
            OnCompleted.Invoke();
        }
    }
    private void MoveNext() {
        // Searches by Field. At the last index, or when the Field is absent, currentStep is left
        // unchanged.
        for (int index = 0; index < this.steps.Count; index++) {
            if (this.steps[index].Field == this.currentStep.Field) {
                if (index != this.steps.Count - 1) {
                    this.currentStep = this.steps[index + 1];
                }
                return;
            }
        }
    }
    private void MovePrevious() {
        // At index 0, going back keeps the first step, which ShowCurrentStep then pushes again.
        for (int index = 0; index < this.steps.Count; index++) {
            if (this.steps[index].Field == this.currentStep.Field) {
                if (index != 0) {
                    this.currentStep = this.steps[index - 1];
                }
                return;
            }
        }
    }
    /// <summary>
    /// Rebuilt on each visit to the Photo step, where it holds a single item.
    /// </summary>
    private System.Collections.Generic.List<SelneRex.Structs.ElementoDaEsitare> pendingItems = new System.Collections.Generic.List<SelneRex.Structs.ElementoDaEsitare>();
    /// <summary>
    /// Filled by whichever build method the chosen Begin method calls.
    /// </summary>
    private System.Collections.Generic.List<FieldEditor.FieldState> steps = new System.Collections.Generic.List<FieldEditor.FieldState>();
    private string documentType = "";
    private string documentNumber = "";
    /// <summary>
    /// Starts at DataOra.Blank until the document step reports a date.
    /// </summary>
    private System.DateTime documentDate = SelneRex.Classi.DataOra.Blank;
    private string notes = "";
    private string signerName = "";
    /// <summary>
    /// An empty array rather than null until a signature is entered.
    /// </summary>
    private System.Drawing.PointF[] signaturePoints = new System.Drawing.PointF[0];
    private System.Collections.Generic.List<SelneRex.Structs.Immagine> primaryImages = new System.Collections.Generic.List<SelneRex.Structs.Immagine>();
    private System.Collections.Generic.List<SelneRex.Structs.Immagine> secondaryImages = new System.Collections.Generic.List<SelneRex.Structs.Immagine>();
    private string descriptionChoice = "";
    private string quantityChoice = "";
    private System.Collections.Generic.List<string> attachments = new System.Collections.Generic.List<string>();
    public FieldEditor() {
    }
    public delegate void CompletedHandler();
    private enum FieldKind : int {
        Category = 0,
        Title = 1,
        Code = 2,
        Quantity = 3,
        Description = 4,
        Reference = 5,
        Remarks = 6,
        DocumentType = 7,
        DocumentNumber = 8,
        DocumentDate = 9,
        Notes = 10,
        Photo = 11,
    }
    /// <summary>
    /// Copied by value. MoveNext and MovePrevious compare only Field, never Visible.
    /// </summary>
    private struct FieldState {
        public FieldEditor.FieldKind Field;
        public bool Visible;
    }
    public enum SaveMode : int {
        Create = 0,
        Update = 1,
        Delete = 2,
    }
}
