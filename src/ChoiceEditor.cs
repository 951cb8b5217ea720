/// <summary>
/// Runs a fixed five-step wizard by pushing one fragment per step through FragmentNavigator and
/// moving on when that fragment calls back. BuildSteps fills the step list and shows the first
/// step. Each callback stores the fragment's result in a field, moves currentStep forward or back
/// and shows the new step, so answers persist across back-and-forth navigation. A forward result
/// from the last step ends the wizard by invoking OnFinished instead of showing another step.
/// </summary>
internal class ChoiceEditor {
    /// <summary>
    /// Invoked with no arguments when the summary step reports forward; if it is left null,
    /// finishing has no effect.
    /// </summary>
    public ChoiceEditor.FinishedHandler OnFinished;
    /// <summary>
    /// Copy of the step being shown. Its position is found by searching steps for its Kind, so each
    /// Kind may appear at most once in steps.
    /// </summary>
    private ChoiceEditor.ChoiceState currentStep;
    private decimal enteredAmount;
    public void BuildSteps() {
        // Clearing first keeps repeated calls at five steps; stored answers such as selectedChoice
        // and images are not reset here.
        this.steps.Clear();
        this.AddStep(ChoiceEditor.ChoiceKind.Picklist, true);
        this.AddStep(ChoiceEditor.ChoiceKind.Checklist, true);
        this.AddStep(ChoiceEditor.ChoiceKind.TextInput, false);
        this.AddStep(ChoiceEditor.ChoiceKind.NumberInput, false);
        this.AddStep(ChoiceEditor.ChoiceKind.Photo, true);
        // Must follow the adds: steps[0] is the Picklist step, and ShowCurrentStep pushes its
        // fragment.
        this.currentStep = this.steps[0];
        this.ShowCurrentStep();
    }
    private void AddStep(ChoiceEditor.ChoiceKind kind, bool visible) {
        ChoiceEditor.ChoiceState state = default(ChoiceEditor.ChoiceState);
        state.Kind = kind;
        state.Visible = visible;
        this.steps.Add(state);
    }
    private void ShowCurrentStep() {
        // One-based position shown to the user. For example, Photo at index 4 gives step 5 of 5;
        // it stays 0 only if currentStep's Kind is not in steps.
        int stepNumber = 0;
        for (int index = 0; index < this.steps.Count; index++) {
            if (this.steps[index].Kind == this.currentStep.Kind) {
                stepNumber = index + 1;
                break;
            }
        }
        string header = "";
        // Zero means no record is selected, so a localized resource text is used as the header
        // instead of the record's description.
        if (AppState.SelectedRecordId == 0) {
            header = ViewHelper.Localize(StringResources.Lookup(53362));
        } else {
            header = Dialogs.DescribeRecord(AppState.SelectedRecord);
        }
        switch (this.currentStep.Kind) {
        // None and any other unlisted kind push nothing, which leaves the wizard without a step on
        // screen.
        default:
            return;
        case ChoiceEditor.ChoiceKind.Picklist:
            FragmentNavigator.Push(new SelectionFragment(ViewHelper.Localize(StringResources.Lookup(53391)), ViewHelper.Localize(StringResources.Lookup(53410)), header, stepNumber, this.steps.Count, FeatureFlags.ItemKind.Tag, this.selectedChoice, true) { Callback = new SelectionFragment.SelectionCallback(this.OnChoiceSelected) });
            return;
        case ChoiceEditor.ChoiceKind.Checklist:
            FragmentNavigator.Push(new ValueEntryFragment(ViewHelper.Localize(StringResources.Lookup(53391)), header, stepNumber, this.steps.Count, this.enteredValue, this.enteredAmount) { Listener = new ValueEntryFragment.ValueEntryListener(this.OnValueEntered) });
            return;
        case ChoiceEditor.ChoiceKind.TextInput:
            // The TextInput step opens an image picker. Its Visible flag from BuildSteps (false)
            // is forwarded here, the only place this class reads Visible.
            FragmentNavigator.Push(new ImagePickerFragment2(ViewHelper.Localize(StringResources.Lookup(53391)), "", header, stepNumber, this.steps.Count, this.currentStep.Visible, this.images, false) { Callback = new ImagePickerFragment2.SelectionCallback(this.OnImagesSelected) });
            return;
        case ChoiceEditor.ChoiceKind.NumberInput:
            FragmentNavigator.Push(new TextEntryFragment(ViewHelper.Localize(StringResources.Lookup(53391)), header, stepNumber, this.steps.Count, this.notes) { OnResult = new TextEntryFragment.TextResultCallback(this.OnNotesEntered) });
            return;
        case ChoiceEditor.ChoiceKind.Photo:
            // The Photo step shows a summary built from every stored answer.
            FragmentNavigator.Push(new SummaryFragment(ViewHelper.Localize(StringResources.Lookup(53391)), header, stepNumber, this.steps.Count, this.selectedChoice, this.enteredValue, this.enteredAmount, this.images, this.notes) { Listener = new SummaryFragment.SummaryListener(this.OnSummaryResult) });
            return;
        }
    }
    private void OnChoiceSelected(bool goBack, string value) {
        // Stored even when going back, so the selection reappears when this step is shown again.
        this.selectedChoice = value;
        if (!goBack) {
            this.MoveNext();
        } else {
            this.MovePrevious();
        }
        // Picklist is the first step, so going back leaves currentStep unchanged and the same
        // fragment is pushed again.
        this.ShowCurrentStep();
    }
    private void OnValueEntered(bool goBack, string value, decimal amount) {
        this.enteredValue = value;
        this.enteredAmount = amount;
        if (!goBack) {
            this.MoveNext();
        } else {
            this.MovePrevious();
        }
        this.ShowCurrentStep();
    }
    private void OnImagesSelected(bool goBack, System.Collections.Generic.List<SelneRex.Structs.Immagine> selected) {
        // The field's own list instance is refilled rather than replaced, because that instance is
        // handed to the picker and the summary.
        this.images.Clear();
        foreach (SelneRex.Structs.Immagine image in selected) {
            this.images.Add(image);
        }
        if (!goBack) {
            this.MoveNext();
        } else {
            this.MovePrevious();
        }
        this.ShowCurrentStep();
    }
    private void OnNotesEntered(bool goBack, string value) {
        this.notes = value;
        if (!goBack) {
            this.MoveNext();
        } else {
            this.MovePrevious();
        }
        this.ShowCurrentStep();
    }
    private void OnSummaryResult(bool goBack) {
        // Going back from the summary re-shows the previous step. Going forward never calls
        // MoveNext, because the summary is the last step.
        if (goBack) {
            this.MovePrevious();
            this.ShowCurrentStep();
            return;
        }
        if (OnFinished != null) {
            OnFinished.Invoke();
        }
    }
    private void MoveNext() {
        // Finds currentStep by Kind. At the last index it returns without moving, and if the Kind
        // is absent nothing changes.
        for (int index = 0; index < this.steps.Count; index++) {
            if (this.steps[index].Kind == this.currentStep.Kind) {
                if (index != this.steps.Count - 1) {
                    this.currentStep = this.steps[index + 1];
                }
                return;
            }
        }
    }
    private void MovePrevious() {
        for (int index = 0; index < this.steps.Count; index++) {
            if (this.steps[index].Kind == this.currentStep.Kind) {
                if (index != 0) {
                    this.currentStep = this.steps[index - 1];
                }
                return;
            }
        }
    }
    private System.Collections.Generic.List<ChoiceEditor.ChoiceState> steps = new System.Collections.Generic.List<ChoiceEditor.ChoiceState>();
    private string selectedChoice = "";
    private string enteredValue = "";
    private System.Collections.Generic.List<SelneRex.Structs.Immagine> images = new System.Collections.Generic.List<SelneRex.Structs.Immagine>();
    private string notes = "";
    public ChoiceEditor() {
    }
    public delegate void FinishedHandler();
    private enum ChoiceKind : int {
        None = 0,
        Picklist = 1,
        Checklist = 2,
        TextInput = 3,
        NumberInput = 4,
        Photo = 5,
    }
    private struct ChoiceState {
        public ChoiceEditor.ChoiceKind Kind;
        public bool Visible;
    }
}
