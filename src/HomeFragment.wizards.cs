using System;
using Android.Views;

partial class HomeFragment
{
    [Obsolete]
    partial void AddWizardEntries()
    {
        View first = this.view.FindViewById(Resource.Id.wizardFlowEntry);
        if (first == null)
        {
            return;
        }
        first.Click += (sender, e) => new WizardFlow().Initialize(RecordId(), ItemId());
        this.Entry(Resource.Id.selectionPanelEntry, () => new SelneRex.SelectionPanel().ApplyLocation(RecordId(), ItemId()));
        this.Entry(Resource.Id.selectionPanelDefaultsEntry, () => new SelneRex.SelectionPanel().ApplyLocationWithDefaults(RecordId(), ItemId()));
        this.Entry(Resource.Id.attachmentPickerEntry, () => new AttachmentPicker().BuildSteps());
        this.Entry(Resource.Id.itemPickerEntry, () => new ItemPicker().BuildSteps());
        this.Entry(Resource.Id.textPickerEntry, () => new TextPicker().BuildSteps());
        this.Entry(Resource.Id.fieldCreateEntry, () => new FieldEditor().BeginCreate(RecordId(), ItemId()));
        this.Entry(Resource.Id.fieldUpdateEntry, () => new FieldEditor().BeginUpdate(RecordId(), ItemId()));
        this.Entry(Resource.Id.fieldDeleteEntry, () => new FieldEditor().BeginDelete(RecordId(), ItemId()));
        this.Entry(Resource.Id.choiceEditorEntry, () => new ChoiceEditor().QueueStates());
        // The stand-alone signature is queued as an image named after the signer.
        this.Entry(Resource.Id.signatureEntry, () => FragmentNavigator.Push(new SignatureFragment("", "", new System.Drawing.PointF[0])
        {
            SignatureConfirmed = (name, points, image) => new ImageUploader().Upload(this.activity, image, name)
        }));
    }

    private void Entry(int id, Action start)
    {
        this.view.FindViewById(id).Click += (sender, e) => start();
    }

    /// <summary>
    /// The wizards work on the first item of the operator's current job.
    /// </summary>
    private static short RecordId()
    {
        return AppState2.GetFirstRecord().Id;
    }

    private static short ItemId()
    {
        AppState2.Record record = AppState2.GetFirstRecord();
        return record.Items != null && record.Items.Count > 0 ? record.Items[0].Id : (short)0;
    }
}
